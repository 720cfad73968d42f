/*
 * Holds a single account record as flat settable properties, including Balance and DraftBalance as
 * doubles; the internal modifier keeps it visible only inside its own assembly.
 */
namespace ECOConnect
{
    internal class ClassPosteringAccountName
    {
        public class RootObject
        {
            public int AccountNumber { get; set; }
            public string AccountType { get; set; }
            public double Balance { get; set; }
            public double DraftBalance { get; set; }
            public bool BlockDirectEntries { get; set; }
            public string DebitCredit { get; set; }
            public string Name { get; set; }
            public string AccountingYears { get; set; }
            public string Self { get; set; }
        }
    }
}
