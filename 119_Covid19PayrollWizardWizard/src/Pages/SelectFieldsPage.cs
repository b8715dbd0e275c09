using System.Drawing;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// One pay-field page per adapter field list (missing from the first commit), shown only when
    /// special pay was paid: the user checks the pay fields that paid the qualified leave, and Next
    /// hands the checked rows to the adapter.
    /// </summary>
    public class SelectFieldsPage : Covid19PayrollWizardPage
    {
        private readonly int m_nPage;
        private HTMLLabel HTMLLabel1;
        private MultiSelectDataGridListBox FieldGrid;

        public SelectFieldsPage(Covid19PayrollWizardForm frmParent, int nPage) : base(frmParent, false)
        {
            m_nPage = nPage;
            HTMLLabel1 = new HTMLLabel { Location = new Point(0, 0), Size = new Size(Width, 95) };
            FieldGrid = new MultiSelectDataGridListBox
            {
                Location = new Point(45, 100), Size = new Size(Width - 90, Height - 110), MultiSelect = true,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, TabIndex = 0
            };
            FieldGrid.DataBindingComplete += (s, e) =>
            {
                if (FieldGrid.Columns.Contains("Object"))
                {
                    FieldGrid.Columns["Object"].Visible = false;
                }
            };
            Controls.Add(HTMLLabel1);
            Controls.Add(FieldGrid);
            HTMLLabel1.Text = AppAdapter.GetSelectFieldsGuidanceHTML(nPage);
        }

        public override bool SkipPage()
        {
            return !AppAdapter.HasFFCRAPageSpecialPay();
        }

        public override void OnShowNext()
        {
            // The adapter keeps one table per page and company, so the checks made earlier come back.
            FieldGrid.DataSource = AppAdapter.GetFieldList(m_nPage);
        }

        public override bool OnNext()
        {
            AppAdapter.SetSelectedFields(m_nPage, FieldGrid.SelectedRows);
            return true;
        }

        public override bool OnPrevious()
        {
            AppAdapter.SetSelectedFields(m_nPage, FieldGrid.SelectedRows);
            return true;
        }
    }
}
