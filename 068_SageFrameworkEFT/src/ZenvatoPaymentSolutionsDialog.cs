using System.Drawing;
using System.Windows.Forms;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Tells the user that card processing needs a payment solutions merchant account (shown when
    /// the account lacks credentials or financial capability). AccessPoint and hMainWnd name the
    /// program screen and main window it was opened from.
    /// </summary>
    internal class ZenvatoPaymentSolutionsDialog : Form
    {
        public int AccessPoint { get; set; }

        public int hMainWnd { get; set; }

        public ZenvatoPaymentSolutionsDialog()
        {
            Text = StringResources.Default_MessageBox_Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 140);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new Label { Text = StringResources.PPS_Advertisement_Message, Dock = DockStyle.Fill, Padding = new Padding(10) });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
