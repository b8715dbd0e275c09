using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    public partial class Covid19PayrollWizardForm : Form
    {
        private IAppAdapter m_AppAdapter;

        #region Designer-Generated Code
        private System.ComponentModel.IContainer components = null;
        #endregion
        private Button NextButton;
        private Button PreviousButton;
        private Button btnCancel;

        private List<Covid19PayrollWizardPage> m_aCovid19PayrollWizardPages = new List<Covid19PayrollWizardPage>();

        private int m_nCurrentPage = -1;

        #region Constructors

        public Covid19PayrollWizardForm(IAppAdapter adapter)
        {
            InitializeComponent();
            
            this.CenterToScreen();

            m_AppAdapter = adapter;
        }

        private void Covid19PayrollWizardForm_Load(object sender, System.EventArgs e)
        {

            m_aCovid19PayrollWizardPages.Add(new WelcomePage(this));
            m_aCovid19PayrollWizardPages.Add(new SelectCompanyPage(this));
            m_aCovid19PayrollWizardPages.Add(new LoginPage(this));
            m_aCovid19PayrollWizardPages.Add(new FFCRAPage(this));
            m_aCovid19PayrollWizardPages.Add(new SelectDatesPage(this));

            int nTotalPages = AppAdapter.GetNumSelectFieldsPages();
            for (int n = 0; n < nTotalPages; n++)
            {
                m_aCovid19PayrollWizardPages.Add(new SelectFieldsPage(this, n));
            }

            m_aCovid19PayrollWizardPages.Add(new SummaryPage(this));

            m_aCovid19PayrollWizardPages.Add(new ResultsPage(this));

            for(int i = 0; i < m_aCovid19PayrollWizardPages.Count; ++i)
            {
                m_aCovid19PayrollWizardPages[i].TabIndex = i;
            }

            SkipToNextPage();

            EnablePreviousButton(false);
        }

        #endregion

        public IAppAdapter AppAdapter
        {
            get { return m_AppAdapter; }
        }

        public int GetWizardPageClientWidth()
        {
            return this.ClientSize.Width;
        }

        public int GetWizardPageClientHeight()
        {
            return NextButton.Top;
        }

        public void EnableNextButton(bool bEnabled)
        {
            NextButton.Enabled = bEnabled;
        }

        public void EnablePreviousButton(bool bEnabled)
        {
            PreviousButton.Enabled = bEnabled;
        }


        protected bool SelectFirstControlOnPage(Covid19PayrollWizardPage page)
        {
            // Explicitly select the first control within the current page. This is needed since
            // otherwise it wouldn't be possible to move the focus to another control on the panel.
            // (Switching a Control's Visible property does not change the focus or select another
            // control.)

            bool bResult = page.SelectFirstControlOnPage();
            if (!bResult)
            {
                this.NextButton.Select();
            }

            return bResult;
        }

        public bool SkipToNextPage()
        {
            if (m_nCurrentPage >= 0)
            {
                m_aCovid19PayrollWizardPages[m_nCurrentPage].Visible = false;
            }

            do
            {
                m_nCurrentPage++;

                if (m_nCurrentPage == m_aCovid19PayrollWizardPages.Count())
                {
                    // We're done with the wizard -- we won't get here normally.
                    m_AppAdapter.UserFinishedWizard();
                    this.Close();
                    return false;
                }

            } while (m_aCovid19PayrollWizardPages[m_nCurrentPage].SkipPage());

            EnableNextButton(true);

            EnablePreviousButton(true);

            if (m_nCurrentPage == m_aCovid19PayrollWizardPages.Count() - 1)
            {
                NextButton.Text = "Finish";
            }

            m_aCovid19PayrollWizardPages[m_nCurrentPage].OnShowNext();

            m_aCovid19PayrollWizardPages[m_nCurrentPage].Visible = true;

            this.SelectFirstControlOnPage(m_aCovid19PayrollWizardPages[m_nCurrentPage]);

            return true;
        }

        public bool HasPreviousPage()
        {
            int nTempPage = m_nCurrentPage;
            do
            {
                nTempPage--;

                if (nTempPage < 0)
                {
                    return false;
                }

            } while (m_aCovid19PayrollWizardPages[nTempPage].SkipPage());

            return true;
        }

        public void ShowNextPage()
        {
            if (m_nCurrentPage < m_aCovid19PayrollWizardPages.Count() - 1) // Not pointing at last page.
            {
                if (m_aCovid19PayrollWizardPages[m_nCurrentPage].OnNext() == true)
                {
                    SkipToNextPage();
                }
            }
            else
            {
                m_AppAdapter.UserFinishedWizard();
                this.Close();
            }
        }

        public void ShowPreviousPage()
        {
            if (m_nCurrentPage > 0)
            {
                if (m_aCovid19PayrollWizardPages[m_nCurrentPage].OnPrevious() == true)
                {
                    m_aCovid19PayrollWizardPages[m_nCurrentPage].Visible = false;

                    do
                    {
                        m_nCurrentPage--;
                    } while (m_aCovid19PayrollWizardPages[m_nCurrentPage].SkipPage());

                    EnableNextButton(true);

                    EnablePreviousButton(true);

                    m_aCovid19PayrollWizardPages[m_nCurrentPage].OnShowPrevious();

                    m_aCovid19PayrollWizardPages[m_nCurrentPage].Visible = true;

                    this.SelectFirstControlOnPage(m_aCovid19PayrollWizardPages[m_nCurrentPage]);

                    NextButton.Text = "Next >";

                    if (!HasPreviousPage())
                    {
                        EnablePreviousButton(false);
                    }
                }
            }
        }


        private void NextButton_Click(object sender, EventArgs e)
        {
            ShowNextPage();
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            ShowPreviousPage();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        #region Cleanup
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.NextButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(842, 516);
            this.NextButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(112, 37);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "Next >";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Location = new System.Drawing.Point(722, 516);
            this.PreviousButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(112, 37);
            this.PreviousButton.TabIndex = 1;
            this.PreviousButton.Text = "< Back";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(962, 516);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 37);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Covid19PayrollWizardForm
            // 
            this.AcceptButton = this.NextButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1087, 567);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.Name = "Covid19PayrollWizardForm";
            this.Text = "Covid-19 Payroll Wizard";
            this.Load += new System.EventHandler(this.Covid19PayrollWizardForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
