/*
 * Builds a chart-of-accounts tree inside the API's ChartOfAccounts object for COM callers and
 * fills in localised names for its known groups. The constructor creates the API object and two
 * id-keyed lookup maps, then sets the known-group names. Account groups and interval groups go
 * either at the root or under an account group added earlier through this class, found through
 * accountGroupMap. Number intervals attach only to interval groups found through
 * accountIntervalGroupMap, so parents must be added before their children. Known groups are linked
 * to existing nodes by a recursive id search of the whole tree.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Foretagsplatsen.Api2.Entities;
using Foretagsplatsen.Api2.Entities.Accounts;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;
using IAccountGroup = Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts.IAccountGroup;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities.Accounts
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("9471442b-28ad-4f75-abaf-fea4c0a9e59a")]
    public class ChartOfAccountsClass : IChartOfAccounts
    {
        /// <summary>
        /// Holds account groups added through AddAccountGroupToRoot or AddAccountGroup, keyed by
        /// caller id. Only these groups can later be parents. A repeated or null id makes
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, AccountGroup> accountGroupMap;
        /// <summary>
        /// Holds interval groups added through this class, keyed by caller id. These are the only
        /// parents AddAccountNumberInterval accepts.
        /// </summary>
        private Dictionary<string, AccountIntervalGroup> accountIntervalGroupMap;
        /// <summary>
        /// The API object that every method here edits. The tree under its children, and its
        /// knownGroups, make up the result.
        /// </summary>
        public ChartOfAccounts ApiChartOfAccounts { get; set; }

        /// <summary>
        /// SetGroupNames writes into ApiChartOfAccounts.knownGroups, so the API object must be
        /// created first.
        /// </summary>
        public ChartOfAccountsClass()
        {
            ApiChartOfAccounts = new ChartOfAccounts();
            accountGroupMap = new Dictionary<string, AccountGroup>();
            accountIntervalGroupMap = new Dictionary<string, AccountIntervalGroup>();
			SetGroupNames();
        }

		/// <summary>
		/// Gives each known group a display name from CommunicatorClass.GetText, using the key
		/// "GroupName_" plus the group's name. Each known group is dereferenced directly, so each
		/// one must already exist once ChartOfAccounts is constructed.
		/// </summary>
		private void SetGroupNames()
		{
			ApiChartOfAccounts.knownGroups.accountsReceivables.name = CommunicatorClass.GetText("GroupName_AccountsReceivables");
            ApiChartOfAccounts.knownGroups.administrativeExpenses.name = CommunicatorClass.GetText("GroupName_AdministrativeExpenses");
            ApiChartOfAccounts.knownGroups.allocationsAndProvisions.name = CommunicatorClass.GetText("GroupName_AllocationsAndProvisions");
            ApiChartOfAccounts.knownGroups.appropriations.name = CommunicatorClass.GetText("GroupName_Appropriations");
            ApiChartOfAccounts.knownGroups.assets.name = CommunicatorClass.GetText("GroupName_Assets");
            ApiChartOfAccounts.knownGroups.bankOverdraft.name = CommunicatorClass.GetText("GroupName_BankOverdraft");
            ApiChartOfAccounts.knownGroups.costs.name = CommunicatorClass.GetText("GroupName_Costs");
            ApiChartOfAccounts.knownGroups.costsForEmployees.name = CommunicatorClass.GetText("GroupName_CostsForEmployees");
            ApiChartOfAccounts.knownGroups.costsOfPremisesAndProperty.name = CommunicatorClass.GetText("GroupName_CostsOfPremisesAndProperty");
            ApiChartOfAccounts.knownGroups.currentAssets.name = CommunicatorClass.GetText("GroupName_CurrentAssets");
            ApiChartOfAccounts.knownGroups.currentInvestmentsAndLiquidFunds.name = CommunicatorClass.GetText("GroupName_CurrentInvestmentsAndLiquidFunds");
            ApiChartOfAccounts.knownGroups.currentLiabilities.name = CommunicatorClass.GetText("GroupName_CurrentLiabilities");
			ApiChartOfAccounts.knownGroups.deprecationsAccordingToPlan.name = CommunicatorClass.GetText("GroupName_DeprecationsAccordingToPlan");
            ApiChartOfAccounts.knownGroups.equityCapital.name = CommunicatorClass.GetText("GroupName_EquityCapital");
			ApiChartOfAccounts.knownGroups.extraordinaryIncomeAndExpenses.name = CommunicatorClass.GetText("GroupName_ExtraordinaryIncomeAndExpenses");
			ApiChartOfAccounts.knownGroups.financialAssets.name = CommunicatorClass.GetText("GroupName_FinancialAssets");
            ApiChartOfAccounts.knownGroups.financialCosts.name = CommunicatorClass.GetText("GroupName_FinancialCosts");
            ApiChartOfAccounts.knownGroups.financialIncome.name = CommunicatorClass.GetText("GroupName_FinancialIncome");
            ApiChartOfAccounts.knownGroups.fixedAssets.name = CommunicatorClass.GetText("GroupName_FixedAssets");
            ApiChartOfAccounts.knownGroups.goodsForResale.name = CommunicatorClass.GetText("GroupName_GoodsForResale");
			ApiChartOfAccounts.knownGroups.impairmentsAndWriteBack.name = CommunicatorClass.GetText("GroupName_ImpairmentsAndWriteBack");
			ApiChartOfAccounts.knownGroups.income.name = CommunicatorClass.GetText("GroupName_Income");
            ApiChartOfAccounts.knownGroups.intangibleFixedAssets.name = CommunicatorClass.GetText("GroupName_IntangibleFixedAssets");
            ApiChartOfAccounts.knownGroups.inventory.name = CommunicatorClass.GetText("GroupName_Inventory");
            ApiChartOfAccounts.knownGroups.itemsAffectingComparability.name = CommunicatorClass.GetText("GroupName_ItemsAffectingComparability");
            ApiChartOfAccounts.knownGroups.landsAndBuildings.name = CommunicatorClass.GetText("GroupName_LandsAndBuildings");
			ApiChartOfAccounts.knownGroups.liabilities.name = CommunicatorClass.GetText("GroupName_Liabilities");
			ApiChartOfAccounts.knownGroups.longTermLiabilities.name = CommunicatorClass.GetText("GroupName_LongTermLiabilities");
            ApiChartOfAccounts.knownGroups.machineryAndEquipment.name = CommunicatorClass.GetText("GroupName_MachineryAndEquipment");
            ApiChartOfAccounts.knownGroups.netSales.name = CommunicatorClass.GetText("GroupName_NetSales");
            ApiChartOfAccounts.knownGroups.nonCurrentLiabilities.name = CommunicatorClass.GetText("GroupName_NonCurrentLiabilities");
			ApiChartOfAccounts.knownGroups.nonRestrictedEquityCapital.name = CommunicatorClass.GetText("GroupName_NonRestrictedEquityCapital");
            ApiChartOfAccounts.knownGroups.operatingExpenses.name = CommunicatorClass.GetText("GroupName_OperatingExpenses");
            ApiChartOfAccounts.knownGroups.otherCostsForEmployees.name = CommunicatorClass.GetText("GroupName_OtherCostsForEmployees");
            ApiChartOfAccounts.knownGroups.otherCurrentReceivables.name = CommunicatorClass.GetText("GroupName_OtherCurrentReceivables");
            ApiChartOfAccounts.knownGroups.otherOperatingExpenses.name = CommunicatorClass.GetText("GroupName_OtherOperatingExpenses");
            ApiChartOfAccounts.knownGroups.otherOperatingIncome.name = CommunicatorClass.GetText("GroupName_OtherOperatingIncome");
            ApiChartOfAccounts.knownGroups.profitEntryAccounts.name = CommunicatorClass.GetText("GroupName_ProfitEntryAccounts");
            ApiChartOfAccounts.knownGroups.purchaseOfGoodsAndEquipment.name = CommunicatorClass.GetText("GroupName_PurchaseOfGoodsAndEquipment");
            ApiChartOfAccounts.knownGroups.rawMaterial.name = CommunicatorClass.GetText("GroupName_RawMaterial");
            ApiChartOfAccounts.knownGroups.restrictedEquityCapital.name = CommunicatorClass.GetText("GroupName_RestrictedEquityCapital");
            ApiChartOfAccounts.knownGroups.salariesSocialBenefitsEtc.name = CommunicatorClass.GetText("GroupName_SalariesSocialBenefitsEtc");
            ApiChartOfAccounts.knownGroups.sellingExpenses.name = CommunicatorClass.GetText("GroupName_SellingExpenses");
            ApiChartOfAccounts.knownGroups.taxes.name = CommunicatorClass.GetText("GroupName_Taxes");
            ApiChartOfAccounts.knownGroups.untaxedReserves.name = CommunicatorClass.GetText("GroupName_UntaxedReserves");
		}

        #region IChartOfAccounts Members

        /// <summary>
        /// Name, ChartOfAccountsId and Language read and write the API object directly, with no
        /// copy or check.
        /// </summary>
        public string Name
        {
            get { return ApiChartOfAccounts.name; }
            set { ApiChartOfAccounts.name = value; }
        }

        public string ChartOfAccountsId
        {
            get { return ApiChartOfAccounts.id; }
            set { ApiChartOfAccounts.id = value; }
        }

        public string Language
        {
            get { return ApiChartOfAccounts.language; }
            set { ApiChartOfAccounts.language = value; }
        }

        /// <summary>
        /// Searches the whole tree for a node with the given id. It returns false if no node is
        /// found or if the node is not an API account group. Otherwise it passes the node to
        /// setKnownGroup under subSetAccountGroupId. The result of that call is not checked, so
        /// true only means a suitable node was found and handed over.
        /// </summary>
        public bool ReplaceKnownGroupWithAccountGroup(string subSetAccountGroupId, string referenceToIChartChild)
        {
            var found = FindChild(ApiChartOfAccounts.children, referenceToIChartChild);
            if (found == null) return false;
            // Fully qualified because the IAccountGroup alias at the top of the file names the COM
            // interface, not the API type.
            var accountGroup = found as global::Foretagsplatsen.Api2.Entities.Accounts.IAccountGroup;
            if (accountGroup == null) return false;
            ApiChartOfAccounts.knownGroups.setKnownGroup(subSetAccountGroupId, accountGroup);
            return true;
        }

        /// <returns>id of mapped item if successful, null if failed</returns>
        public string AddSubSetAccountGroupReference(string subSetAccountGroupId, string referenceToIChartChild)
        {
            // Looks up the known group by id, and it must be a KnownGroup. The found node is added
            // to that group's children, but it also stays where it was, so the same object is then
            // reached from both places. On success it returns subSetAccountGroupId, not the
            // child's id. For example, ("x", "10") returns "x".
            var knownGroupChild = ApiChartOfAccounts.knownGroups.getKnownGroup(subSetAccountGroupId);
            if (knownGroupChild == null) return null;
            var knownGroup = knownGroupChild as KnownGroup; if (knownGroup == null) return null;
            var found = FindChild(ApiChartOfAccounts.children, referenceToIChartChild);
            if (found == null) return null;
            knownGroup.children.Add(found);
            return subSetAccountGroupId;
        }

        /// <summary>
        /// Depth-first pre-order search. Each child's own id is tested first, then its children are
        /// searched if it is an AccountGroup, then if it is a KnownGroup. Interval groups are not
        /// searched inside. The first match wins, so with duplicate ids the earliest one in
        /// pre-order is returned. Example: the list [A{B}, C] searched for "C" checks A, then B
        /// inside A, then matches C.
        /// </summary>
        private IChartOfAccountChild FindChild(List<IChartOfAccountChild> list, string id)
        {
            foreach (var child in list)
            {
                if (child.id == id)
                    return child;
                IChartOfAccountChild match = null;
                var ag = child as AccountGroup;
                if (ag != null)
                    match = FindChild(ag.children, id);
                if (match != null)
                    return match;
                var kag = child as KnownGroup;
                if (kag != null)
                    match = FindChild(kag.children, id);
                if (match != null)
                    return match;
            }
            return null;
        }

        public string AddAccountGroupToRoot(IAccountGroup accountGroup)
        {
            // Only Id and Name are copied into a new API group, so any children of the passed
            // group are not carried over. The new group is appended to the root and registered, so
            // it can serve as a parent.
            var mAccountGroup = new AccountGroup
            {
                id = accountGroup.Id,
                name = accountGroup.Name,
            };
            ApiChartOfAccounts.children.Add(mAccountGroup);
            accountGroupMap.Add(accountGroup.Id, mAccountGroup);
            return accountGroup.Id;
        }

        public string AddAccountGroup(string parentId, IAccountGroup accountGroup)
        {
            // The parent must be a group registered in accountGroupMap. An unknown id returns null
            // and changes nothing. A null parentId makes TryGetValue throw.
            AccountGroup accountGroupParent;
            accountGroupMap.TryGetValue(parentId, out accountGroupParent);
            if (accountGroupParent == null)
                return null;

            var mAccountGroup = new AccountGroup
            {
                id = accountGroup.Id,
                name = accountGroup.Name,
            };
            accountGroupParent.children.Add(mAccountGroup);
            accountGroupMap.Add(accountGroup.Id, mAccountGroup);

            return accountGroup.Id;
        }

        public string AddAccountIntervalGroupToRoot(IAccountIntervalGroup accountIntervalGroup)
        {
            // Only Id is copied, so no name is set. The group is not put in accountGroupMap, so it
            // can hold intervals but cannot be a parent for groups.
            var mAccountIntervalGroup = new AccountIntervalGroup();
            mAccountIntervalGroup.id = accountIntervalGroup.Id;
            ApiChartOfAccounts.children.Add(mAccountIntervalGroup);
            accountIntervalGroupMap.Add(accountIntervalGroup.Id, mAccountIntervalGroup);
            return accountIntervalGroup.Id;
        }

        public string AddAccountIntervalGroup(string parentId, IAccountIntervalGroup accountIntervalGroup)
        {
            // The parent must be a registered account group. An interval group id is not accepted
            // here and returns null.
            AccountGroup accountGroupParent;
            accountGroupMap.TryGetValue(parentId, out accountGroupParent);
            if (accountGroupParent == null)
                return null;

            var mAccountIntervalGroup = new AccountIntervalGroup
            {
                id = accountIntervalGroup.Id
            };
            accountGroupParent.children.Add(mAccountIntervalGroup);
            accountIntervalGroupMap.Add(accountIntervalGroup.Id, mAccountIntervalGroup);

            return accountIntervalGroup.Id;
        }

        /// <summary>
        /// Start and End are copied as given, with no order check. The method returns parentId
        /// because intervals carry no id of their own, and it returns null when the interval group
        /// is unknown.
        /// </summary>
        public string AddAccountNumberInterval(string parentId, IAccountNumberInterval accountNumberInterval)
        {
            AccountIntervalGroup accountIntervalGroupParent;
            accountIntervalGroupMap.TryGetValue(parentId, out accountIntervalGroupParent);
            if (accountIntervalGroupParent == null)
                return null;

            var interval = new AccountNumberInterval();
            interval.start = accountNumberInterval.Start;
            interval.end = accountNumberInterval.End;
            accountIntervalGroupParent.intervals.Add(interval);
            return parentId;
        }

        #endregion
    }
}
