/*
 * A plain COM-visible holder for a known group's id and name. Unlike the other entity classes
 * here, it stores both strings itself and wraps no API object.
 */
using System.Runtime.InteropServices;
using Foretagsplatsen.Api2.Entities.Accounts;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts
{
    [ComVisible(true)]
    [Guid("a2d09da5-fa64-43d2-aff8-afd49584f73a")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KnownGroupClass : IKnownGroup
    {
        #region IKnownGroup Members

        public string Id { get; set; }
        public string Name { get; set; }

        #endregion
    }
}
