// Stand-in for the Företagsplatsen API client library (Foretagsplatsen.Api2): chart of accounts
// entities, written from their callers in 002_CyveviaUtilsForetagsplatsenCommu.
using System;
using System.Collections.Generic;

namespace Foretagsplatsen.Api2.Entities.Accounts
{
    public interface IChartOfAccountChild
    {
        string id { get; set; }
    }

    /// <summary>
    /// A named group of children: an account group or a known group.
    /// </summary>
    public interface IAccountGroup : IChartOfAccountChild
    {
        string name { get; set; }
        List<IChartOfAccountChild> children { get; set; }
    }

    public class AccountGroup : IAccountGroup
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<IChartOfAccountChild> children { get; set; } = new List<IChartOfAccountChild>();
    }

    /// <summary>
    /// One of the service's predefined groups; its id is its field name in KnownGroups.
    /// </summary>
    public class KnownGroup : IAccountGroup
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<IChartOfAccountChild> children { get; set; } = new List<IChartOfAccountChild>();
    }

    public class AccountIntervalGroup : IChartOfAccountChild
    {
        public string id { get; set; }
        public List<AccountNumberInterval> intervals { get; set; } = new List<AccountNumberInterval>();
    }

    public class AccountNumberInterval
    {
        public string start { get; set; }
        public string end { get; set; }
    }

    public class ChartOfAccounts
    {
        public string id { get; set; }
        public string name { get; set; }
        public string language { get; set; }
        public List<IChartOfAccountChild> children { get; set; } = new List<IChartOfAccountChild>();
        public KnownGroups knownGroups { get; set; } = new KnownGroups();
    }

    /// <summary>
    /// The 45 known groups the callers name. Each starts with its id as name and no children.
    /// </summary>
    public class KnownGroups
    {
        public KnownGroups()
        {
            foreach (var field in GetType().GetFields())
            {
                field.SetValue(this, new KnownGroup { id = field.Name, name = field.Name });
            }
        }

        /// <summary>
        /// The known group with that id, or null when there is none.
        /// </summary>
        public IChartOfAccountChild getKnownGroup(string id)
        {
            var field = id == null ? null : GetType().GetField(id);
            return (field == null ? null : (KnownGroup)field.GetValue(this));
        }

        /// <summary>
        /// Makes the known group stand for the account group: it takes the group's name and shares
        /// its list of children. An unknown id throws ArgumentException.
        /// </summary>
        public void setKnownGroup(string id, IAccountGroup accountGroup)
        {
            var group = getKnownGroup(id) as KnownGroup;
            if (group == null)
            {
                throw (new ArgumentException("No known group '" + id + "'.", "id"));
            }
            group.name = accountGroup.name;
            group.children = accountGroup.children;
        }

        public KnownGroup accountsReceivables;
        public KnownGroup administrativeExpenses;
        public KnownGroup allocationsAndProvisions;
        public KnownGroup appropriations;
        public KnownGroup assets;
        public KnownGroup bankOverdraft;
        public KnownGroup costs;
        public KnownGroup costsForEmployees;
        public KnownGroup costsOfPremisesAndProperty;
        public KnownGroup currentAssets;
        public KnownGroup currentInvestmentsAndLiquidFunds;
        public KnownGroup currentLiabilities;
        public KnownGroup deprecationsAccordingToPlan;
        public KnownGroup equityCapital;
        public KnownGroup extraordinaryIncomeAndExpenses;
        public KnownGroup financialAssets;
        public KnownGroup financialCosts;
        public KnownGroup financialIncome;
        public KnownGroup fixedAssets;
        public KnownGroup goodsForResale;
        public KnownGroup impairmentsAndWriteBack;
        public KnownGroup income;
        public KnownGroup intangibleFixedAssets;
        public KnownGroup inventory;
        public KnownGroup itemsAffectingComparability;
        public KnownGroup landsAndBuildings;
        public KnownGroup liabilities;
        public KnownGroup longTermLiabilities;
        public KnownGroup machineryAndEquipment;
        public KnownGroup netSales;
        public KnownGroup nonCurrentLiabilities;
        public KnownGroup nonRestrictedEquityCapital;
        public KnownGroup operatingExpenses;
        public KnownGroup otherCostsForEmployees;
        public KnownGroup otherCurrentReceivables;
        public KnownGroup otherOperatingExpenses;
        public KnownGroup otherOperatingIncome;
        public KnownGroup profitEntryAccounts;
        public KnownGroup purchaseOfGoodsAndEquipment;
        public KnownGroup rawMaterial;
        public KnownGroup restrictedEquityCapital;
        public KnownGroup salariesSocialBenefitsEtc;
        public KnownGroup sellingExpenses;
        public KnownGroup taxes;
        public KnownGroup untaxedReserves;
    }
}
