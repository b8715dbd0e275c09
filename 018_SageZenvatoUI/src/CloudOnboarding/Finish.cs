using System;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    /// The last onboarding page: says which Sage ID the company is now connected with. When the
    /// company was shared before the wizard, SkipResumeCompany tells the wizard not to resume
    /// sharing itself (the close and reopen that follows does it).
    /// </summary>
    public class Finish : SimpleCloudWizardPage
    {
        private readonly bool m_WasSageDriveActive;
        private readonly int m_ServiceType;
        private readonly Label m_MessageLabel = new Label();
        private readonly SolidCloudButton m_FinishButton = new SolidCloudButton();

        public bool SkipResumeCompany { get; private set; }

        public Finish(bool wasSageDriveActive, int serviceType)
        {
            m_WasSageDriveActive = wasSageDriveActive;
            m_ServiceType = serviceType;
            m_MessageLabel.SetBounds(40, 40, 700, 120);
            m_FinishButton.SetBounds(600, 435, 116, 45);
            m_FinishButton.Text = "Finish";
            m_FinishButton.Click += (s, e) => Next();
            Controls.AddRange(new Control[] { m_MessageLabel, m_FinishButton });
        }

        public void SetPageFlags(string sageIdLogin, string companyName, bool createdAdminUser)
        {
            string service = CloudOnboardingWizard.GetServiceName(m_ServiceType);
            m_MessageLabel.Text = companyName + " is connected to the Sage account " + sageIdLogin + "."
                + (string.IsNullOrEmpty(service) ? string.Empty : " You can now use " + service + ".")
                + (createdAdminUser ? " Sign in to the company with the administrator you created." : string.Empty);
            SkipResumeCompany = m_WasSageDriveActive;
        }
    }
}
