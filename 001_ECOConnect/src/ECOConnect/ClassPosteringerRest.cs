/*
 * Holds one paged list of entry records as nested property-only types. RootObject wraps a list of
 * Collection entries, each with an Account reference, amounts in two currencies, a date string,
 * entry and voucher numbers and text. Pagination sits alongside the list.
 */
using System.Collections.Generic;

namespace ECOConnect
{
        public class ClassPosteringerRest
        {
            public class Account
            {
                public int AccountNumber { get; set; }
                public string Self { get; set; }
            }

            public class Collection
            {
                public Account Account { get; set; }
                public double Amount { get; set; }
                public double AmountInBaseCurrency { get; set; }
                public string Currency { get; set; }
                public string Date { get; set; }
                public int EntryNumber { get; set; }
                public string Text { get; set; }
                public string EntryType { get; set; }
                public int VoucherNumber { get; set; }
                public string Self { get; set; }
            }

            public class MetaData
            {
            }

            /// <summary>
            /// Unlike the other Pagination types in this namespace, it has FirstPage and LastPage
            /// but no NextPage property, so no next-page value can be stored here.
            /// </summary>
            public class Pagination
            {
                public int MaxPageSizeAllowed { get; set; }
                public int SkipPages { get; set; }
                public int PageSize { get; set; }
                public int Results { get; set; }
                public int ResultsWithoutFilter { get; set; }
                public string FirstPage { get; set; }
                public string LastPage { get; set; }
            }

            public class RootObject
            {
                /// <summary>
                /// The property shares the name Collection with its nested element type. C#
                /// resolves which one is meant from context.
                /// </summary>
                public List<Collection> Collection { get; set; }
                public MetaData MetaData { get; set; }
                public Pagination Pagination { get; set; }
                public string Self { get; set; }
            }
        }
    
}
