/*
 * COM-visible record of one account amount on a date, tagged with a group and a key figure.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("777f2e62-0899-4571-aa77-194b593e32c5")]
    public interface ISlicedAccountData
    {
        [DispId(1)]
        DateTime Date { get; set; }

        [DispId(2)]
        string Account { get; set; }

        /// <summary>
        /// Unlike IKeyFigureData.Value, Amount has no Currency marshaling attribute, so it crosses
        /// COM with the default DECIMAL marshaling.
        /// </summary>
        [DispId(3)]
        decimal Amount { get; set; }

        [DispId(4)]
        string Group { get; set; }

        [DispId(5)]
        string KeyFigure { get; set; }
    }
}
