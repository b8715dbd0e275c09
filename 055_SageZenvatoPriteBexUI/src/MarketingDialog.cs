// The HR service's marketing page (which the first commit does not hold): a plain dialog that offers to go
// on to the service (OK) or not (Cancel); 093's employee window opens it.
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.PriteBex.UI
{
    public class MarketingDialog : Form
    {
        public MarketingDialog()
        {
            Name = "MarketingDialog";
            Text = ResourceManager.Instance.GetString("PriteBex.MaintainEmployees.LearnMore");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Name = "m_buttonOK", Text = "OK", DialogResult = DialogResult.OK, Left = 12, Top = 12 };
            var cancel = new Button { Name = "m_buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 100, Top = 12 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
