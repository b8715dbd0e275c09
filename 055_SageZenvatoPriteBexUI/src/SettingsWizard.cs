using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.PriteBex.UI
{
    /// <summary>
    /// The HR service's settings window, opened by PriteBexController on one of its pages: Setup
    /// (connecting the company), Created (the company is connected), Delivery (how pay stubs reach the
    /// employees) or EmployeeSync (which employees are kept in the service). The pages' content comes
    /// from the HR service, which is not part of this product: the window shows the page asked for and
    /// whether the company is connected.
    /// </summary>
    public class SettingsWizard : Form
    {
        public enum PageSelections
        {
            Setup,
            Created,
            Delivery,
            EmployeeSync,
        }

        private readonly Label m_pageTitle;
        private readonly Label m_status;

        public SettingsWizard(PageSelections page)
        {
            Page = page;
            Text = ResourceManager.Instance.GetString("MessageBoxDefaultCaption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 160);

            m_pageTitle = new Label { Name = "m_pageTitle", Text = page.ToString(), Location = new Point(12, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            m_status = new Label { Name = "m_status", Location = new Point(12, 44), Size = new Size(396, 60) };
            m_status.Text = PriteBexModel.IsPriteBexOnboarded() ? "Connected" : "Not connected";
            Button close = new Button { Name = "m_closeButton", Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(333, 125) };
            CancelButton = close;
            Controls.AddRange(new Control[] { m_pageTitle, m_status, close });
        }

        /// <summary>The page the window was opened on.</summary>
        public PageSelections Page { get; private set; }
    }
}
