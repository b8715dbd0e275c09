/*
 * Builds the inventory security rows for a role. When the Stock and Assemblies feature is on,
 * three summaries group maintenance, tasks and reports, and the Quantity Discounts feature changes
 * only one row's label. When that feature is off, three rows are added with no summary, so they
 * have no parent and appear at top level.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class InventorySecuritySettingBuilder : SecuritySettingBuilder
    {

        public InventorySecuritySettingBuilder(Role role)
            : base(role)
        {
        }
        public InventorySecuritySettingBuilder(Role role, AccessLevel accessLevel)
            : base(role, accessLevel)
        { }

        #region SecuritySettingBuilder overrides
        protected override void SetSecurityList()
        {
            if (FlavorManager.FeatureEnabled("Stock and Assemblies"))
            {
                AddSecuritySummary(this.advanced, "Maintenance", PermissionTypeGroup.Inventory);
                AddSecurity(this.advanced, "Inventory Item Information", PermissionType.InventoryItems);
                AddSecurity(this.advanced, "Inventory Item Beginning Balances", PermissionType.InventoryBeginningBalances);
                if (FlavorManager.FeatureEnabled("Quantity Discounts"))
                {
                    // This row has the standard type: setting it to Edit or higher stores full
                    // access, and anything lower stores no access, even though its siblings are
                    // advanced.
                    AddSecurity(this.standard, "Multiple Item Prices/Qty Discounts", PermissionType.InventoryPriceLevels);
                }
                else
                {
                    AddSecurity(this.standard, "Multiple Item Prices", PermissionType.InventoryPriceLevels);
                }
                // Revisions and Units/Measures stay under the Maintenance summary. Rows skipped
                // for the flavor simply don't become children.
                AddSecurity(this.advanced, "Revisions", PermissionType.InventoryRevisions);
                AddSecurity(this.advanced, "Units/Measures", PermissionType.UnitsOfMeasure);

                AddSecuritySummary(this.advanced, "Tasks", PermissionTypeGroup.InventoryTasks);
                AddSecurity(this.advanced, "Inventory Adjustments", PermissionType.InventoryAdjustments);
                AddSecurity(this.advanced, "Work Tickets", PermissionType.WorkTickets);

                AddSecuritySummary(this.standard, "Reports", PermissionTypeGroup.InventoryReports);
                AddSecurity(this.standard, "Master Lists", PermissionType.InventoryMasterList);
                AddSecurity(this.standard, "Transaction Lists", PermissionType.InventoryTransactionList);
                AddSecurity(this.standard, "Other Reports", PermissionType.InventoryOtherReports);
                AddSecurity(this.standard, "Forms", PermissionType.InventoryForms);
            }
            else
            {
                // The explicit true matches what the three-argument overload passes, so these
                // calls behave like the others. A row is still skipped when its permission isn't
                // valid for the flavor.
                AddSecurity(this.advanced, "Items", PermissionType.InventoryItems, true);
                AddSecurity(this.standard, "Master Lists", PermissionType.InventoryMasterList, true);
                AddSecurity(this.standard, "Transaction Lists", PermissionType.InventoryTransactionList, true);
            }
        }

        #endregion
    }
}
