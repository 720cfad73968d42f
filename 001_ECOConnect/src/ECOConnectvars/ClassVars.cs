using System.Configuration;

namespace ECOConnectvars
{
    /// <summary>
    /// Settings of one ECOConnect session, read from the appSettings of the program's config file.
    /// </summary>
    public class ClassVars
    {
        public ClassVars()
        {
            var settings = ConfigurationManager.AppSettings;
            RestAddress = settings["RestAddress"];
            AppSecretToken = settings["AppSecretToken"];
            AgreementGrantToken = settings["AgreementGrantToken"];
            AccountingYear = settings["AccountingYear"];
            OutputDirectory = settings["OutputDirectory"];
            UserName = settings["UserName"];
        }

        /// <summary>
        /// Base address of the REST service, ending with "/", e.g. "https://restapi.e-conomic.com/".
        /// </summary>
        public string RestAddress { get; set; }
        /// <summary>
        /// Sent as the X-AppSecretToken header.
        /// </summary>
        public string AppSecretToken { get; set; }
        /// <summary>
        /// Sent as the X-AgreementGrantToken header.
        /// </summary>
        public string AgreementGrantToken { get; set; }
        /// <summary>
        /// The accounting year exported, as named in accounting-years/{year}.
        /// </summary>
        public string AccountingYear { get; set; }
        /// <summary>
        /// Empty means the working directory; any other value must end with a separator.
        /// </summary>
        public string OutputDirectory { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Program name used in the file names and the log header.
        /// </summary>
        public string Pn { get; } = "e-conomic";
        /// <summary>
        /// Counts the export runs of this session; each log line starts with it.
        /// </summary>
        public int ImportRunNumber { get; set; }
    }
}
