/*
 * COM-visible contract for building a chart of accounts as a tree. Account groups and interval
 * groups are added either at the root or under a parent id. Number intervals are always added
 * under a parent id. Each add method returns a string. Known groups can be replaced with, or
 * linked to, a subset account group.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts
{
    [ComVisible(true), Guid("805727e4-4aa2-48e3-88c0-3c7f0b1cb952")]
    public interface IChartOfAccounts
    {
        /// <summary>
        /// Dispatch IDs 1 to 10 fix the numbers that late-bound COM clients call by, so renumbering
        /// an existing member breaks those clients.
        /// </summary>
        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        string ChartOfAccountsId { get; set; }

        [DispId(3)]
        bool ReplaceKnownGroupWithAccountGroup(string subSetAccountGroupId, string referenceToIChartChild);

        [DispId(4)]
        string AddSubSetAccountGroupReference(string subSetAccountGroupId, string referenceToIChartChild);

        [DispId(5)]
        string AddAccountGroupToRoot(IAccountGroup accountGroup);

        [DispId(6)]
        string AddAccountGroup(string parentId, IAccountGroup accountGroup);

        [DispId(7)]
        string AddAccountIntervalGroupToRoot(IAccountIntervalGroup accountGroup);

        [DispId(8)]
        string AddAccountIntervalGroup(string parentId, IAccountIntervalGroup accountGroup);

        [DispId(9)]
        string AddAccountNumberInterval(string parentId, IAccountNumberInterval accountNumberInterval);

        /// <summary>
        /// Language comes after the methods at dispatch ID 10, so a new member needs an unused ID
        /// rather than a shifted one.
        /// </summary>
        [DispId(10)]
        string Language { get; set; }
    }
}
