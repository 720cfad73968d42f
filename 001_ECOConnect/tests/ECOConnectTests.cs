/*
 * xUnit tests that run ECOConnect end to end against a local REST server, started once from the
 * EconomicRest program with the ledger.json sample. Each test builds its own FormMain, points it
 * at that server and gives it a new temporary output directory. The tests then check the written
 * files, the log, the window contents and the paging of the REST reads. Tests run one at a time,
 * as set at assembly level.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ECOConnect.Rest.Response;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ECOConnect.Tests
{
    /// <summary>
    /// Runs ECOConnect against the e-conomic stand-in (stubs/EconomicRest) serving the sample ledger.
    /// </summary>
    public class ECOConnectTests
    {
        /// <summary>
        /// Static initializer: the server starts the first time the class is used, and every test
        /// shares it.
        /// </summary>
        private static readonly string RestAddress = StartStandIn();

        private static string StartStandIn()
        {
            // Port 0 lets the system choose a free port, and the listener is stopped so the server
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            EconomicRest.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ledger.json"), port);
            return "http://localhost:" + port + "/";
        }

        private static FormMain NewFormMain(string appSecretToken = "demo-app-secret")
        {
            // Invariant culture makes the amounts' ToString use '.', which the expected lines
            // below contain.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // FormMain first reads the config file, and the assignments below then replace those
            // values.
            var form = new FormMain();
            form.Vars.RestAddress = RestAddress;
            form.Vars.AppSecretToken = appSecretToken;
            form.Vars.AgreementGrantToken = "demo-agreement-grant";
            form.Vars.AccountingYear = "2024";
            // Ends with a separator because ClassExport appends the file name to it directly.
            form.Vars.OutputDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            form.Vars.UserName = "test";
            Directory.CreateDirectory(form.Vars.OutputDirectory);
            return form;
        }

        [Fact]
        public void Export_WritesBothFilesTheLogAndFillsTheWindow()
        {
            using (var form = NewFormMain())
            {
                form.Export();
                var prefix = form.Vars.OutputDirectory + "test_e-conomic";
                // One line per account; for example, 1310 has ultimo 2500.25 and change 2500.25,
                // so its primo is 0.00.
                Assert.Equal(new[]
                {
                    "1010;Salg af varer;-5000.0;-8000.5;-13000.5",
                    "1310;Varekøb;0.00;2500.25;2500.25",
                    "2750;Repræsentation;0;450;450",
                    "2760;Småanskaffelser;1200;0;1200",
                    "5820;Bankkonto;3800.00;5050.25;8850.25"
                }, File.ReadAllLines(prefix + "_saldo.txt", Encodings.DelphiEncoding));
                // Entries keep the server's order, and the last column is the account name read
                // through GetAccount.
                Assert.Equal(new[]
                {
                    "1010;2024-01-15;3;Salg til Jensen;-8000.5;Salg af varer",
                    "5820;2024-01-15;3;Salg til Jensen;8000.5;Bankkonto",
                    "1310;2024-02-20;4;Varekøb hos grossist;2500.25;Varekøb",
                    "5820;2024-02-20;4;Varekøb hos grossist;-2500.25;Bankkonto",
                    "2750;2024-03-05;5;Frokostmøde på Ærø;450;Repræsentation",
                    "5820;2024-03-05;5;Frokostmøde på Ærø;-450;Bankkonto"
                }, File.ReadAllLines(prefix + "_posteringer.txt", Encodings.DelphiEncoding));
                var log = File.ReadAllLines(prefix + ".log");
                // A new ClassVars starts at run number 0, so this first run logs with (1).
                Assert.Contains(log, l => l.StartsWith("(1)  ") && l.EndsWith(" - 5 saldo lines and 6 posteringer lines written"));
                Assert.Equal("Tømrer Ærø & Søn ApS", form.labelCompany.Text);
                Assert.Equal(5, form.dataGridViewSaldo.Rows.Count);
                // Row 4 is the fifth entry, which is on account 2750.
                Assert.Equal("Repræsentation", form.dataGridViewPosteringer.Rows[4].Cells["Name"].Value);
            }
        }

        [Fact]
        public void Logger_WritesTheHeaderOnceAndPrefixesTheRunNumber()
        {
            using (var form = NewFormMain())
            {
                var log = new LogClass(form);
                form.Vars.ImportRunNumber = 1;
                log.Logger("first");
                form.Vars.ImportRunNumber = 2;
                log.Logger("second");
                var lines = File.ReadAllLines(form.Vars.OutputDirectory + "test_e-conomic.log");
                // Six lines: a four-line header written once, then one line per call, each
                // starting with the run number set just before it.
                Assert.Equal(6, lines.Length);
                Assert.Equal(" e-conomic connector Log", lines[1]);
                Assert.StartsWith("(1)  ", lines[4]);
                Assert.EndsWith(" - first", lines[4]);
                Assert.StartsWith("(2)  ", lines[5]);
            }
        }

        [Fact]
        public void Classcompress_RoundTrips()
        {
            var compressed = Classcompress.Compress("Æblegrød på Ærø");
            Assert.NotEqual("Æblegrød på Ærø", compressed);
            Assert.Equal("Æblegrød på Ærø", Classcompress.ClassDecompress(compressed));
        }

        [Fact]
        public void AccountPrimo_IsUltimoLessChange_OrZeroWhenAFieldDoesNotParse()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // 1500 less 200 gives 1300, and a field that does not parse, empty text included,
            // gives 0.
            Assert.Equal("1300", new SaldoClass { AccountUltimo = "1500", Accountchange = "200" }.AccountPrimo);
            Assert.Equal("0", new SaldoClass { AccountUltimo = "1500", Accountchange = "abc" }.AccountPrimo);
            Assert.Equal("0", new SaldoClass { AccountUltimo = "", Accountchange = "200" }.AccountPrimo);
        }

        [Fact]
        public void Dato_DropsTheTimePart()
        {
            Assert.Equal("2015-03-31", new PosteringsClass { Dato = "2015-03-31T00:00:00" }.Dato);
            Assert.Equal("2015-03-31", new PosteringsClass { Dato = "2015-03-31" }.Dato);
        }

        [Fact]
        public void Paging_FollowsNextPageForAccountsAndSkippagesForEntries()
        {
            using (var form = NewFormMain())
            {
                // PageSize 2 forces several pages. The five accounts take three pages through
                // NextPage, and the six entries are read with skippages 0, 1 and 2 until the
                // collected count reaches Pagination.Results.
                var rest = new ClassEconomicRest(form.Vars) { PageSize = 2 };
                Assert.Equal(new[] { 1010, 1310, 2750, 2760, 5820 }, rest.GetSaldoitems().Collection.Select(a => a.AccountNumber));
                Assert.Equal(Enumerable.Range(1, 6), rest.GetPosteringer().Collection.Select(e => e.EntryNumber));
            }
        }

        [Fact]
        public void Export_WithARefusedToken_IsLoggedShownAndEndsTheRun()
        {
            using (var form = NewFormMain("wrong"))
            {
                form.Export();
                var prefix = form.Vars.OutputDirectory + "test_e-conomic";
                // The token is refused on the first request, so Run stops before writing any file
                // and the grids stay empty.
                Assert.StartsWith("Request failed: 401", form.labelStatus.Text);
                Assert.Contains(File.ReadAllLines(prefix + ".log"), l => l.EndsWith(form.labelStatus.Text));
                Assert.False(File.Exists(prefix + "_saldo.txt"));
                Assert.Equal(0, form.dataGridViewSaldo.Rows.Count);
            }
        }
    }
}
