/*
 * Exposes an SIE import result to COM callers by wrapping SieImportResult. Success is read and
 * write, while HasErrors and HasWarnings are read-only flags taken from the result. Errors and
 * Warnings convert between the API's lists of SieImportInfo and arrays of ImportInfoClass
 * wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Foretagsplatsen.Api2.Entities.SieImport;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    [Guid("698bd019-2734-4c3a-8a78-bf2292dcf495")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ImportSieResultClass : IImportSieResult
    {
        internal SieImportResult SieImportResult { get; set; }

        public ImportSieResultClass()
        {
            SieImportResult = new SieImportResult();
        }

        public ImportSieResultClass(SieImportResult SieImportResult)
        {
            this.SieImportResult = SieImportResult;
        }

        public bool Success
        {
            get { return SieImportResult.success; }
            set { SieImportResult.success = value; }
        }

        /// <summary>
        /// Reads the stored flag rather than checking Errors, so setting Errors does not change it.
        /// </summary>
        public bool HasErrors
        {
            get { return SieImportResult.hasErrors; }
        }

        public IImportInfo[] Errors
        {
            // Builds a new array of wrappers on each read. The wrappers share the underlying
            // SieImportInfo objects, so editing an element's properties reaches the result, but
            // replacing an array slot does not.
            get { return SieImportResult.errors.Select(x => new ImportInfoClass(x)).ToArray(); }
            set
            {
                // Every element must be an ImportInfoClass. Any other IImportInfo becomes null
                // through the cast, and reading ImportInfo from it then throws.
                var tmpList = value.Select(x => x as ImportInfoClass).Select(x => x.ImportInfo);
                // The lazy query is copied into a new list here, so later changes to the passed
                // array are not seen.
                SieImportResult.errors = new List<SieImportInfo>(tmpList);
            }
        }

        public bool HasWarnings
        {
            get { return SieImportResult.hasWarnings; }
        }

        public IImportInfo[] Warnings
        {
            get { return SieImportResult.warnings.Select(x => new ImportInfoClass(x)).ToArray(); }
            set
            {
                var tmpList = value.Select(x => x as ImportInfoClass).Select(x => x.ImportInfo);
                SieImportResult.warnings = new List<SieImportInfo>(tmpList);
            }
        }
    }
}
