/*
 * A plain COM data holder for one key figure's value over a start-to-end period. Fixed dispatch
 * ids 1 to 4 let late-bound callers reach its members by number.
 */
using System;
using System.Runtime.InteropServices;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    [Guid("fc6ebef2-c583-419c-8868-e1483097d7c4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class KeyFigureDataClass : IKeyFigureData
    {
        [DispId(1)]
        public string Id { get; set; }
        [DispId(2)]
        public DateTime Start { get; set; }
        [DispId(3)]
        public DateTime End { get; set; }
        [DispId(4)]
        public decimal Value { get; set; }
    }
}
