/*
 * A plain holder for a company's id, business identity code and name, with no checks on any value.
 */
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    public class CompanyClass : ICompany
    {
        public string Id { get; set; }
        public string BusinessIdentityCode { get; set; }
        public string Name { get; set; }
    }
}
