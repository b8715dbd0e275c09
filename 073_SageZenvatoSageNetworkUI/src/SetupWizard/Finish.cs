using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    /// <summary>
    /// The last page of the network onboarding wizard (absent from the folder, written from the
    /// wizard's use): the company is connected and syncing; Done closes the wizard with OK.
    /// </summary>
    public class Finish : SimpleCloudWizardPage
    {
        private readonly Label m_FinishTitleLabel;
        private readonly Label m_FinishDescriptionLabel;
        private readonly SolidCloudButton m_DoneButton;

        public Finish()
        {
            m_FinishTitleLabel = new Label { Name = "m_FinishTitleLabel", AutoSize = false, Location = new Point(24, 24), Size = new Size(560, 32), Font = new Font(Font.FontFamily, 14f) };
            m_FinishDescriptionLabel = new Label { Name = "m_FinishDescriptionLabel", AutoSize = false, Location = new Point(24, 72), Size = new Size(560, 96) };
            m_DoneButton = new SolidCloudButton { Name = "m_DoneButton", Location = new Point(24, 184), Size = new Size(120, 32) };
            m_DoneButton.Click += m_DoneButton_Click;
            Controls.Add(m_FinishTitleLabel);
            Controls.Add(m_FinishDescriptionLabel);
            Controls.Add(m_DoneButton);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_FinishTitleLabel.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Finish.Title");
            m_FinishDescriptionLabel.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Finish.Description");
            m_DoneButton.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Finish.DoneButton");
        }

        private void m_DoneButton_Click(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                Wizard.DialogResult = DialogResult.OK;
            }
        }
    }
}
