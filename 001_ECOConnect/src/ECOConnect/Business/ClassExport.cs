/*
 * Runs one export: it reads the company data, the accounts, the accounting year's totals and the
 * year's entries from e-conomic through ClassEconomicRest. It builds one SaldoClass per account
 * and one PosteringsClass per entry, then writes both lists as semicolon-separated files named
 * from the form's Vars. The run also raises ImportRunNumber in those Vars. A failed request ends
 * the run before either file is written, and FormMain shows the outcome from Status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using ECOConnect.Rest.Response;

namespace ECOConnect.Business
{
    /// <summary>
    /// One export run: reads e-conomic, fills an ExportDataClass and writes the saldo and
    /// posteringer files.
    /// </summary>
    public class ClassExport
    {
        private readonly FormMain _formMain;
        private readonly LogClass _log;

        public ClassExport(FormMain formMain)
        {
            _formMain = formMain;
            _log = new LogClass(formMain);
        }

        /// <summary>
        /// Stays null when a request fails, because the initializer below is assigned only after
        /// all four requests return.
        /// </summary>
        public ExportDataClass ExportData { get; private set; }
        internal List<PosteringsClass> Posteringer { get; private set; }
        /// <summary>
        /// The run's last message: the counts written, or the failed request.
        /// </summary>
        public string Status { get; private set; }

        /// <summary>
        /// Runs the export; a failed request is logged, kept in Status and ends the run with false.
        /// </summary>
        public bool Run()
        {
            var vars = _formMain.Vars;
            // Raised before the first log line, and raised even when the run fails, so the first
            // run of a session logs with run number 1.
            vars.ImportRunNumber++;
            _log.Logger("Export started, accounting year " + vars.AccountingYear + ", " + vars.RestAddress);
            try
            {
                var rest = new ClassEconomicRest(vars);
                ExportData = new ExportDataClass
                {
                    StamData = rest.GetRegnskabsoplysninger(),
                    SaldoData = rest.GetSaldoitems(),
                    SaldoACyearData = rest.GetAccountingYearTotals(),
                    PosteringData = rest.GetPosteringer(),
                    Accounts = new Dictionary<string, SaldoClass>()
                };
                foreach (var account in ExportData.SaldoData.Collection)
                {
                    // Sums every totals line of this account, and an account with none gets 0.
                    // Example: account 2760 has no totals, so change is 0 and its primo, which
                    // SaldoClass works out as ultimo less change, equals its ultimo of 1200.
                    var change = ExportData.SaldoACyearData.Collection
                        .Where(t => t.Account.AccountNumber == account.AccountNumber)
                        .Sum(t => t.TotalInBaseCurrency);
                    // Keyed by the account number as text, so a repeated number replaces the
                    // earlier account.
                    ExportData.Accounts[account.AccountNumber.ToString()] = new SaldoClass
                    {
                        AccountNumber = account.AccountNumber.ToString(),
                        AccountName = account.Name,
                        AccountUltimo = account.Balance.ToString(),
                        Accountchange = Math.Round(change, 2).ToString()
                    };
                }
                // Caches the account names so that each distinct account costs one GetAccount
                // request; six entries over four accounts make four requests. That request can
                // fail too and is caught below.
                var names = new Dictionary<int, string>();
                Posteringer = new List<PosteringsClass>();
                foreach (var entry in ExportData.PosteringData.Collection)
                {
                    var number = entry.Account.AccountNumber;
                    if (!names.ContainsKey(number))
                    {
                        names[number] = rest.GetAccount(number).Name;
                    }
                    Posteringer.Add(new PosteringsClass
                    {
                        Kontonr = number.ToString(),
                        Dato = entry.Date,
                        Billagsnr = entry.VoucherNumber.ToString(),
                        Desciption = entry.Text,
                        Amount = entry.AmountInBaseCurrency.ToString(),
                        Name = names[number]
                    });
                }
            }
            catch (HttpRequestException ex)
            {
                // Only HttpRequestException is caught, and other errors leave Run by throwing.
                // Returning here skips both file writes.
                Status = "Request failed: " + ex.Message;
                _log.Logger(Status);
                return false;
            }
            // Plain concatenation, so OutputDirectory must be empty or end with a separator.
            var prefix = vars.OutputDirectory + vars.UserName + "_" + vars.Pn;
            // Columns are number;name;primo;change;ultimo. For example, ultimo -13000.5 and change
            // -8000.5 give primo -5000.0. An existing file is overwritten.
            File.WriteAllLines(prefix + "_saldo.txt", ExportData.Accounts.Values.Select(s =>
                s.AccountNumber + ";" + s.AccountName + ";" + s.AccountPrimo + ";" + s.Accountchange + ";" + s.AccountUltimo), Encodings.DelphiEncoding);
            File.WriteAllLines(prefix + "_posteringer.txt", Posteringer.Select(p =>
                p.Kontonr + ";" + p.Dato + ";" + p.Billagsnr + ";" + p.Desciption + ";" + p.Amount + ";" + p.Name), Encodings.DelphiEncoding);
            Status = ExportData.Accounts.Count + " saldo lines and " + Posteringer.Count + " posteringer lines written";
            _log.Logger(Status);
            return true;
        }
    }
}
