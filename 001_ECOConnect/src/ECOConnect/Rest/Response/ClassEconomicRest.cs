using System.Net.Http;
using ECOConnectvars;
using Newtonsoft.Json;

namespace ECOConnect.Rest.Response
{
    /// <summary>
    /// Reads e-conomic's REST replies into the reply classes; every request carries the two token
    /// headers from the settings.
    /// </summary>
    public class ClassEconomicRest
    {
        private readonly HttpClient _client = new HttpClient();
        private readonly string _restAddress;
        private readonly string _accountingYear;

        public ClassEconomicRest(ClassVars vars)
        {
            _restAddress = vars.RestAddress;
            _accountingYear = vars.AccountingYear;
            _client.DefaultRequestHeaders.Add("X-AppSecretToken", vars.AppSecretToken);
            _client.DefaultRequestHeaders.Add("X-AgreementGrantToken", vars.AgreementGrantToken);
        }

        /// <summary>
        /// Page size asked for in the list requests; 1000 is the largest e-conomic allows.
        /// </summary>
        public int PageSize { get; set; } = 1000;

        /// <summary>
        /// GET of one address; a reply other than success throws HttpRequestException naming the
        /// status and the address.
        /// </summary>
        private T Get<T>(string url)
        {
            using (var response = _client.GetAsync(url).GetAwaiter().GetResult())
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase + ": " + url);
                }
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
        }

        /// <summary>
        /// The agreement and company data (self).
        /// </summary>
        public ClassRegnskabsoplysninger.RootObject GetRegnskabsoplysninger()
        {
            return Get<ClassRegnskabsoplysninger.RootObject>(_restAddress + "self");
        }

        /// <summary>
        /// All accounts; the pages are followed through Pagination.NextPage until it is null.
        /// </summary>
        public ClassSaldoitems.RootObject GetSaldoitems()
        {
            var saldoitems = Get<ClassSaldoitems.RootObject>(_restAddress + "accounts?pagesize=" + PageSize);
            var page = saldoitems;
            while (page.Pagination.NextPage != null)
            {
                page = Get<ClassSaldoitems.RootObject>(page.Pagination.NextPage);
                saldoitems.Collection.AddRange(page.Collection);
            }
            return saldoitems;
        }

        /// <summary>
        /// One account read on its own (accounts/{number}).
        /// </summary>
        internal ClassPosteringAccountName.RootObject GetAccount(int accountNumber)
        {
            return Get<ClassPosteringAccountName.RootObject>(_restAddress + "accounts/" + accountNumber);
        }

        /// <summary>
        /// The accounting year's totals per account; the pages are followed through
        /// Pagination.NextPage until it is null.
        /// </summary>
        public ClassAccountingYear.RootObject GetAccountingYearTotals()
        {
            var totals = Get<ClassAccountingYear.RootObject>(_restAddress + "accounting-years/" + _accountingYear + "/totals?pagesize=" + PageSize);
            var page = totals;
            while (page.Pagination.NextPage != null)
            {
                page = Get<ClassAccountingYear.RootObject>(page.Pagination.NextPage);
                totals.Collection.AddRange(page.Collection);
            }
            return totals;
        }

        /// <summary>
        /// The accounting year's entries. Their Pagination has no NextPage, so skippages counts up
        /// until Pagination.Results entries are read.
        /// </summary>
        public ClassPosteringerRest.RootObject GetPosteringer()
        {
            var url = _restAddress + "accounting-years/" + _accountingYear + "/entries?pagesize=" + PageSize + "&skippages=";
            var posteringer = Get<ClassPosteringerRest.RootObject>(url + 0);
            var page = posteringer;
            for (var skippages = 1; page.Collection.Count > 0 && posteringer.Collection.Count < posteringer.Pagination.Results; skippages++)
            {
                page = Get<ClassPosteringerRest.RootObject>(url + skippages);
                posteringer.Collection.AddRange(page.Collection);
            }
            return posteringer;
        }
    }
}
