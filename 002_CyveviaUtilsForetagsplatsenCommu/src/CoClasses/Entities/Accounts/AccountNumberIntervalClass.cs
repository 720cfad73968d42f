/*
 * COM-visible account number interval whose start and end are kept as strings, so nothing here
 * parses them or checks that start comes before end.
 */
namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts
{
    using System;
    using System.Runtime.InteropServices;
    using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("269d6460-673f-4aa3-b8b5-4f0aca12d882")]
    public class AccountNumberIntervalClass : IAccountNumberInterval
    {
        public string Start { get; set; }
        public string End { get; set; }
    }
}
