/*
 * Builds the vendor security rows for a role as four summaries (maintenance, tasks, reports and
 * letters), plus an AI Document Capture group when that feature is enabled. Each AddSecurity call
 * attaches to the summary added just before it. Rows whose permission isn't valid for the flavor
 * are skipped.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class VendorSecuritySettingBuilder : SecuritySettingBuilder
    {

        public VendorSecuritySettingBuilder(Role role)
            : base(role)
        {
        }
        public VendorSecuritySettingBuilder(Role role, AccessLevel accessLevel)
            : base(role, accessLevel)
        { }

        #region SecuritySettingBuilder overrides
        protected override void SetSecurityList()
        {
            AddSecuritySummary(this.advanced, "Maintenance", PermissionTypeGroup.Vendors);
            AddSecurity(this.advanced, "Vendor Information", PermissionType.Vendors);
            AddSecurity(this.advanced, "Vendor Beginning Balances", PermissionType.VendorBeginningBalances);

            AddSecuritySummary(this.advanced, "Tasks", PermissionTypeGroup.VendorTasks);
            AddSecurity(this.advanced, "Payments/Write Checks", PermissionType.Payments);
            AddSecurity(this.advanced, "Purchase Orders", PermissionType.PurchaseOrders);
            // The Stock and Assemblies feature changes only the label; both branches bind the
            // Receiving permission.
            if (FlavorManager.FeatureEnabled("Stock and Assemblies"))
            {
                AddSecurity(this.advanced, "Purchases/Receive Inventory", PermissionType.Receiving);
            }
            else
            {
                AddSecurity(this.advanced, "Purchases", PermissionType.Receiving);
            }
            AddSecurity(this.advanced, "Vendor Credit Memos", PermissionType.VendorCreditMemos);
            AddSecurity(this.advanced, "Void AP Checks", PermissionType.VoidAPChecks);

            // Report and letter rows are standard, so they hold only full or no access, while the
            // task and maintenance rows above keep the exact level.
            AddSecuritySummary(this.standard, "Reports", PermissionTypeGroup.VendorReports);
            AddSecurity(this.standard, "Master Lists", PermissionType.VendorsMasterList);
            AddSecurity(this.standard, "Transaction Lists", PermissionType.VendorsTransactionList);
            AddSecurity(this.standard, "Other Reports", PermissionType.VendorOtherReports);
            AddSecurity(this.standard, "Forms", PermissionType.VendorForms);

            AddSecuritySummary(this.standard, "Write Letters", PermissionTypeGroup.VendorWriteLetters);
            AddSecurity(this.standard, "Write Letters to Vendors", PermissionType.VendorsWriteLetters);

            // The feature check guards both the summary and its row. When the feature is on but
            // AICapture isn't valid for the flavor, CleanSecurityList removes the empty summary.
            if (FlavorManager.FeatureEnabled("AI Document Capture"))
            {
                AddSecuritySummary(this.standard, "AI Document Capture", PermissionTypeGroup.AICapture);
                AddSecurity(this.standard, "Generate vendor transactions", PermissionType.AICapture);
            }
        }

        #endregion
    }
}
