/*
 * COM-visible value of one key figure for the period from Start to End.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("766c1c9c-ea4b-479b-8f76-fac5ca0c15ac")]
    public interface IKeyFigureData
    {
        [DispId(1)]
        string Id { get; set; }

        [DispId(2)]
        DateTime Start { get; set; }

        [DispId(3)]
        DateTime End { get; set; }

        [DispId(4)]
        decimal Value
        {
            // Value crosses COM as CURRENCY in both directions. That type is a 64-bit integer
            // scaled by 10,000, so only four decimal places survive and the range is about ±922
            // trillion.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
    }
}
