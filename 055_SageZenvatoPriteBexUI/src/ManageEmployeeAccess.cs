using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.PriteBex.UI
{
    /// <summary>
    /// The window where the employees' access to the HR service is managed (PriteBexController,
    /// ManageAccess, under single-user access). Who has access is kept by the HR service, which is not
    /// part of this product, so the window only lets the user close it.
    /// </summary>
    public class ManageEmployeeAccess : Form
    {
        public ManageEmployeeAccess()
        {
            Text = ResourceManager.Instance.GetString("MessageBoxDefaultCaption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 160);
            Button close = new Button { Name = "m_closeButton", Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(333, 125) };
            CancelButton = close;
            Controls.Add(close);
        }
    }
}
