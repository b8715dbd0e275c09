using System.Drawing;
using System.Windows.Forms;

namespace PelvoVia.CommDl
{
    /// <summary>
    /// The launcher's shared help box (its library is not in the repo): a header line over a help text,
    /// with the common icon and an OK button.
    /// </summary>
    public class HelpDialog : Form
    {
        public HelpDialog(string header, string text)
        {
            Text = header;
            Icon = GraphicUtility.GetCommonAppIcon();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);

            var headerLabel = new Label { Text = header, Font = new Font(Font, FontStyle.Bold), Location = new Point(12, 12), Size = new Size(396, 20) };
            var textLabel = new Label { Text = text, Location = new Point(12, 40), Size = new Size(396, 80) };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 132) };
            Controls.AddRange(new Control[] { headerLabel, textLabel, ok });
            AcceptButton = CancelButton = ok;
        }
    }
}
