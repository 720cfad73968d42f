/*
 * Exposes one SIE import message (a line number, position, label, line text and explanation) to
 * COM callers. It passes every property straight through to a wrapped SieImportInfo, which can be
 * supplied or created empty.
 */
using System.Runtime.InteropServices;
using Foretagsplatsen.Api2.Entities.SieImport;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    [Guid("611dbd80-798c-4090-bd78-75098d14eccb")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ImportInfoClass : IImportInfo
    {
        internal SieImportInfo ImportInfo { get; set; }

        /// <summary>
        /// Keeps the given object by reference. ImportSieResultClass builds one of these around
        /// each error or warning it returns.
        /// </summary>
        public ImportInfoClass(SieImportInfo importInfo)
        {
            ImportInfo = importInfo;
        }

        public ImportInfoClass()
        {
            ImportInfo = new SieImportInfo();
        }

        /// <summary>
        /// LineNo and LinePos are strings in the API type and are passed through with no
        /// conversion.
        /// </summary>
        public string LineNo
        {
            get { return ImportInfo.lineNo; }
            set { ImportInfo.lineNo = value; }
        }

        public string LinePos
        {
            get { return ImportInfo.linePos; }
            set { ImportInfo.linePos = value; }
        }

        public string Label
        {
            get { return ImportInfo.label; }
            set { ImportInfo.label = value; }
        }

        public string Line
        {
            get { return ImportInfo.line; }
            set { ImportInfo.line = value; }
        }

        public string Explanation
        {
            get { return ImportInfo.explanation; }
            set { ImportInfo.explanation = value; }
        }
    }
}
