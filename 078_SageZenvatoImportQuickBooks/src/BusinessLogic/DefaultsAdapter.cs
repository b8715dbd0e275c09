/*
 * Writes import-time defaults into the inventory, payables and receivables default records. It
 * first builds one item-class default per InventoryItemType value, chooses a costing rule by type,
 * and saves the set to InvDefaults. It then looks up the expense and income numbers from
 * DefaultQBAccountNumbers in the chart-of-accounts map. The GL account numbers it finds go into
 * APDefaults and ARDefaults. It expects that map to be present in
 * ZenvatoEntityAdapter.EntityKeyMappings already, and the account numbers to be set.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Provides a place to update default values outside of regular updates
    /// </summary>
    public static class DefaultsAdapter
    {
        /// <summary>
        /// Wrapper to update project defaults
        /// </summary>
        public static void UpdateDefaults()
        {
            List<ItemClassDefaultData> itemClassDefaults = new List<ItemClassDefaultData>();

            // Enum.GetValues yields every defined member, so a newly added item type gets an entry
            // without changing this loop.
            foreach (InventoryItemType itemType in Enum.GetValues(typeof(InventoryItemType)))
            {
                ItemClassDefaultData itemClassDefault = new ItemClassDefaultData();
                itemClassDefault.ClassType = itemType;

                switch (itemType)
                {
                    case InventoryItemType.Inventory:
                    case InventoryItemType.AssemblyInventory:
                    case InventoryItemType.KitAssemblyInventory:
                    case InventoryItemType.StocklessAssemblyInventory:
                    case InventoryItemType.NonStocking:
                    case InventoryItemType.Stockless:
                        itemClassDefault.DefaultCosting = InventoryCostingType.ChosenByUser;
                        break;

                    case InventoryItemType.Service:
                    case InventoryItemType.Charge:
                        itemClassDefault.DefaultCosting = InventoryCostingType.ForceToAverageCost;
                        break;

                    case InventoryItemType.Labor:
                    case InventoryItemType.Expense:
                    case InventoryItemType.FixedAsset:
                    case InventoryItemType.Discount:
                        // The integer CostingMethod is cast straight to InventoryCostingType, so
                        // its numeric value has to match an enum member for the cast to mean
                        // anything.
                        itemClassDefault.DefaultCosting = (InventoryCostingType)QuickBooksConversionParameters.Instance.CostingMethod;
                        break;

                    // Types not listed above are still added to the list, but they keep whatever
                    // DefaultCosting a new ItemClassDefaultData starts with.
                    default:
                        break;
                }

                itemClassDefaults.Add(itemClassDefault);
            }

            // Validation is switched off only while values are assigned and truncated, then
            // switched back on before Save. The same order is repeated for the AP and AR defaults
            // below.
            InvDefaults.Instance.SkipPropertyLevelValidation = true;
            InvDefaults.Instance.DefaultItem = itemClassDefaults.ToArray();
            ZenvatoEntityAdapter.TruncateStringProperties(InvDefaults.Instance);
            InvDefaults.Instance.SkipPropertyLevelValidation = false;
            InvDefaults.Instance.Save();

            // The entry is cast directly, so it must hold a Dictionary<int, Account>; any other
            // stored type makes the cast throw.
            Dictionary<int, Account> accountLookup =
                (Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings[Constants.HASH_ENTITY_CHART_OF_ACCT];

            // An expense number that was never mapped leaves the account null, so the null check
            // below skips it.
            Account expenseAccount;
            accountLookup.TryGetValue(DefaultQBAccountNumbers.Instance.ExpenseAccountNumber, out expenseAccount);

            if (null != expenseAccount)
            {
                APDefaults.Instance.SkipPropertyLevelValidation = true;
                APDefaults.Instance.DefPurcAcctRecNum = expenseAccount.GLAccountNumber;
                ZenvatoEntityAdapter.TruncateStringProperties(APDefaults.Instance);
                APDefaults.Instance.SkipPropertyLevelValidation = false;
                APDefaults.Instance.Save();
            }

            // Each default is saved on its own, so a missing income account skips only the AR
            // update and leaves the AP save already made.
            Account incomeAccount;
            accountLookup.TryGetValue(DefaultQBAccountNumbers.Instance.IncomeAccountNumber, out incomeAccount);

            if (null != incomeAccount)
            {
                ARDefaults.Instance.SkipPropertyLevelValidation = true;
                ARDefaults.Instance.DefaultSalesAccount = incomeAccount.GLAccountNumber;
                ZenvatoEntityAdapter.TruncateStringProperties(ARDefaults.Instance);
                ARDefaults.Instance.SkipPropertyLevelValidation = false;
                ARDefaults.Instance.Save();
            }
        }
    }
}
