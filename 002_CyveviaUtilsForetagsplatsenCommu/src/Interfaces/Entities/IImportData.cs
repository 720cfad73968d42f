/*
 * COM-visible contract for the settings SieImport takes: currency, dimension objects,
 * chart-of-accounts id, and the last ledger and fiscal year dates.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    /// <summary>
    /// COM clients bind to this Guid and to each DispId, so changing either breaks clients that are
    /// already built.
    /// </summary>
    [ComVisible(true), Guid("3c1f6e2a-9d4b-4f57-8a3e-5b2d7c90e461")]
    public interface IImportData
    {
        [DispId(1)]
        string Currency { get; set; }

        [DispId(2)]
        string[] DimensionObjects { get; set; }

        [DispId(3)]
        string ChartOfAccountsId { get; set; }

        /// <summary>
        /// DateTime.MinValue stands for "no value", since COM has no nullable date.
        /// </summary>
        [DispId(4)]
        DateTime LastLedgerDate { get; set; }

        [DispId(5)]
        DateTime FiscalYearEnd { get; set; }

        [DispId(6)]
        DateTime FiscalYearStart { get; set; }
    }
}
