using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    /// The onboarding page that shows the company being connected and the Sage ID it is
    /// connected with (SageIDEmail, set by the wizard from the created or current user).
    /// </summary>
    public class CompanyInformation : SimpleCloudWizardPage
    {
        private readonly Label m_CompanyLabel = new Label();
        private readonly Label m_EmailLabel = new Label();
        private readonly SolidCloudButton m_ContinueButton = new SolidCloudButton();
        private readonly BorderedCloudButton m_CancelButton = new BorderedCloudButton();

        public string SageIDEmail { get; set; }

        public CompanyInformation()
        {
            m_CompanyLabel.SetBounds(40, 40, 700, 30);
            m_EmailLabel.SetBounds(40, 80, 700, 30);
            m_ContinueButton.SetBounds(467, 435, 120, 45);
            m_ContinueButton.Text = "Continue";
            m_ContinueButton.Click += (s, e) => Next();
            m_CancelButton.SetBounds(600, 435, 116, 45);
            m_CancelButton.Text = "Cancel";
            m_CancelButton.Click += (s, e) => CancelWizard(true);
            Controls.AddRange(new Control[] { m_CompanyLabel, m_EmailLabel, m_ContinueButton, m_CancelButton });
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                m_CompanyLabel.Text = Company.Instance.CompanyName;
                m_EmailLabel.Text = SageIDEmail;
            }
        }
    }
}
