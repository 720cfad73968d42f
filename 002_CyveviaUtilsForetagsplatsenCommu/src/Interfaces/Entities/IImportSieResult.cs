/*
 * COM-visible outcome of a SIE import: a settable success flag plus arrays of errors and warnings,
 * with each entry an IImportInfo.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("7584353d-bed8-4c77-bd57-825cce9dfaa7")]
    public interface IImportSieResult
    {
        [DispId(1)]
        bool Success { get; set; }

        /// <summary>
        /// HasErrors and HasWarnings have no setters, so COM clients can read them but not set them
        /// apart from the arrays.
        /// </summary>
        [DispId(2)]
        bool HasErrors { get; }

        [DispId(3)]
        IImportInfo[] Errors { get; set; }

        [DispId(4)]
        bool HasWarnings { get; }

        [DispId(5)]
        IImportInfo[] Warnings { get; set; }
    }
}
