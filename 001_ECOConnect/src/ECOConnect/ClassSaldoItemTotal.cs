/*
 * Holds a single total with the same five members as ClassAccountingYear.Collection. Because the
 * two are separate nested types, one cannot be assigned to the other without copying each field.
 */
using ECOConnect.Rest.Response;
using System.Net.Http;
using Newtonsoft.Json;
using ECOConnect.Business;

namespace ECOConnect
{
    public class ClassSaldoItemTotal
    {
        public class Account
        {
            public int AccountNumber { get; set; }
            public string Self { get; set; }
        }

        public class RootObject
        {
            public double TotalInBaseCurrency { get; set; }
            public Account Account { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
            public string Self { get; set; }
        }
    }
}
