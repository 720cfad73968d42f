/*
 * COM-visible description of one import message. It gives where the message arose by line number
 * and position, and carries a label, the line itself and an explanation.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("8244496d-9010-40ff-b035-2a7bce46d249")]
    public interface IImportInfo
    {
        /// <summary>
        /// LineNo and LinePos are strings rather than integers, so a caller must parse them to get
        /// numbers.
        /// </summary>
        [DispId(1)]
        string LineNo { get; set; }

        [DispId(2)]
        string LinePos { get; set; }

        [DispId(3)]
        string Label { get; set; }

        [DispId(4)]
        string Line { get; set; }

        [DispId(5)]
        string Explanation { get; set; }
    }
}
