/*
 * Holds one paged list of account records as property-only types. RootObject wraps a list of
 * Collection items, each with a number, type, balance, flags, a name and three optional
 * references: a VAT code, a contra account and a total-from account. Pagination and an empty
 * MetaData sit beside the list.
 */
using System.Collections.Generic;

namespace ECOConnectvars
{
    public class ClassSaldoitems
    {
        /// <summary>
        /// VatCode is a string, while the two account reference types below identify their target
        /// by an int AccountNumber.
        /// </summary>
        public class VatAccount
        {
            public string VatCode { get; set; }
            public string Self { get; set; }
        }

        public class ContraAccount
        {
            public int AccountNumber { get; set; }
            public string Self { get; set; }
        }

        public class TotalFromAccount
        {
            public int AccountNumber { get; set; }
            public string Self { get; set; }
        }

        /// <summary>
        /// This shape overlaps with ClassPosteringAccountName.RootObject but has no DraftBalance
        /// and adds the three references. It is a distinct type, so neither can stand in for the
        /// other.
        /// </summary>
        public class Collection
        {
            public int AccountNumber { get; set; }
            public string AccountType { get; set; }
            public double Balance { get; set; }
            public bool BlockDirectEntries { get; set; }
            public string DebitCredit { get; set; }
            public string Name { get; set; }
            public string AccountingYears { get; set; }
            public string Self { get; set; }
            /// <summary>
            /// VatAccount, ContraAccount and TotalFromAccount stay null when not assigned. Code
            /// reading their AccountNumber or VatCode must handle a missing reference first.
            /// </summary>
            public VatAccount VatAccount { get; set; }
            public ContraAccount ContraAccount { get; set; }
            public TotalFromAccount TotalFromAccount { get; set; }
        }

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
            /// <summary>
            /// A null Collection and an empty list are different states here. Only an assigned list
            /// can be enumerated.
            /// </summary>
            public List<Collection> Collection { get; set; }
            public MetaData MetaData { get; set; }
            public Pagination Pagination { get; set; }
            public string Self { get; set; }
        }
    }
}
