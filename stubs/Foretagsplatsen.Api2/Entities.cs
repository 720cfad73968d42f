// Stand-in for the Företagsplatsen API client library (Foretagsplatsen.Api2): entity types, written
// from their callers in 002_CyveviaUtilsForetagsplatsenCommu.
using System;
using System.Collections.Generic;

namespace Foretagsplatsen.Api2.Entities
{
    public class Period
    {
        public DateTime start { get; set; }
        public DateTime end { get; set; }
    }

    public class Agency
    {
        public string name { get; set; }
        public string shortName { get; set; }
    }

    public class Company
    {
        public string id { get; set; }
        public string businessIdentityCode { get; set; }
        public string name { get; set; }
    }

    public class FiscalYear
    {
        public string id { get; set; }
        public DateTime start { get; set; }
        public DateTime end { get; set; }
        public string chartOfAccountsId { get; set; }
        public string currency { get; set; }
    }
}

namespace Foretagsplatsen.Api2.Entities.SieImport
{
    /// <summary>
    /// A SIE file (data, as text) and the settings to import it with.
    /// </summary>
    public class SieImportData
    {
        public string data { get; set; }
        public string currency { get; set; }
        public string[] dimensionObjects { get; set; }
        public string chartOfAccountsId { get; set; }
        public DateTime? lastLedgerDate { get; set; }
        public DateTime? fiscalYearEnd { get; set; }
        public DateTime? fiscalYearStart { get; set; }
    }

    /// <summary>
    /// The outcome of an import. hasErrors and hasWarnings follow the two lists.
    /// </summary>
    public class SieImportResult
    {
        public bool success { get; set; }
        public List<SieImportInfo> errors { get; set; } = new List<SieImportInfo>();
        public List<SieImportInfo> warnings { get; set; } = new List<SieImportInfo>();
        public bool hasErrors { get { return (errors != null && errors.Count > 0); } }
        public bool hasWarnings { get { return (warnings != null && warnings.Count > 0); } }
    }

    /// <summary>
    /// One error or warning: the 1-based line and position, the label, the line's text and why.
    /// </summary>
    public class SieImportInfo
    {
        public string lineNo { get; set; }
        public string linePos { get; set; }
        public string label { get; set; }
        public string line { get; set; }
        public string explanation { get; set; }
    }
}

namespace Foretagsplatsen.Api2.Entities.KeyFigures
{
    public class KeyFigureData
    {
        public string keyFigureInfoId { get; set; }
        public decimal value { get; set; }
        public Period period { get; set; }
    }

    public class KeyFigurePreset
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<string> keyFigureTypes { get; set; }
        public string description { get; set; }
    }
}

namespace Foretagsplatsen.Api2.Entities.Comments
{
    /// <summary>
    /// A comment on a company. The service sets created, lastModified and type.
    /// </summary>
    public class Comment
    {
        public string author { get; set; }
        public DateTime created { get; set; }
        public string id { get; set; }
        public DateTime lastModified { get; set; }
        public string message { get; set; }
        public Period period { get; set; }
        public string type { get; set; }
    }

    public class KeyFigureComment : Comment
    {
        public string keyFigureType { get; set; }
    }
}

namespace Foretagsplatsen.Api2.Entities.Documents
{
    /// <summary>
    /// A folder or file in a company's document tree. Paths from the service start with the
    /// four-character root, e.g. "root/a/b"; paths sent to it start with '/'.
    /// </summary>
    public abstract class Document
    {
        public string id { get; set; }
        public string path { get; set; }
        public DateTime created { get; set; }
    }

    public class DocumentFolder : Document
    {
        public List<Document> children { get; set; } = new List<Document>();
    }

    /// <summary>
    /// A file; data holds its content in base64.
    /// </summary>
    public class DocumentFile : Document
    {
        public string data { get; set; }
    }
}
