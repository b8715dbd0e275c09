using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// Company page (missing from the first commit): a list of the adapter's companies, a Browse button
    /// when the adapter lets the user open a company folder, and a database server button when it lets
    /// the user name a server. Next hands the chosen company to the adapter.
    /// </summary>
    public class SelectCompanyPage : Covid19PayrollWizardPage
    {
        private HTMLLabel HTMLLabel1;
        private DataGridView CompanyGrid;
        private Button BrowseButton;
        private Button DatabaseServerButton;
        private bool m_bCompanyBrowsed;

        public SelectCompanyPage(Covid19PayrollWizardForm frmParent) : base(frmParent, false)
        {
            HTMLLabel1 = new HTMLLabel { Location = new Point(0, 0), Size = new Size(Width, 70) };
            CompanyGrid = new DataGridView
            {
                Location = new Point(20, 75), Size = new Size(Width - 40, Height - 130), ReadOnly = true, MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, TabIndex = 0
            };
            CompanyGrid.DataBindingComplete += (s, e) =>
            {
                if (CompanyGrid.Columns.Contains("Object"))
                {
                    CompanyGrid.Columns["Object"].Visible = false;
                }
            };
            CompanyGrid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) WizardForm.ShowNextPage(); };
            BrowseButton = new Button { Text = "Browse...", Location = new Point(20, Height - 48), Size = new Size(112, 37), TabIndex = 1 };
            BrowseButton.Click += BrowseButton_Click;
            DatabaseServerButton = new Button { Text = "Database Server...", Location = new Point(142, Height - 48), Size = new Size(180, 37), TabIndex = 2 };
            DatabaseServerButton.Click += DatabaseServerButton_Click;
            Controls.Add(HTMLLabel1);
            Controls.Add(CompanyGrid);
            Controls.Add(BrowseButton);
            Controls.Add(DatabaseServerButton);

            HTMLLabel1.Text = AppAdapter.GetSelectCompanyGuidanceHTML();
            BrowseButton.Visible = AppAdapter.UserCanBrowseFileSystemForCompany();
            DatabaseServerButton.Visible = AppAdapter.UserCanSpecifyDatabaseServer();
        }

        private void LoadCompanies()
        {
            DataTable dt = AppAdapter.GetCompanyList();
            CompanyGrid.DataSource = dt.DefaultView;
        }

        public override void OnShowNext()
        {
            if (CompanyGrid.DataSource == null)
            {
                LoadCompanies();
            }
        }

        public override bool SelectFirstControlOnPage()
        {
            return CompanyGrid.Focus() || base.SelectFirstControlOnPage();
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            // The adapter opens the browsed company itself; the wizard goes straight on with it.
            if (AppAdapter.OnBrowseFileSystemForCompany(FindForm()))
            {
                m_bCompanyBrowsed = true;
                WizardForm.ShowNextPage();
            }
        }

        private void DatabaseServerButton_Click(object sender, EventArgs e)
        {
            if (AppAdapter.OnBrowseDatabaseServer(FindForm()))
            {
                LoadCompanies();
            }
        }

        public override bool OnNext()
        {
            if (m_bCompanyBrowsed)
            {
                m_bCompanyBrowsed = false;
                return true;
            }
            if (CompanyGrid.CurrentRow == null)
            {
                MessageBox.Show(FindForm(), "Please select a company.", "Covid-19 Payroll Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            AppAdapter.SetSelectedCompany(((DataRowView)CompanyGrid.CurrentRow.DataBoundItem)["Object"]);
            return true;
        }
    }
}
