/*
 * Exposes an SIE import request to COM callers as a thin wrapper over SieImportData. Each property
 * reads and writes the wrapped object directly. The three nullable API dates appear as plain
 * DateTime values, where DateTime.MinValue stands for "not set" in both directions.
 */
using System;
using System.Runtime.InteropServices;
using Foretagsplatsen.Api2.Entities.SieImport;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("e228c8b3-025d-4bd2-93f8-3ca5ef2f24b9")]
    public class ImportDataClass : IImportData
    {
        internal SieImportData ImportData { get; set; }

        public ImportDataClass()
        {
            ImportData = new SieImportData();
        }

        /// <summary>
        /// Wraps the given object without copying it, so changes made through the properties show
        /// up in that same instance.
        /// </summary>
        public ImportDataClass(SieImportData importData)
        {
            ImportData = importData;
        }

        public string Currency
        {
            get { return ImportData.currency; }
            set { ImportData.currency = value; }
        }

        /// <summary>
        /// Returns and stores the array reference itself, so changing its elements changes the
        /// wrapped data.
        /// </summary>
        public string[] DimensionObjects
        {
            get { return ImportData.dimensionObjects; }
            set { ImportData.dimensionObjects = value; }
        }

        public string ChartOfAccountsId
        {
            get { return ImportData.chartOfAccountsId; }
            set { ImportData.chartOfAccountsId = value; }
        }

        /// <summary>
        /// Round trip: setting DateTime.MinValue stores null, and reading null gives back
        /// DateTime.MinValue. Any other value is stored unchanged. FiscalYearEnd and
        /// FiscalYearStart below follow the same rule.
        /// </summary>
        public DateTime LastLedgerDate
        {
            get
            {
                if (ImportData.lastLedgerDate.HasValue) return ImportData.lastLedgerDate.Value;
                return DateTime.MinValue;
            }
            set
            {
                if (value == DateTime.MinValue) { ImportData.lastLedgerDate = null; return; }
                ImportData.lastLedgerDate = value;
            }
        }

        public DateTime FiscalYearEnd
        {
            get
            {
                if (ImportData.fiscalYearEnd.HasValue) return ImportData.fiscalYearEnd.Value;
                return DateTime.MinValue;
            }
            set
            {
                if (value == DateTime.MinValue) { ImportData.fiscalYearEnd = null; return; }
                ImportData.fiscalYearEnd = value;
            }
        }

        public DateTime FiscalYearStart
        {
            get
            {
                if (ImportData.fiscalYearStart.HasValue) return ImportData.fiscalYearStart.Value;
                return DateTime.MinValue;
            }
            set
            {
                if (value == DateTime.MinValue) { ImportData.fiscalYearStart = null; return; }
                ImportData.fiscalYearStart = value;
            }
        }
    }
}
