/*
 * Holds one paged result as plain settable properties with no logic. RootObject pairs a list of
 * Collection items with Pagination counters and page strings. Each item carries a base-currency
 * total, an Account reference and a from/to date range kept as unparsed strings.
 */
using System.Collections.Generic;
using ECOConnect.Rest.Response;
using System.Net.Http;
using Newtonsoft.Json;
using ECOConnect.Business;

namespace ECOConnect
{
    public class ClassAccountingYear
    {
        public class Account
        {
            public int AccountNumber { get; set; }
            public string Self { get; set; }
        }

        public class Collection
        {
            /// <summary>
            /// This is a binary double, not a decimal, so summing several totals can pick up tiny
            /// rounding residues.
            /// </summary>
            public double TotalInBaseCurrency { get; set; }
            public Account Account { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
            public string Self { get; set; }
        }

        /// <summary>
        /// It has no members, so no metadata values can be held here.
        /// </summary>
        public class MetaData
        {
        }

        public class Pagination
        {
            public int MaxPageSizeAllowed { get; set; }
            public int SkipPages { get; set; }
            public int PageSize { get; set; }
            public int Results { get; set; }
            public int ResultsWithoutFilter { get; set; }
            public string FirstPage { get; set; }
            public string NextPage { get; set; }
            public string LastPage { get; set; }
        }

        public class RootObject
        {
            public List<Collection> Collection { get; set; }
            public MetaData MetaData { get; set; }
            public Pagination Pagination { get; set; }
            public string Self { get; set; }
        }
    }
}
