using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace ZenvatoBackup
{
    /// <summary>
    /// The -Help answer: the program's name, its version and how to call it.
    /// </summary>
    internal class AboutDlg : Form
    {
        public AboutDlg()
        {
            Text = global::ZenvatoBackup.Resources.TITLE;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 170);

            Label text = new Label();
            text.Location = new Point(12, 12);
            text.Size = new Size(396, 110);
            text.Text = string.Format("{0}{1}Version {2}{1}{1}ZenvatoBackup -Backup=<configuration.ptc>{1}ZenvatoBackup -Edit=<configuration.ptc>{1}ZenvatoBackup -StartWith=<partial configuration>",
                global::ZenvatoBackup.Resources.TITLE, Environment.NewLine, typeof(AboutDlg).Assembly.GetName().Version);
            Controls.Add(text);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(333, 132);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
