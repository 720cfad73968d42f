/*
 * COM-visible account interval group that holds just an id string, which COM callers set and read
 * freely without any checks.
 */
namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts
{
    using System;
    using System.Runtime.InteropServices;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;

    [Guid("aa355e97-d1fa-4e09-9670-c58030912d4e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class AccountIntervalGroupClass : IAccountIntervalGroup
    {
        public string Id { get; set; }
    }
}
