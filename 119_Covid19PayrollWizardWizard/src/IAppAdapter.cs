/*
 * Declares what a host application must supply to the payroll wizard: product identity, company
 * selection and login, a date range, per-page field lists and selections, and a summary with
 * sick-leave and FMLA totals.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Covid19PayrollWizard.Wizard
{
    public interface IAppAdapter
    {
        // Language
        bool IsEmbeddedInProduct();
        string GetProductName();

        // Select Fields pages
        int GetNumSelectFieldsPages();
        string GetSelectCompanyGuidanceHTML();

        bool UserCanBrowseFileSystemForCompany();
        /// <summary>
        /// The owner window is passed so that any dialog the host opens can be parented to the
        /// wizard window.
        /// </summary>
        bool OnBrowseFileSystemForCompany(IWin32Window owner);
        bool UserCanSpecifyDatabaseServer();
        bool OnBrowseDatabaseServer(IWin32Window owner);

        DataTable GetCompanyList();
        /// <summary>
        /// The parameter is typed as object, so the form of the selected company is left to the
        /// implementation.
        /// </summary>
        void SetSelectedCompany(object obj);
        bool SelectedCompanyHasSecurity();
        bool Login(string strUser, string strPassword);
        bool HasFFCRAPageSpecialPay();
        void SetFFCRAPageSpecialPay(bool bFFCRAPageSpecialPay);
        void SetDateRange(DateTime dtStartDate, DateTime dtEndDate);

        string GetSelectFieldsGuidanceHTML(int nPage);
        DataTable GetFieldList(int nPage);
        /// <summary>
        /// Takes the grid's selected rows directly, which ties the contract to the WinForms
        /// DataGridView.
        /// </summary>
        void SetSelectedFields(int nPage, DataGridViewSelectedRowCollection rows);

        // Last Wizard page, summary
        string GetSummaryHTML();
        /// <summary>
        /// The totals are decimal, which keeps money amounts free of binary rounding.
        /// </summary>
        decimal GetSickLeaveTotal();
        decimal GetFMLATotal();

        // User has clicked X button to complete the wizard
        // Should not affect HTML summary page
        void UserFinishedWizard();
    }
}
