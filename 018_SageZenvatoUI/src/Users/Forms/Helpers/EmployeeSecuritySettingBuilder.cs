/*
 * Builds the employee and payroll security rows for a role, with a layout chosen by whether the
 * Payroll feature is enabled. With payroll, five summaries group the maintenance, tasks, reports,
 * letters and PriteBex rows, and each AddSecurity call attaches to the summary added just before
 * it. Without payroll, four rows are added with no summary before them, so they stay top-level and
 * are shown with the shorter indent.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class EmployeeSecuritySettingBuilder : SecuritySettingBuilder
    {

        public EmployeeSecuritySettingBuilder(Role role)
            : base(role)
        {
        }
        public EmployeeSecuritySettingBuilder(Role role, AccessLevel accessLevel)
            : base(role, accessLevel)
        { }

        #region SecuritySettingBuilder overrides
        protected override void SetSecurityList()
        {
            if (FlavorManager.FeatureEnabled("Payroll"))
            {
                AddSecuritySummary(this.advanced, "Maintenance", PermissionTypeGroup.PayrollMaintenence);
                // Advanced rows keep the exact level chosen. The standard rows under Reports and
                // the later summaries snap to full or no access.
                AddSecurity(this.advanced, "Employee/Sales Rep Information", PermissionType.PayrollEmployees);
                AddSecurity(this.advanced, "Employees/Sales Reps Beginning Balances", PermissionType.PayrollBeginningBalances);
                AddSecurity(this.advanced, "Payroll Formulas", PermissionType.PayrollFormulas);

                AddSecuritySummary(this.advanced, "Tasks", PermissionTypeGroup.PayrollTasks);
                AddSecurity(this.advanced, "Payroll Entry", PermissionType.PayrollEntry);
                AddSecurity(this.advanced, "Void PR Checks", PermissionType.VoidPayrollChecks);

                // The reports summary uses the payroll reports group, so its help text comes
                // from that group's resource key.
                AddSecuritySummary(this.standard, "Reports", PermissionTypeGroup.EmployeeReports);
                AddSecurity(this.standard, "Master Lists", PermissionType.PayrollMasterList);
                AddSecurity(this.standard, "Transaction Lists", PermissionType.PayrollTransactionList);
                AddSecurity(this.standard, "Other Reports", PermissionType.PayrollOtherReports);
                AddSecurity(this.standard, "Forms", PermissionType.PayrollForms);

                AddSecuritySummary(this.standard, "Write Letters", PermissionTypeGroup.EmployeeWriteLetters);
                AddSecurity(this.standard, "Write Letters to Employees", PermissionType.EmployeeWriteLetters);

                // Both rows fall under the PriteBex summary, which is dropped if neither permission
                // is valid for the flavor.
                AddSecuritySummary(this.standard, "PriteBex", PermissionTypeGroup.PriteBex);
                AddSecurity(this.standard, "Manage employee access", PermissionType.PriteBexManage);
                AddSecurity(this.standard, "Upload payslips online", PermissionType.PriteBexUploadPayslips);
            }
            else
            {
                // No summary has been added in this branch, so the builder's current parent is
                // still null. These rows therefore have no parent, feed no summary level, and are
                // shown at top level.
                AddSecurity(this.advanced, "Employee/Sales Rep Information", PermissionType.PayrollEmployees);
                AddSecurity(this.advanced, "Employees/Sales Reps Beginning Balances", PermissionType.PayrollBeginningBalances);
                // This row is relabelled but binds the same PayrollMasterList permission as the
                // Master Lists row in the payroll layout, so both labels read and write the same
                // permission on the role.
                AddSecurity(this.standard, "Employee List", PermissionType.PayrollMasterList);
                AddSecurity(this.standard, "Forms", PermissionType.PayrollForms);
            }
        }
        #endregion
    }
}
