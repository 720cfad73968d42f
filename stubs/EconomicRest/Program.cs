// Stand-in for the e-conomic REST API (https://restapi.e-conomic.com/), which can't be had here.
// A small HttpListener program that serves the calls ECOConnect makes, computed from a ledger
// JSON file: self, accounts, accounts/{number}, accounting-years/{year}/totals and
// accounting-years/{year}/entries. Wrong X-AppSecretToken / X-AgreementGrantToken give 401, an
// unknown year or account 404.
// Usage: mono EconomicRest.exe ledger.json [port]   (port 8088 by default; localhost only)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EconomicRest
{
    public class Ledger
    {
        public string AppSecretToken { get; set; }
        public string AgreementGrantToken { get; set; }
        public JObject Self { get; set; }
        public List<LedgerYear> AccountingYears { get; set; }
        public List<LedgerAccount> Accounts { get; set; }
        public List<LedgerEntry> Entries { get; set; }
    }

    public class LedgerYear
    {
        public string Year { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }

    public class LedgerAccount
    {
        public int AccountNumber { get; set; }
        public string Name { get; set; }
        public string AccountType { get; set; }
        public string DebitCredit { get; set; }
    }

    public class LedgerEntry
    {
        public int Account { get; set; }
        public string Date { get; set; }
        public double Amount { get; set; }
        public string Currency { get; set; }
        public double AmountInBaseCurrency { get; set; }
        public string Text { get; set; }
        public int VoucherNumber { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 1 ? int.Parse(args[1]) : 8088;
            Start(args[0], port);
            Console.WriteLine("e-conomic stand-in on http://localhost:" + port + "/ serving " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Loads the ledger and serves it on http://localhost:{port}/ from a background thread.
        /// </summary>
        public static HttpListener Start(string ledgerFile, int port)
        {
            var ledger = JsonConvert.DeserializeObject<Ledger>(File.ReadAllText(ledgerFile, Encoding.UTF8),
                new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Serve(ledger, context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(Ledger ledger, HttpListenerContext context)
        {
            var request = context.Request;
            var status = 200;
            object reply;
            if (request.Headers["X-AppSecretToken"] != ledger.AppSecretToken || request.Headers["X-AgreementGrantToken"] != ledger.AgreementGrantToken)
            {
                status = 401;
                reply = new { message = "Unauthorized: wrong X-AppSecretToken or X-AgreementGrantToken" };
            }
            else
            {
                var baseUrl = request.Url.GetLeftPart(UriPartial.Authority) + "/";
                var skipPages = int.Parse(request.QueryString["skippages"] ?? "0");
                var pageSize = int.Parse(request.QueryString["pagesize"] ?? "20");
                reply = Reply(ledger, request.Url.AbsolutePath.Trim('/').Split('/'), baseUrl, skipPages, pageSize);
                if (reply == null)
                {
                    status = 404;
                    reply = new { message = "Not found: " + request.Url.AbsolutePath };
                }
            }
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The reply for one path, or null when the path, year or account is unknown.
        /// </summary>
        private static object Reply(Ledger ledger, string[] path, string baseUrl, int skipPages, int pageSize)
        {
            var route = string.Join("/", path.Select((p, i) => i == 1 ? "{}" : p));
            if (route == "self")
            {
                var self = (JObject)ledger.Self.DeepClone();
                self["self"] = baseUrl + "self";
                return self;
            }
            if (route == "accounts")
            {
                return Page(ledger.Accounts.Select(a => Account(ledger, a, baseUrl)).ToList(), baseUrl + "accounts", skipPages, pageSize, true);
            }
            if (route == "accounts/{}")
            {
                var account = ledger.Accounts.FirstOrDefault(a => a.AccountNumber.ToString() == path[1]);
                return account == null ? null : Account(ledger, account, baseUrl);
            }
            var year = ledger.AccountingYears.FirstOrDefault(y => y.Year == (path.Length > 1 ? path[1] : null));
            if (year == null || (route != "accounting-years/{}/totals" && route != "accounting-years/{}/entries"))
            {
                return null;
            }
            var yearUrl = baseUrl + "accounting-years/" + year.Year;
            var entries = ledger.Entries
                .Where(e => string.CompareOrdinal(e.Date, year.FromDate) >= 0 && string.CompareOrdinal(e.Date, year.ToDate) <= 0)
                .OrderBy(e => e.Date).ToList();
            if (path[2] == "totals")
            {
                var totals = entries.GroupBy(e => e.Account).OrderBy(g => g.Key).Select(g => (object)new
                {
                    totalInBaseCurrency = Math.Round(g.Sum(e => e.AmountInBaseCurrency), 2),
                    account = new { accountNumber = g.Key, self = baseUrl + "accounts/" + g.Key },
                    fromDate = year.FromDate,
                    toDate = year.ToDate,
                    self = yearUrl + "/totals/" + g.Key
                }).ToList();
                return Page(totals, yearUrl + "/totals", skipPages, pageSize, true);
            }
            var numbered = entries.Select((e, i) => (object)new
            {
                account = new { accountNumber = e.Account, self = baseUrl + "accounts/" + e.Account },
                amount = e.Amount,
                amountInBaseCurrency = e.AmountInBaseCurrency,
                currency = e.Currency,
                date = e.Date,
                entryNumber = i + 1,
                entryType = "financeVoucher",
                text = e.Text,
                voucherNumber = e.VoucherNumber,
                self = yearUrl + "/entries/" + (i + 1)
            }).ToList();
            return Page(numbered, yearUrl + "/entries", skipPages, pageSize, false);
        }

        /// <summary>
        /// An account with its balance: the sum of all its entries in base currency.
        /// </summary>
        private static object Account(Ledger ledger, LedgerAccount account, string baseUrl)
        {
            return new
            {
                accountNumber = account.AccountNumber,
                accountType = account.AccountType,
                balance = Math.Round(ledger.Entries.Where(e => e.Account == account.AccountNumber).Sum(e => e.AmountInBaseCurrency), 2),
                draftBalance = 0.0,
                blockDirectEntries = false,
                debitCredit = account.DebitCredit,
                name = account.Name,
                accountingYears = baseUrl + "accounts/" + account.AccountNumber + "/accounting-years",
                self = baseUrl + "accounts/" + account.AccountNumber
            };
        }

        /// <summary>
        /// One page of a list; nextPage is given only where e-conomic gives it (accounts, totals).
        /// </summary>
        private static object Page(List<object> items, string url, int skipPages, int pageSize, bool withNextPage)
        {
            var query = "?pagesize=" + pageSize + "&skippages=";
            var more = (skipPages + 1) * pageSize < items.Count;
            return new
            {
                collection = items.Skip(skipPages * pageSize).Take(pageSize),
                metaData = new { },
                pagination = new
                {
                    maxPageSizeAllowed = 1000,
                    skipPages,
                    pageSize,
                    results = items.Count,
                    resultsWithoutFilter = items.Count,
                    firstPage = url + query + 0,
                    nextPage = withNextPage && more ? url + query + (skipPages + 1) : null,
                    lastPage = url + query + Math.Max(0, (items.Count - 1) / pageSize)
                },
                self = url + query + skipPages
            };
        }
    }
}
