using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// The find dialog of a look-up list: the user types the text to search for and presses OK.
    /// </summary>
    public class SDEFindDlg : Form
    {
        private readonly TextBox m_text;

        public SDEFindDlg()
        {
            this.Text = "Find";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(300, 70);

            m_text = new TextBox();
            m_text.SetBounds(10, 10, 280, 20);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(130, 40, 75, 23);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(215, 40, 75, 23);
            this.Controls.AddRange(new Control[] { m_text, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        /// <summary>The text to search for.</summary>
        public string SearchString
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }
    }
}
