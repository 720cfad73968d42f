/*
 * An agency with a name and id that is itself a list of companies; Add appends a new empty
 * CompanyClass and returns it for the caller to fill.
 */
using System.Collections.Generic;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    public class AgencyClass : List<ICompany>, IAgency
    {

        public string Name { get; set; }
        public string Id { get; set; }

        public ICompany Add()
        {
            var company = new CompanyClass();
            Add(company);
            return company;
        }

    }
}
