/*
 * Declares the permission rows for the customer area of a role's security settings. The base
 * constructor calls SetSecurityList, which adds four summaries in turn. Each AddSecurity call
 * after a summary becomes that summary's child until the next summary starts, so call order sets
 * the tree. Rows whose permission is not valid for the current flavor are skipped, and the base
 * then drops any summary left with no children.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class CustomerSecuritySettingBuilder : SecuritySettingBuilder
    {
        public CustomerSecuritySettingBuilder(Role role)
            : base(role)
        {
        }
        public CustomerSecuritySettingBuilder(Role role, AccessLevel accessLevel)
            : base(role, accessLevel)
        { }

        #region SecuritySettingBuilder overrides
        protected override void SetSecurityList()
        {
            AddSecuritySummary(this.advanced, "Maintenance", PermissionTypeGroup.Customers);
            AddSecurity(this.advanced, "Customer Information", PermissionType.Customers);
            // This row uses the standard type inside an advanced group. When set, it snaps to full
            // access or no access, while its siblings keep the exact level chosen.
            AddSecurity(this.standard, "Customer Credit Card Information", PermissionType.SavedCCInfoCSTR);
            AddSecurity(this.advanced, "Customer Beginning Balances", PermissionType.CustomerBeginningBalances);

            // AddSecuritySummary formats a payment provider name into the help text for the
            // CustomerTasks group.
            AddSecuritySummary(this.advanced, "Tasks", PermissionTypeGroup.CustomerTasks);
            AddSecurity(this.advanced, "Quotes", PermissionType.SalesQuotes);
            // The Proposals feature changes only the row label. Both branches bind the same
            // SalesOrders permission, so what is stored on the role is unaffected.
            if (FlavorManager.FeatureEnabled("Proposals"))
            {
                AddSecurity(this.advanced, "Sales Orders/Proposals", PermissionType.SalesOrders);
            }
            else
            {
                AddSecurity(this.advanced, "Sales Orders", PermissionType.SalesOrders);
            }
            AddSecurity(this.advanced, "Receive Money", PermissionType.ReceiveMoney);
            AddSecurity(this.advanced, "Sales/Invoicing", PermissionType.SalesInvoice);
            AddSecurity(this.advanced, "Credit Memos", PermissionType.CreditMemos);
            AddSecurity(this.standard, "Credit Card Center", PermissionType.PaymentTab);

            AddSecuritySummary(this.standard, "Reports", PermissionTypeGroup.CustomerReports);
            AddSecurity(this.standard, "Master Lists", PermissionType.CustomerMasterList);
            AddSecurity(this.standard, "Transaction Lists", PermissionType.CustomerTransactionList);

            // These rows are still children of the Reports summary. A blank line doesn't start a
            // group; only another AddSecuritySummary call does.
            AddSecurity(this.standard, "Other Reports", PermissionType.CustomerOtherReports);
            AddSecurity(this.standard, "Forms", PermissionType.CustomerForms);

            AddSecuritySummary(this.standard, "Write Letters", PermissionTypeGroup.CustomerWriteLetters);
            AddSecurity(this.standard, "Write Letters to Customers", PermissionType.CustomerWriteLetters);
        }

        #endregion
    }
}
