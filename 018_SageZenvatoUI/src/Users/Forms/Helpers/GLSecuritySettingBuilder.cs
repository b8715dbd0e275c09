/*
 * Defines the general ledger security entries under three headings: Maintenance, Tasks and
 * Reports. Each heading is followed by the permissions added under it.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
	/// <summary>
	/// Builds the security settings for the general ledger area.
	/// </summary>
	public class GLSecuritySettingBuilder : SecuritySettingBuilder
	{
		#region Initialiazation

		public GLSecuritySettingBuilder(Role role) : base(role)
		{
		}
		public GLSecuritySettingBuilder(Role role, Sage.Zenvato.DataTypes.AccessLevel accessLevel) : base (role, accessLevel)
		{
		}
		#endregion

		protected override void SetSecurityList()
		{
			// General Ledger Maintenance
			AddSecuritySummary(advanced, "Maintenance", PermissionTypeGroup.GLMaintenance);
				AddSecurity(advanced, "Chart of Accounts", PermissionType.GLChartOfAccounts);
				AddSecurity(advanced, "Chart of Accounts Beginning Balances", PermissionType.GLChartOfAccountsBeginningBalances);
					// Budgets sits under Maintenance with GLBudgets.
					AddSecurity(advanced, "Budgets", PermissionType.GLBudgets);

			// General Ledger Tasks
			AddSecuritySummary(advanced, "Tasks", PermissionTypeGroup.GLTasks);
				AddSecurity(advanced, "General Journal Entry", PermissionType.GLGeneralJournalEntry);
				// Account Reconciliation uses standard, while the Tasks heading uses advanced. The
				// same label under Reports maps to GLReportsAccountReconciliation.
				AddSecurity(standard, "Account Reconciliation", PermissionType.GLAccountReconciliation);

			// General Ledger Reports
			AddSecuritySummary(standard, "Reports", PermissionTypeGroup.GLReports);
				AddSecurity(standard, "Master Lists", PermissionType.GLReportsMasterLists);
				AddSecurity(standard, "Transaction Lists", PermissionType.GLReportsTransactions);
				AddSecurity(standard, "Account Reconciliation", PermissionType.GLReportsAccountReconciliation);
				AddSecurity(standard, "Financial Statements", PermissionType.GLReportsFinancialStatements);
		}
	}
}
