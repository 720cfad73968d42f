/*
 * Wraps the Företagsplatsen API for COM callers. InitNew or InitReuse builds an OAuth ApiClient
 * and stores it in the static CurrentApiClient.Client, and every other API call here uses that
 * client, so one of them must succeed first. Company-scoped calls turn an agency id and business
 * identity code into a company id through GetCompanyId. GetCompanyId searches the agency and
 * company list that GetAgencies fetches once and caches per instance. Failures mostly come back as
 * localized text from GetText, as false, or as an enum value, and the string-returning methods
 * return "" on success. The language used by GetText is static, so it is shared by every instance.
 */
namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses
{
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Implementations.Services;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Enum;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Model.Enum;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Properties;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Hantera kopplingar mot Företagsplatsens API.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("57B497DF-8CD5-401e-86CB-9C033778C4A3")]
    public class CommunicatorClass : ICommunicator
    {
        /// <summary>
        /// Agency and company tree built lazily by GetAgencies and reused by GetCompanyId. It is
        /// not refreshed by later calls, except that a successful SieImport sets it back to null.
        /// </summary>
        private IAgencies agencies;
        /// <summary>
        /// Resource-key prefix set by SetLanguage and shared by all instances. While it is empty,
        /// GetText takes the prefix from the thread culture instead.
        /// </summary>
        private static string language = string.Empty;

        private class CompanyNotFoundException : Exception
        {
            public CompanyNotFoundException(string Message)
                : base(Message) { }
        }

        /// <summary>
        /// Looks up a localized resource string, first under a prefixed key and then under the bare
        /// name. With language "en", "NoAgencyFound" becomes "en_NoAgencyFound". With no language
        /// and culture "sv-SE", it becomes "SE_NoAgencyFound".
        /// </summary>
        public static string GetText(string name)
        {
            string resourceName = name;
            if (!String.IsNullOrEmpty(language))
            {
                resourceName = language + "_" + name;
            }
            else if (!Thread.CurrentThread.CurrentCulture.IsNeutralCulture)
            {
                resourceName = Thread.CurrentThread.CurrentCulture.Name;
                // Keeps the text after the first "-". If the culture name has no "-", IndexOf
                // gives -1, and +1 turns that into 0, so the whole name is used.
                resourceName = resourceName.Substring(resourceName.IndexOf("-") + 1) + "_" + name;
            }
            // Falls back to the bare name when the prefixed key is missing (null) or the lookup
            // throws.
            try
            {
                return (Resources.ResourceManager.GetString(resourceName) ?? Resources.ResourceManager.GetString(name));
            }
            catch 
            {
                return (Resources.ResourceManager.GetString(name));
            }
        }

        /// <summary>
        /// Logs in with username and password and installs a new client globally. It returns a
        /// storage string built from the OAuth token, which InitReuse can parse later. OAuth
        /// consumer or authorization failures return null and leave the current client untouched;
        /// other exceptions propagate.
        /// </summary>
        public string InitNew(string username, string password)
        {
            global::Foretagsplatsen.Api2.OAuthCredentials credentials;
            global::Foretagsplatsen.Api2.OAuthService service;
            try
            {
                service = new global::Foretagsplatsen.Api2.OAuthService(Constants.Key, Constants.Secret, Constants.BaseUrl, string.Empty);
                credentials = service.GetCredentials(username, password);
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.OAuthConsumerException)
            {
                return (null);
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.OAuthAuthorizationException)
            {
                return (null);                
            }
            var oauthRestClient = new global::Foretagsplatsen.Api2.OAuthRestClient(credentials, Constants.BaseUrl);
            CurrentApiClient.Client = new global::Foretagsplatsen.Api2.ApiClient(oauthRestClient);
            return (TokenParser.BuildStorageString(credentials.Token));
        }

        public InitReuseResultEnum InitReuse(string accessToken)
        {
            // A string that TokenParser cannot turn into a token yields UnknownError before any
            // client is built or replaced.
            var storageToken = TokenParser.ParseStorageString(accessToken);
            if (storageToken != null)
            {
                var credentials = new global::Foretagsplatsen.Api2.OAuthCredentials(Constants.Key, Constants.Secret) { Token = storageToken };
                var oauthRestClient = new global::Foretagsplatsen.Api2.OAuthRestClient(credentials, Constants.BaseUrl);
                var previousClient = CurrentApiClient.Client;
                // The new client must be current before the probe below, because the probe calls
                // through CurrentApiClient.Client.
                CurrentApiClient.Client = new global::Foretagsplatsen.Api2.ApiClient(oauthRestClient);
                try
                {
                    try
                    {
                        // The client is already installed before this check. After an
                        // authorization or API failure the previous client is put back; the
                        // generic catch clears it.
                        CurrentApiClient.Client.GetMeResource();
                    }
                    catch (global::Foretagsplatsen.Api2.Exceptions.OAuthAuthorizationException)
                    {
                        CurrentApiClient.Client = previousClient;
                        return InitReuseResultEnum.AuthorizationFailed;
                    }
                    catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
                    {
                        CurrentApiClient.Client = previousClient;
                        // A Forbidden API error means the user lacks access to the service, so it
                        // is reported the same way as a rejected token.
                        if (ex.TypeOfError == "Forbidden")
                        {
                            //User not allowed access to the service
                            return InitReuseResultEnum.AuthorizationFailed;
                        }
                        return InitReuseResultEnum.UnknownError;
                    }
                    catch
                    {
                        CurrentApiClient.Client = null;
                        return InitReuseResultEnum.UnknownError;
                    }
                }
                catch (Exception)
                {
                    return InitReuseResultEnum.UnknownError;
                }
                return InitReuseResultEnum.Success;
            }
            else
            {
                return InitReuseResultEnum.UnknownError;
            }
        }

        /// <summary>
        /// Sends a chart of accounts to the company. It only accepts a ChartOfAccountsClass,
        /// because it needs the wrapped API entity; any other implementation or null returns false.
        /// Update is tried first and any failure falls back to Create. If Create or the company
        /// lookup throws, the result is false.
        /// </summary>
        public bool SetChartsOfAccounts(string agencyId, string businessIdentityCode, IChartOfAccounts chartOfAccounts)
        {
            var asChartOfAccountsClass = chartOfAccounts as ChartOfAccountsClass;
            if (asChartOfAccountsClass != null)
            {
                try
                {
                    var resource = CurrentApiClient.Client.GetCompanyChartOfAccountResource(GetCompanyId(agencyId, businessIdentityCode));
                    try
                    {
                        resource.Update(asChartOfAccountsClass.ApiChartOfAccounts);
                    }
                    catch
                    {
                        resource.Create(asChartOfAccountsClass.ApiChartOfAccounts);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public bool ConnectChartsOfAccounts(string agencyId, string businessIdentityCode, string chartOfAccountsId, string currencyCulture, ConnectChartsOfAccountsEnum action)
        {
            // This action needs no change to existing fiscal years.
            if (action == ConnectChartsOfAccountsEnum.OnlyForNewYears)
            {
                // Inget behövs göras för dessa val
                return true;
            }
            else
            {
                try
                {
                    var success = false;
                    var resource = CurrentApiClient.Client.GetCompanyFiscalYearResource(GetCompanyId(agencyId, businessIdentityCode));
                    // Orders years by end, latest first, so the first element is the most recent
                    // year. LastYear updates only that year and then breaks; AllYears updates
                    // every year. With three years, LastYear touches one and AllYears touches all
                    // three.
                    var yearsList = resource.List().OrderByDescending(x => x.end);
                    foreach (var item in yearsList)
                    {
                        if (action == ConnectChartsOfAccountsEnum.AllYears || ((action == ConnectChartsOfAccountsEnum.LastYear) && (item.id == yearsList.First().id)))
                        {
                            success = true;
                            item.chartOfAccountsId = chartOfAccountsId;
                            item.currency = currencyCulture;
                            resource.Update(item);
                            if (action == ConnectChartsOfAccountsEnum.LastYear)
                            {
                                break;
                            }
                        }
                    }
                    // False when the company has no fiscal years or the action is neither AllYears
                    // nor LastYear, since nothing was updated.
                    return success;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Login URL with no company and an empty service name, passed through GetCompanyLoginUrl.
        /// </summary>
        public string GetLoginUrl()
        {
            return (GetCompanyLoginUrl(null));
        }

        public string GetCompanyLoginUrl(string businessIdentityCode)
        {
            return (GetCompanyServiceLoginUrl(businessIdentityCode, ""));
        }

        /// <summary>
        /// Builds OAuth login parameters and returns the absolute URI of the login request the
        /// client creates. It needs an installed client.
        /// </summary>
        public string GetCompanyServiceLoginUrl(string businessIdentityCode, string service)
        {
            return (CurrentApiClient.Client.GetLoginRequest(global::Foretagsplatsen.Api2.LoginParameters.CreateOAuthLoginParameters(businessIdentityCode, service)).Address.AbsoluteUri);
        }

        /// <summary>
        /// Uploads a SIE file to an agency. Reading and decoding happen outside the try, so file
        /// errors propagate as they are. importData must be an ImportDataClass, because its wrapped
        /// entity receives the text.
        /// </summary>
        public IImportSieResult SieImport(string agencyId, IImportData importData, string path)
        {
            var resource = CurrentApiClient.Client.GetSieImportResource();

            //The reading of the file shall be coded as the files provided, i.e. the relevant code page (valid standards are IBM PC-8, CP437, ISO 8859-1), other encoding standards are not allowed.
            var sie = File.ReadAllText(path, Encoding.GetEncoding(437));
            // After decoding, the two characters that code page 437 gives for these bytes are
            // mapped to Ø and ø.
            sie = sie.Replace('¥', 'Ø').Replace('¢', 'ø');
            (importData as ImportDataClass).ImportData.data = sie;
            try
            {
                // With no agency id, the first agency from GetAgencies is used. An account with no
                // agencies raises an exception carrying the localized NoAgencyFound text.
                if (String.IsNullOrEmpty(agencyId))
                {
                    var agencies = GetAgencies();
                    if (agencies.Count == 0)
                    {
                        throw (new Exception(GetText("NoAgencyFound")));
                    }
                    agencyId = agencies[0].Id;
                }
                var result = new ImportSieResultClass(resource.Upload((importData as ImportDataClass).ImportData, agencyId));
                // Clears the cached agency list, so the next GetAgencies call fetches agencies and
                // companies again.
                agencies = null;
                return (result);
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
            {
                // Forbidden is rethrown as an exception with localized text; every other API error
                // is rethrown unchanged.
                if (ex.TypeOfError == "Forbidden")
                {
                    throw(new Exception(GetText("SieImport_Unauthorized")));
                }
                throw;
            }
        }

        /// <summary>
        /// keyFigureDataObject must be an array whose elements implement IKeyFigureData. Each
        /// element becomes an API KeyFigureData with its id, value and period. The whole list is
        /// sent in one Update for yearId. Nothing is caught here, so true is returned only when no
        /// exception was thrown.
        /// </summary>
        public bool SetKeyFigureData(string agencyId, string businessIdentityCode, string yearId, object keyFigureDataObject)
        {
            var arr = (System.Array)keyFigureDataObject;
            var keyFigureDataList = new List<global::Foretagsplatsen.Api2.Entities.KeyFigures.KeyFigureData>();
            foreach (var obj in arr)
            {
                var item = obj as IKeyFigureData;
                var keyFigureData = new global::Foretagsplatsen.Api2.Entities.KeyFigures.KeyFigureData();
                keyFigureData.keyFigureInfoId = item.Id;
                keyFigureData.value = item.Value;
                keyFigureData.period = new global::Foretagsplatsen.Api2.Entities.Period() { end = item.End, start = item.Start };
                keyFigureDataList.Add(keyFigureData);
            }

            var resource = CurrentApiClient.Client.GetCompanyKeyFigureDataResource(GetCompanyId(agencyId, businessIdentityCode));
            resource.Update(yearId, keyFigureDataList);                
            return (true);
        }

        /// <summary>
        /// Finds the fiscal year whose start and end match by date only, ignoring time of day. Zero
        /// or several matches make Single throw, and any exception, including an unknown company,
        /// gives "".
        /// </summary>
        public string GetFiscalYearId(string agencyId, string businessIdentityCode, DateTime startDate, DateTime endDate)
        {
            try
            {
                var resource = CurrentApiClient.Client.GetCompanyFiscalYearResource(GetCompanyId(agencyId, businessIdentityCode));
                var list = resource.List();
                return (list.Single(x => x.end.Date == endDate.Date && x.start.Date == startDate.Date).id);
            }
            catch (Exception)
            {
                return ("");
            }
        }

        /// <summary>
        /// Depth-first search for a folder whose path, with its first four characters removed,
        /// equals searchDir. A path shorter than four characters makes Substring throw, which the
        /// calling method catches.
        /// </summary>
        private bool DirectoryExist(global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder doc, string searchDir)
        {
            if (doc.path.Substring(4).Equals(searchDir))
                return true;
            var isDir = false;
            foreach (var item in doc.children)
            {
                if (item is global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder)
                    isDir = DirectoryExist(item as global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder, searchDir);
                if (isDir)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the folder tree depth-first, as DirectoryExist does, for the file whose path less
        /// its first four characters equals searchPath; null when there is none.
        /// </summary>
        private global::Foretagsplatsen.Api2.Entities.Documents.DocumentFile FindFile(global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder doc, string searchPath)
        {
            foreach (var item in doc.children)
            {
                var found = item as global::Foretagsplatsen.Api2.Entities.Documents.DocumentFile;
                if (found != null && found.path.Substring(4).Equals(searchPath))
                    return (found);
                if (item is global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder)
                {
                    found = FindFile(item as global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder, searchPath);
                    if (found != null)
                        return (found);
                }
            }
            return (null);
        }

        /// <summary>
        /// dirPath is a semicolon-separated list of folders to create, and empty entries are
        /// skipped. The existing tree is fetched once before the loop, so folders created earlier
        /// in the same call are not seen by the existence check. Returns "" on success or a
        /// localized message on the first failure.
        /// </summary>
        public string CreateDocumentDirectories(string agencyId, string businessIdentityCode, string dirPath)
        {
            string newDirectory = "";
            try
            {
                var dirs = dirPath.Split(';');
                var resource = CurrentApiClient.Client.GetCompanyDocumentResource(GetCompanyId(agencyId, businessIdentityCode));
                var companyDocs = resource.Get();
                foreach (var item in dirs)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        var trimmedItem = item.Trim();
                        var isOk = true;

                        global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder doc = new global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder();
                        // Trims spaces and outer slashes. " reports/ " gives "/reports/" as the
                        // folder path to create and "/reports" for the existence check on the next
                        // line.
                        doc.path = '/' + trimmedItem.TrimStart('/').TrimEnd('/') + '/';
                        newDirectory = '/' + trimmedItem.TrimStart('/').TrimEnd('/');

                        doc.created = DateTime.Now;

                        //check if directory already exists
                        foreach (var docFolder in companyDocs.children)
                        {
                            // A folder already present anywhere under a top-level folder is
                            // skipped without an error.
                            if (docFolder is global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder && DirectoryExist(docFolder as global::Foretagsplatsen.Api2.Entities.Documents.DocumentFolder, newDirectory))
                            {
                                isOk = false;
                                break;
                            }
                        }
                        if(isOk)
                            resource.Create(doc);
                    }
                }
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
            {
                switch (ex.TypeOfError)
                {
                    case "Conflict": //Document already exists
                        // newDirectory holds the entry being processed when the conflict occurred,
                        // so the message names that folder.
                        return (string.Format(GetText("CreateDocumentDirectories_DirectoryExists"), newDirectory));
                    case "NotFound":
                        return (GetText("UploadDocumentStream_CompanyNotFound"));
                    case "Forbidden":
                        return (GetText("UploadDocumentStream_Unauthorized"));
                    default:
                        return (ex.Message);
                }
            }
            catch (CompanyNotFoundException ex)
            {
                // This message already holds the localized CompanyIdNotFound text set by
                // GetCompanyId.
                return (ex.Message);
            }
            catch (Exception)
            {
                return (GetText("UploadDocumentStream_UnknownError"));
            }
            return ("");
        }

        /// <summary>
        /// Checks that path is given and that the local file exists and is not empty, each with its
        /// own localized message. It then passes the bytes to UploadDocumentStream.
        /// </summary>
        public string UploadDocumentPath(string agencyId, string businessIdentityCode, string path, string file, bool overwriteExisting)
        {
            if (String.IsNullOrEmpty(path))
            {
                return (GetText("UploadDocumentPath_PathNotFound"));
            }
            if (!File.Exists(file))
            {
                return (GetText("UploadDocumentPath_FileNotFound"));
            }
            var data = File.ReadAllBytes(file);
            if (data.Length < 1)
            {
                return (GetText("UploadDocumentPath_EmptyFile"));
            }
            return (UploadDocumentStream(agencyId, businessIdentityCode, path, data, overwriteExisting));
        }

        /// <summary>
        /// Uploads bytes as a company document and returns "" on success or a localized message.
        /// Without overwriteExisting it always calls Create, so an existing file surfaces as a
        /// Conflict error.
        /// </summary>
        public string UploadDocumentStream(string agencyId, string businessIdentityCode, string path, byte[] data, bool overwriteExisting)
        {
            if (String.IsNullOrEmpty(path))
            {
                return (GetText("UploadDocumentStream_PathNotFound"));
            }
            try
            {
                var document = new global::Foretagsplatsen.Api2.Entities.Documents.DocumentFile();
                // Leaves exactly one leading slash: "//a/b.pdf" becomes "/a/b.pdf".
                document.path = '/' + path.TrimStart('/');
                document.data = System.Convert.ToBase64String(data);
                var resource = CurrentApiClient.Client.GetCompanyDocumentResource(GetCompanyId(agencyId, businessIdentityCode));
                var exists = false;
                if (overwriteExisting)
                {
                    var currentCompanyDocuments = resource.Get();
                    // The folders below the root are searched too, and paths are compared after
                    // cutting off their first four characters.
                    var item = FindFile(currentCompanyDocuments, document.path);
                    if (item != null)
                    {
                        // Copying the found id makes Update replace that document instead of
                        // creating a second one.
                        document.id = item.id;
                        exists = true;
                    }
                }
                if (exists)
                {
                    resource.Update(document);
                }
                else
                {
                    resource.Create(document);
                }
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
            {
                switch (ex.TypeOfError)
                {
                    case "Conflict": //Document already exists
                        // The message names only the file part of path.
                        return (string.Format(GetText("UploadDocumentStream_FileExists"), Path.GetFileName(path)));
                    case "NotFound":
                        return (GetText("UploadDocumentStream_CompanyNotFound"));
                    case "Forbidden":
                        return (GetText("UploadDocumentStream_Unauthorized"));
                    default:
                        return (ex.Message);
                }
            }
            catch (CompanyNotFoundException)
            {
                return (GetText("UploadDocumentStream_CompanyNotFound"));
            }
            catch (Exception)
            {
                return (GetText("UploadDocumentStream_UnknownError"));
            }
            return ("");
        }

        /// <summary>
        /// Creates or updates a key figure preset. keyFigureDataIdList must be an array, and
        /// elements that are not strings become null ids. A Get probe decides between Update and
        /// Create. A company lookup failure ends in the generic catch and returns
        /// UploadPreset_UnknownError.
        /// </summary>
        public string UploadPreset(string agencyId, string businessIdentityCode, string id, string name, object keyFigureDataIdList, string description)
        {
            try
            {
                var arr = (System.Array)keyFigureDataIdList;
                var keyFigureTypeIds = new List<string>();
                foreach (var obj in arr)
                {
                    keyFigureTypeIds.Add(obj as string);
                }
                var resource = CurrentApiClient.Client.GetCompanyKeyFigurePresetResource(GetCompanyId(agencyId, businessIdentityCode));
                var preset = new global::Foretagsplatsen.Api2.Entities.KeyFigures.KeyFigurePreset();
                preset.id = id;
                preset.name = name;
                preset.keyFigureTypes = keyFigureTypeIds;
                preset.description = description;

                //Check if preset exists.
                var presetExists = true;
                try
                {
                    resource.Get(id);
                }
                catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
                {
                    // Only NotFound means the preset is missing; any other API error is rethrown
                    // to the outer catch.
                    if (ex.TypeOfError == "NotFound")
                    {
                        presetExists = false;
                    }
                    else
                    {
                        throw;
                    }
                }
                if (presetExists)
                {
                    resource.Update(preset);
                }
                else
                {
                    resource.Create(preset);
                }
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
            {
                switch (ex.TypeOfError)
                {
                    // Reached when Create or Update reports NotFound, which is read as an unknown
                    // company.
                    case "NotFound":
                        return (GetText("UploadPreset_CompanyNotFound"));
                    case "Forbidden":
                        return (GetText("UploadPreset_Unauthorized"));
                    default:
                        return (ex.Message);
                }
            }
            catch (Exception)
            {
                return (GetText("UploadPreset_UnknownError"));
            }
            return ("");
        }

        /// <summary>
        /// Deletes a preset after confirming it with Get. A NotFound from either call gives
        /// RemovePreset_NotFound, and a null preset deletes nothing and returns "".
        /// </summary>
        public string RemovePreset(string agencyId, string businessIdentityCode, string id)
        {
            try
            {
                var resource = CurrentApiClient.Client.GetCompanyKeyFigurePresetResource(GetCompanyId(agencyId, businessIdentityCode));
                var preset = resource.Get(id);
                if (preset != null)
                    resource.Delete(id);
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
            {
                if (ex.TypeOfError == "NotFound")
                {
                    return (GetText("RemovePreset_NotFound"));
                }
                else
                {
                    return (ex.Message);
                }
            }
            catch (Exception)
            {
                return (GetText("RemovePreset_UnknownError"));
            }
            return ("");
        }

        /// <summary>
        /// Replaces all key figure comments of the company. Every existing comment is deleted
        /// first, so a failure partway through leaves only the comments created before it. Elements
        /// must be KeyFigureCommentClass instances.
        /// </summary>
        public string UploadKeyFigureComments(string agencyId, string businessIdentityCode, object keyFigureDataIdList)
        {
            try
            {
                var resource = CurrentApiClient.Client.GetCompanyCommentResource(GetCompanyId(agencyId, businessIdentityCode));
                resource.Delete("KeyFigureComment"); // delete all
                var arr = (System.Array)keyFigureDataIdList;
                foreach (var obj in arr)
                {
                    var item = obj as KeyFigureCommentClass;
                    if (string.IsNullOrEmpty(item.Id))
                    {
                        // Comments without an id get a new GUID before they are created.
                        item.Id = System.Guid.NewGuid().ToString();
                    }
                    resource.Create(item.KeyFigureComment);
                }
            }
            catch (global::Foretagsplatsen.Api2.Exceptions.ApiException ex)
            {
                switch (ex.TypeOfError)
                {
                    case "NotFound":
                        return (GetText("UploadKeyFigureComments_NotFound"));
                    case "Forbidden":
                        return (GetText("UploadKeyFigureComments_Unauthorized"));
                    default:
                        return (ex.Message);
                }
            }
            catch (Exception)
            {
                return (GetText("UploadKeyFigureComments_UnknownError"));
            }
            return ("");
        }

        /// <summary>
        /// Only changes Constants.baseUrl. A client already installed in CurrentApiClient is not
        /// rebuilt here.
        /// </summary>
        public bool SetServiceUrl(string url)
        {
            Constants.baseUrl = url;
            return true;
        }

        #region Help methods

        /// <summary>
        /// Fetches all agencies and then the companies of each, one request per agency, and caches
        /// the result in the field. An agency's Id is its API shortName, which is the agencyId the
        /// other methods expect.
        /// </summary>
        public IAgencies GetAgencies()
        {
            if (agencies == null)
            {
                agencies = new AgenciesClass();
                var resource = CurrentApiClient.Client.GetAgencyResource();
                foreach (var agency in resource.List())
                {
                    var newAgency = (agencies as AgenciesClass).Add();
                    newAgency.Name = agency.name;
                    newAgency.Id = agency.shortName;
                    var companyResource = CurrentApiClient.Client.GetAgencyCompanyResource(agency);
                    foreach (var company in companyResource.List())
                    {
                        var newCompany = (newAgency as AgencyClass).Add();
                        newCompany.Id = company.id;
                        newCompany.BusinessIdentityCode = company.businessIdentityCode;
                        newCompany.Name = company.name;
                    }
                }
            }
            return (agencies);
        }

        /// <summary>
        /// Returns the API id of the first company whose business identity code matches, searching
        /// agencies in list order. An empty agencyId searches every agency, so the same code in two
        /// agencies resolves to the earlier one. No match throws CompanyNotFoundException with
        /// localized text.
        /// </summary>
        public string GetCompanyId(string agencyId, string businessIdentityCode)
        {
            var thisAgencies = GetAgencies();
            foreach (var agency in (thisAgencies as AgenciesClass))
            {
                if (String.IsNullOrEmpty(agencyId) || agency.Id.Equals(agencyId))
                {
                    foreach (var thisCompany in (agency as AgencyClass))
                    {
                        if (thisCompany.BusinessIdentityCode.Equals(businessIdentityCode))
                        {
                            return (thisCompany.Id);
                        }
                    }
                }
            }                    
            throw (new CompanyNotFoundException(GetText("CompanyIdNotFound")));
        }

        /// <summary>
        /// Sets the static prefix that GetText puts before resource keys, for every instance. An
        /// empty value goes back to the culture-derived prefix.
        /// </summary>
        public bool SetLanguage(string Language)
        {
            language = Language;
            return true;
        }

        #endregion
    }
}
