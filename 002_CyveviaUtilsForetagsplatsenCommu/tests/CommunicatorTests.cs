/*
 * xUnit tests of CommunicatorClass against a local service at a fixed port. They cover sign-in and
 * token reuse, the choice of service address, text lookup by language, SIE import, charts of
 * accounts, key figure data and comments, document uploads and folders, presets and login URLs,
 * plus the token parser and ImportDataClass dates. xUnit creates a new instance per test, so each
 * test gets its own communicator, temporary folder and random org number. Most tests start with
 * ImportCompany, which signs in a new user and gives that user one company.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Implementations.Services;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Enum;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Model.Enum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Tests
{
    /// <summary>
    /// Every job through CommunicatorClass, the class the host calls, on the stand-in service.
    /// Each test signs in a user of its own and imports a company of its own.
    /// </summary>
    public class CommunicatorTests : IDisposable
    {
        private readonly CommunicatorClass communicator = new CommunicatorClass();
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// First ten hex digits of a new Guid, so each test's company number differs from the other
        /// tests'.
        /// </summary>
        private readonly string orgNr = Guid.NewGuid().ToString("N").Substring(0, 10);
        /// <summary>
        /// The culture at construction, restored in Dispose because several tests change it.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public CommunicatorTests()
        {
            Directory.CreateDirectory(dir);
            Constants.baseUrl = "http://localhost:8123/";
            // An empty language makes GetText fall back to the thread culture, as the text test
            // shows.
            communicator.SetLanguage("");
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Uses a new random user name each time, so every sign-in starts a separate user. Later
        /// calls use the communicator's session without being passed the token.
        /// </summary>
        private string SignIn()
        {
            return (communicator.InitNew("user" + Guid.NewGuid().ToString("N"), "secret"));
        }

        /// <summary>
        /// Writes a SIE file in code page 437; 0x9D and 0x9B are the Nordic Ø and ø.
        /// </summary>
        private string WriteSie(params string[] lines)
        {
            var path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".se");
            // Lines are joined with CRLF, with no final line break.
            File.WriteAllBytes(path, Encoding.GetEncoding(437).GetBytes(string.Join("\r\n", lines)));
            return (path);
        }

        private string ImportCompany()
        {
            SignIn();
            // Minimal SIE file: flag, org number, company name, and rows for the current and
            // previous years. The name's ¢ and ¥ encode to the bytes noted above, which the import
            // test expects back as ø and Ø.
            var sie = WriteSie("#FLAGGA 0", "#ORGNR " + orgNr, "#FNAMN \"Bj\u00a2rn \u00a5stby AB\"", "#RAR 0 20240101 20241231", "#RAR -1 20230101 20231231");
            Assert.True(communicator.SieImport("", new ImportDataClass { Currency = "SEK", ChartOfAccountsId = "BAS" }, sie).Success);
            // The new user has only this company's agency, so index 0 is that agency.
            return (communicator.GetAgencies()[0].Id);
        }

        [Fact]
        public void InitNewGivesTokenOrNullWhenRefused()
        {
            // A token is 72 characters, the 36-character token followed by its secret, as the
            // storage test shows.
            Assert.Equal(72, SignIn().Length);
            // A refused sign-in returns null rather than throwing.
            Assert.Null(communicator.InitNew("user", ""));
        }

        [Fact]
        public void InitReuseTellsSuccessRefusalAndUnknownToken()
        {
            var token = SignIn();
            Assert.Equal(InitReuseResultEnum.Success, communicator.InitReuse(token));
            // A 72-character token parses but is unknown, so it is refused. Dropping one character
            // makes it unparsable, which reports UnknownError.
            Assert.Equal(InitReuseResultEnum.AuthorizationFailed, communicator.InitReuse(new string('x', 72)));
            Assert.Equal(InitReuseResultEnum.UnknownError, communicator.InitReuse(token.Substring(1)));
        }

        [Fact]
        public void ServiceUrlComesFromSetServiceUrlThenAddressOverrideFile()
        {
            // Restored in finally, because the override file is read from the current directory at
            // sign-in and other tests must not pick it up.
            var current = Environment.CurrentDirectory;
            // The URL takes effect at the next sign-in, where an AddressOverride.ovr file in the
            // current directory then wins over it.
            Assert.True(communicator.SetServiceUrl("http://localhost:8124/"));
            SignIn();
            Assert.StartsWith("http://localhost:8124/", communicator.GetLoginUrl());
            try
            {
                Environment.CurrentDirectory = dir;
                File.WriteAllText(Path.Combine(dir, "AddressOverride.ovr"), "http://localhost:8125/");
                SignIn();
                Assert.StartsWith("http://localhost:8125/", communicator.GetLoginUrl());
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void GetTextChoosesLanguageThenCultureThenEnglish()
        {
            // An explicit language wins over the thread culture.
            communicator.SetLanguage("SE");
            Assert.Equal("Filen \u00e4r tom.", CommunicatorClass.GetText("UploadDocumentPath_EmptyFile"));
            communicator.SetLanguage("");
            // With no language set, a Norwegian culture picks the NO_-prefixed text of a key.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
            Assert.Equal(CommunicatorClass.GetText("NO_NoAgencyFound"), CommunicatorClass.GetText("NoAgencyFound"));
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Any other culture, here en-US, gets English, and a missing local file comes back as
            // a message rather than an exception.
            Assert.Equal("The file was not found.", communicator.UploadDocumentPath("", orgNr, "/a.txt", Path.Combine(dir, "none.txt"), false));
        }

        [Fact]
        public void SieImportCreatesCompanyWithNordicLettersAndYears()
        {
            var agencyId = ImportCompany();
            // The new user sees one agency, which holds exactly the imported company.
            var agency = communicator.GetAgencies()[0];
            Assert.Equal(1, agency.Count);
            Assert.Equal(orgNr, agency[0].BusinessIdentityCode);
            Assert.Equal("Bj\u00f8rn \u00d8stby AB", agency[0].Name);
            // A year whose dates match gives a nonempty id, even with a time of day on the start,
            // while a year not in the file gives empty text.
            Assert.NotEqual("", communicator.GetFiscalYearId(agencyId, orgNr, new DateTime(2024, 1, 1, 12, 0, 0), new DateTime(2024, 12, 31)));
            Assert.Equal("", communicator.GetFiscalYearId(agencyId, orgNr, new DateTime(2022, 1, 1), new DateTime(2022, 12, 31)));
        }

        [Fact]
        public void SieImportReportsErrorsAndRefusesAnotherUsersAgency()
        {
            var otherAgency = ImportCompany();
            // A missing org number and a malformed year date give two errors, and Success is
            // false.
            var result = communicator.SieImport("", new ImportDataClass(), WriteSie("#FNAMN \"Utan nummer\"", "#RAR 0 2024 20241231"));
            Assert.False(result.Success);
            Assert.True(result.HasErrors);
            Assert.Equal(2, result.Errors.Length);
            // A second user importing into the first user's agency gets a plain Exception carrying
            // the SieImport_Unauthorized text.
            SignIn();
            var ex = Assert.Throws<Exception>(() => communicator.SieImport(otherAgency, new ImportDataClass(), WriteSie("#ORGNR 1")));
            Assert.Equal(CommunicatorClass.GetText("SieImport_Unauthorized"), ex.Message);
        }

        [Fact]
        public void ChartOfAccountsIsCreatedThenUpdatedAndConnectedToYears()
        {
            ImportCompany();
            // Each Add returns the id it filed under, or null for a wrong parent. A group returns
            // its own id, and an interval returns its parent interval group's id.
            var chart = new ChartOfAccountsClass { ChartOfAccountsId = "BAS", Name = "Bas" };
            chart.AddAccountGroupToRoot(new AccountGroupClass { Id = "1", Name = "Tillg\u00e5ngar" });
            Assert.Equal("11", chart.AddAccountGroup("1", new AccountGroupClass { Id = "11", Name = "Kassa" }));
            Assert.Equal("111", chart.AddAccountIntervalGroup("11", new AccountIntervalGroupClass { Id = "111" }));
            Assert.Equal("111", chart.AddAccountNumberInterval("111", new AccountNumberIntervalClass { Start = "1910", End = "1999" }));
            Assert.Equal("2", chart.AddAccountIntervalGroupToRoot(new AccountIntervalGroupClass { Id = "2" }));
            Assert.True(chart.ReplaceKnownGroupWithAccountGroup("assets", "1"));
            Assert.Equal("currentAssets", chart.AddSubSetAccountGroupReference("currentAssets", "11"));
            Assert.True(communicator.SetChartsOfAccounts("", orgNr, chart));
            // Sending the same chart id a second time updates the chart and still returns true.
            Assert.True(communicator.SetChartsOfAccounts("", orgNr, chart));
            Assert.True(communicator.ConnectChartsOfAccounts("", orgNr, "BAS", "sv-SE", ConnectChartsOfAccountsEnum.OnlyForNewYears));
            Assert.True(communicator.ConnectChartsOfAccounts("", orgNr, "BAS", "sv-SE", ConnectChartsOfAccountsEnum.LastYear));
            // All three connection modes succeed for the company, while an unknown company number
            // gives false.
            Assert.True(communicator.ConnectChartsOfAccounts("", orgNr, "BAS", "sv-SE", ConnectChartsOfAccountsEnum.AllYears));
            Assert.False(communicator.ConnectChartsOfAccounts("", "0000000000", "BAS", "sv-SE", ConnectChartsOfAccountsEnum.AllYears));
        }

        [Fact]
        public void ChartOfAccountsChecksParents()
        {
            var chart = new ChartOfAccountsClass();
            chart.AddAccountIntervalGroupToRoot(new AccountIntervalGroupClass { Id = "i" });
            // An account group cannot sit under an interval group, and unknown parents give null
            // or false instead of throwing.
            Assert.Null(chart.AddAccountGroup("i", new AccountGroupClass { Id = "g" }));
            Assert.Null(chart.AddAccountIntervalGroup("x", new AccountIntervalGroupClass { Id = "j" }));
            Assert.Null(chart.AddAccountNumberInterval("x", new AccountNumberIntervalClass()));
            Assert.False(chart.ReplaceKnownGroupWithAccountGroup("assets", "i"));
            Assert.False(chart.ReplaceKnownGroupWithAccountGroup("assets", "x"));
            // Both the known-group name and the group id must exist.
            Assert.Null(chart.AddSubSetAccountGroupReference("noSuchGroup", "i"));
            Assert.Null(chart.AddSubSetAccountGroupReference("assets", "x"));
        }

        [Fact]
        public void KeyFigureDataIsKeptForAKnownYearOnly()
        {
            ImportCompany();
            var yearId = communicator.GetFiscalYearId("", orgNr, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31));
            var data = new object[] { new KeyFigureDataClass { Id = "netSales", Start = new DateTime(2024, 1, 1), End = new DateTime(2024, 1, 31), Value = 1250.5m } };
            Assert.True(communicator.SetKeyFigureData("", orgNr, yearId, data));
            // An unknown year id makes the call throw rather than return false.
            Assert.ThrowsAny<Exception>(() => communicator.SetKeyFigureData("", orgNr, "no-year", data));
        }

        [Fact]
        public void DocumentsAreUploadedOverwrittenInFoldersAndRefusedTwice()
        {
            ImportCompany();
            var file = Path.Combine(dir, "report.txt");
            File.WriteAllText(file, "rapport");
            Assert.Equal("", communicator.UploadDocumentPath("", orgNr, "/report.txt", file, false));
            // The leading slash is optional: report.txt names the same file, so without overwrite
            // it is refused with the file name in the message.
            Assert.Equal(string.Format(CommunicatorClass.GetText("UploadDocumentStream_FileExists"), "report.txt"), communicator.UploadDocumentPath("", orgNr, "report.txt", file, false));
            // Folders must exist before a file goes into them, so a/b is created first.
            Assert.Equal("", communicator.CreateDocumentDirectories("", orgNr, "a/b/"));
            Assert.Equal("", communicator.UploadDocumentStream("", orgNr, "/a/b/c.txt", new byte[] { 1 }, false));
            // The same path with overwrite true replaces the content.
            Assert.Equal("", communicator.UploadDocumentStream("", orgNr, "/a/b/c.txt", new byte[] { 2 }, true));
            File.WriteAllText(file, "");
            // An empty file and an empty target path each get their own message instead of an
            // upload.
            Assert.Equal(CommunicatorClass.GetText("UploadDocumentPath_EmptyFile"), communicator.UploadDocumentPath("", orgNr, "/e.txt", file, false));
            Assert.Equal(CommunicatorClass.GetText("UploadDocumentStream_PathNotFound"), communicator.UploadDocumentStream("", orgNr, "", new byte[] { 1 }, false));
        }

        [Fact]
        public void DirectoriesAreCreatedOnceAndARepeatInOneCallConflicts()
        {
            ImportCompany();
            // Names are split on ';' and given a leading slash, as the w;w conflict message shows.
            Assert.Equal("", communicator.CreateDocumentDirectories("", orgNr, "x/y; z"));
            // Folders that already exist from an earlier call are not a conflict.
            Assert.Equal("", communicator.CreateDocumentDirectories("", orgNr, "/x/y/"));
            // The same folder twice within one call is refused, and the message names it as /w.
            Assert.Equal(string.Format(CommunicatorClass.GetText("CreateDocumentDirectories_DirectoryExists"), "/w"), communicator.CreateDocumentDirectories("", orgNr, "w;w"));
        }

        [Fact]
        public void MissingCompanyGivesItsMessages()
        {
            ImportCompany();
            Assert.Equal(CommunicatorClass.GetText("UploadDocumentStream_CompanyNotFound"), communicator.UploadDocumentStream("", "0000000000", "/a.txt", new byte[] { 1 }, false));
            // For the same unknown org number, folder creation gives a different text than upload
            // does.
            Assert.Equal(CommunicatorClass.GetText("CompanyIdNotFound"), communicator.CreateDocumentDirectories("", "0000000000", "a"));
        }

        [Fact]
        public void PresetsAreCreatedUpdatedAndRemoved()
        {
            ImportCompany();
            var types = new object[] { "netSales", "result" };
            Assert.Equal("", communicator.UploadPreset("", orgNr, "p1", "Mina nyckeltal", types, "f\u00f6rsta"));
            // Uploading the same preset id again updates that preset.
            Assert.Equal("", communicator.UploadPreset("", orgNr, "p1", "Mina nyckeltal", types, "andra"));
            Assert.Equal("", communicator.RemovePreset("", orgNr, "p1"));
            // A second removal reports the preset as not found.
            Assert.Equal(CommunicatorClass.GetText("RemovePreset_NotFound"), communicator.RemovePreset("", orgNr, "p1"));
        }

        [Fact]
        public void KeyFigureCommentsAreReplaced()
        {
            ImportCompany();
            var comment = new KeyFigureCommentClass { Author = "Anna", Message = "Bra m\u00e5nad", KeyFigureType = "netSales", PeriodStart = new DateTime(2024, 1, 1), PeriodEnd = new DateTime(2024, 1, 31) };
            // The upload fills in Id and Type on the object passed in, so the second upload
            // carries that Id and replaces the comment.
            Assert.Equal("", communicator.UploadKeyFigureComments("", orgNr, new object[] { comment }));
            Assert.False(string.IsNullOrEmpty(comment.Id));
            Assert.Equal("KeyFigureComment", comment.Type);
            Assert.Equal("", communicator.UploadKeyFigureComments("", orgNr, new object[] { comment }));
        }

        [Fact]
        public void LoginUrlsCarryCompanyServiceAndToken()
        {
            ImportCompany();
            // The company service URL holds the base address, the org number and the service name,
            // and the plain login URL holds no org number.
            var url = communicator.GetCompanyServiceLoginUrl(orgNr, "keyfigures");
            Assert.StartsWith("http://localhost:8123/", url);
            Assert.Contains(orgNr, url);
            Assert.Contains("keyfigures", url);
            Assert.DoesNotContain(orgNr, communicator.GetLoginUrl());
            Assert.Contains(orgNr, communicator.GetCompanyLoginUrl(orgNr));
        }

        [Fact]
        public void StorageTokenMustBe72Characters()
        {
            var token = TokenParser.ParseStorageString(new string('a', 36) + new string('b', 36));
            Assert.Equal(new string('a', 36), token.Token);
            Assert.Equal(new string('b', 36), token.TokenSecret);
            // Any length other than 72 gives null.
            Assert.Null(TokenParser.ParseStorageString(new string('a', 73)));
        }

        [Fact]
        public void ImportDataDatesUseMinValueForNoValue()
        {
            var data = new ImportDataClass { FiscalYearStart = new DateTime(2024, 1, 1) };
            Assert.Equal(new DateTime(2024, 1, 1), data.FiscalYearStart);
            // DateTime.MinValue is kept as given and means no value; it is also what an unset date
            // returns.
            data.FiscalYearStart = DateTime.MinValue;
            Assert.Equal(DateTime.MinValue, data.FiscalYearStart);
            Assert.Equal(DateTime.MinValue, data.LastLedgerDate);
        }
    }
}
