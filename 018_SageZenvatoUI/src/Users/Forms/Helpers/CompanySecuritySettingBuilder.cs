/*
 * Defines the company-area security entries that the SecuritySettingBuilder base class works with
 * for a role, optionally with an access level. SetSecurityList runs in the order written: it calls
 * AddSecuritySummary for each group heading (Analysis, File, Maintenance, Options, Tasks, Reports)
 * and then AddSecurity for each permission under it. The first argument of every call is one of
 * the base members standard, advanced or readFull. Some entries are added only when FlavorManager
 * reports that a named feature is enabled.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
	public class CompanySecuritySettingBuilder : SecuritySettingBuilder
	{
		#region Initialiazation

		/// <summary>
		/// The role is passed straight to the base constructor.
		/// </summary>
		public CompanySecuritySettingBuilder(Role role) : base(role)
		{
		}
		/// <summary>
		/// This overload also passes an explicit access level to the base constructor.
		/// </summary>
		public CompanySecuritySettingBuilder(Role role, Sage.Zenvato.DataTypes.AccessLevel accessLevel) : base (role, accessLevel)
		{
		}
		#endregion

		protected override void SetSecurityList()
		{
            #region Analysis
            // Each AddSecuritySummary call pairs a heading with a PermissionTypeGroup. The
            // AddSecurity calls that follow it belong to that heading.
            AddSecuritySummary(standard, "Analysis", PermissionTypeGroup.Analysis);
			    AddSecurity(standard, "Cash Flow Manager", PermissionType.CashflowManager);
			    AddSecurity(standard, "Collection Manager", PermissionType.CollectionsManager);
			    AddSecurity(standard, "Payment Manager", PermissionType.PaymentsManager);
                AddSecurity(standard, "Financial Manager", PermissionType.FinancialManager);
                #endregion

            // File
            #region File
            AddSecuritySummary(standard, "File", PermissionTypeGroup.FileCenter);
			    AddSecurity(standard, "Back up", PermissionType.Backup);
			    AddSecurity(standard, "Data Verification/Update Encryption", PermissionType.DataVerifyUpdate);
			    AddSecurity(standard, "Import/Export", PermissionType.ImportExport);
			    AddSecurity(standard, "Sync with Outlook", PermissionType.SyncOutlook);
			    AddSecurity(standard, "Reconsolidate Company", PermissionType.Reconsolidate);
			    AddSecurity(standard, "Restore", PermissionType.Restore);
                AddSecurity(standard, "Archive Company", PermissionType.CompanyArchiving);
            #endregion


            // Company Maintenance
            #region Company Maintenance
            AddSecuritySummary(advanced, "Maintenance", PermissionTypeGroup.AdminMaintenance);
                AddSecurity(advanced, "Company Information", PermissionType.CompanyInformation);
			    AddSecurity(advanced, "Jobs", PermissionType.JobMaintenance);
                #endregion
            // User Login Manager uses readFull, unlike its neighbours.
            AddSecurity(readFull, "User Login Manager", PermissionType.LoginManager);

            // Log Out Users is added only when that feature is enabled. Otherwise the entry is
            // absent.
            if (FlavorManager.FeatureEnabled("Log Out Users"))
                AddSecurity(standard, "Log Out Users", PermissionType.LogOutUsers); 
            AddSecurity(standard, "Tracking Status Settings", PermissionType.TrackingStatusSettings);
            // Both the Task Process Flow feature and the Workflow Notifications feature must be
            // enabled for Workflow Notification Rules to appear.
            if (FlavorManager.FeatureEnabled("Task Process Flow") && FlavorManager.FeatureEnabled("Workflow Notifications"))
                AddSecurity(standard, "Workflow Notification Rules", PermissionType.WorkflowNotificationRules);
            // Options

            #region Options
            AddSecuritySummary(standard, "Options", PermissionTypeGroup.Options);
			AddSecurity(standard, "Action Items/Event Log Options", PermissionType.ActionItem);
			AddSecurity(standard,"Change System Date", PermissionType.ChangeSystemDate);
            #endregion


            // Tasks
            #region Tasks
            AddSecuritySummary(standard, "Tasks", PermissionTypeGroup.CompanyTasks);
			    AddSecurity(standard, "Action Items", PermissionType.Review);
			    AddSecurity(standard, "Change Accounting Period", PermissionType.ChangeAccountingPeriod);
			    // Transactions in Prior Periods uses readFull, while the other Tasks entries use
			    // standard.
			    AddSecurity(readFull, "Transactions in Prior Periods", PermissionType.CorrectAdjust);
			    AddSecurity(standard, "Year-End Wizard", PermissionType.AccountingPeriodYearEnd);
			    // The label Find Transactions appears again under Reports with a different
			    // PermissionType, so labels do not identify entries; the PermissionType does.
			    AddSecurity(standard, "Find Transactions", PermissionType.BatchEntryUtility);
			    AddSecurity(standard, "Post", PermissionType.PostTransactions);
			    AddSecurity(standard, "Un-Post", PermissionType.UnPost);
			    AddSecurity(standard, "Purge", PermissionType.Purge);
                AddSecurity(standard, "Time and Expense Tickets", PermissionType.TimeAndExpenseTickets);
                AddSecurity(standard, "SDK Data Access", PermissionType.SDKDataAccess);
            #endregion

            #region Reports
            AddSecuritySummary(standard, "Reports", PermissionTypeGroup.CompanyReports);
			AddSecurity(standard, "Audit Trail", PermissionType.CompanyReportsLogging);
			AddSecurity(standard, "Internal Accounting Review", PermissionType.CompanyReportsInternalAccountingReview);
			AddSecurity(standard, "Find Transactions", PermissionType.CompanyReportFindTransactions);
			// Jobs also appears under Maintenance, mapped to JobMaintenance. Here it maps to
			// CompanyReportsJobs.
			AddSecurity(standard, "Jobs", PermissionType.CompanyReportsJobs);
			AddSecurity(standard, "Time and Expense", PermissionType.CompanyReportsTimeAndExpense);
            AddSecurity(standard, "Write Letters", PermissionType.CompanyReportsLetters);
			AddSecurity(standard, "Report Groups", PermissionType.ReportGroups);
            #endregion
		}
	}
}
