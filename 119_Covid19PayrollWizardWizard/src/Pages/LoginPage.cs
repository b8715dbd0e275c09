using System.Drawing;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// Login page (missing from the first commit), shown only for a company with security: Next logs in
    /// with the user name and password; the adapter tells the user why a login failed.
    /// </summary>
    public class LoginPage : Covid19PayrollWizardPage
    {
        private HTMLLabel HTMLLabel1;
        private Label UserLabel;
        private TextBox UserTextBox;
        private Label PasswordLabel;
        private TextBox PasswordTextBox;

        public LoginPage(Covid19PayrollWizardForm frmParent) : base(frmParent, false)
        {
            HTMLLabel1 = new HTMLLabel { Location = new Point(0, 0), Size = new Size(Width, 95) };
            UserLabel = new Label { Text = "User Name:", Location = new Point(45, 110), AutoSize = true };
            UserTextBox = new TextBox { Location = new Point(180, 106), Size = new Size(300, 29), TabIndex = 0 };
            PasswordLabel = new Label { Text = "Password:", Location = new Point(45, 150), AutoSize = true };
            PasswordTextBox = new TextBox { Location = new Point(180, 146), Size = new Size(300, 29), TabIndex = 1, UseSystemPasswordChar = true };
            Controls.Add(HTMLLabel1);
            Controls.Add(UserLabel);
            Controls.Add(UserTextBox);
            Controls.Add(PasswordLabel);
            Controls.Add(PasswordTextBox);
            HTMLLabel1.Text = "Log in to the company<div style=\"margin: 20px 40px\">This company is protected by a user name and password. Enter them to continue.</div>";
        }

        public override bool SkipPage()
        {
            return !AppAdapter.SelectedCompanyHasSecurity();
        }

        public override void OnShowNext()
        {
            PasswordTextBox.Text = "";
        }

        public override bool OnNext()
        {
            return AppAdapter.Login(UserTextBox.Text, PasswordTextBox.Text);
        }
    }
}
