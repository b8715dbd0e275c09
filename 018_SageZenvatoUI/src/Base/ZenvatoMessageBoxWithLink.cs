using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// A message box whose text holds a link: the text before the link, the link, the text after it;
    /// a click on the link opens its address in the browser. Buttons and icon as a message box.
    /// </summary>
    public partial class ZenvatoMessageBoxWithLink : Form
    {
        private readonly PictureBox m_icon = new PictureBox();
        private readonly LinkLabel m_text = new LinkLabel();
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();
        private string m_url;

        public ZenvatoMessageBoxWithLink()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            m_icon.Size = new Size(32, 32);
            m_icon.Location = new Point(12, 12);
            m_text.AutoSize = true;
            m_text.MaximumSize = new Size(420, 0);
            m_text.Location = new Point(56, 12);
            m_text.LinkClicked += OnLinkClicked;
            m_buttons.FlowDirection = FlowDirection.RightToLeft;
            m_buttons.AutoSize = true;
            m_buttons.Dock = DockStyle.Bottom;
            Controls.Add(m_icon);
            Controls.Add(m_text);
            Controls.Add(m_buttons);
        }

        /// <summary>The text of the box as shown (without the link address).</summary>
        public string MessageText
        {
            get { return m_text.Text; }
        }

        public static DialogResult ShowDialog(IWin32Window owner, string caption, string textBeforeLink, string linkText, string textAfterLink,
                                              string linkUrl, MessageBoxIcon icon, MessageBoxButtons buttons, long helpId, bool showHelp)
        {
            using (var box = new ZenvatoMessageBoxWithLink())
            {
                return box.Show(owner, caption, textBeforeLink, linkText, textAfterLink, linkUrl, icon, buttons, helpId, showHelp);
            }
        }

        public DialogResult Show(IWin32Window owner, string caption, string textBeforeLink, string linkText, string textAfterLink,
                                 string linkUrl, MessageBoxIcon icon, MessageBoxButtons buttons, long helpId = 0, bool showHelp = false)
        {
            Text = string.IsNullOrEmpty(caption) ? ZenvatoMessageBox.DefaultCaption : caption;
            textBeforeLink = textBeforeLink ?? string.Empty;
            linkText = linkText ?? string.Empty;
            m_text.Text = textBeforeLink + linkText + (textAfterLink ?? string.Empty);
            m_text.Links.Clear();
            if (linkText.Length > 0)
                m_text.Links.Add(textBeforeLink.Length, linkText.Length, linkUrl);
            m_url = linkUrl;
            m_icon.Image = IconFor(icon)?.ToBitmap();
            m_icon.Visible = m_icon.Image != null;

            m_buttons.Controls.Clear();
            foreach (DialogResult result in ResultsFor(buttons))
            {
                var button = new Button { Text = result.ToString(), DialogResult = result, AutoSize = true };
                m_buttons.Controls.Add(button);
                if (result == DialogResult.OK || result == DialogResult.Yes || result == DialogResult.Retry || result == DialogResult.Abort)
                    AcceptButton = button;
                if (result == DialogResult.Cancel || result == DialogResult.No || buttons == MessageBoxButtons.OK)
                    CancelButton = button;
            }
            HelpButton = showHelp;
            return ShowDialog(owner);
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = e.Link.LinkData as string ?? m_url;
            if (!string.IsNullOrEmpty(url))
                Process.Start(url);
        }

        private static Icon IconFor(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }

        // In the order the buttons stand from the right (the flow runs right to left).
        private static DialogResult[] ResultsFor(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                default: return new[] { DialogResult.OK };
            }
        }
    }
}
