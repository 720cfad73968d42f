/*
 * COM-visible account group that holds only a name and an id, both plain settable strings with no
 * checks and no link to the API client.
 */
namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts
{
    using System;
    using System.Runtime.InteropServices;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("3eabf0ee-e418-480d-a366-17bff89c4d42")]
    public class AccountGroupClass : IAccountGroup
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
