using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// An e-mail address box with a button beside it that starts a message to the address in the
    /// user's mail program.
    /// </summary>
    public class ZenvatoEmailControl : UserControl
    {
        private readonly TextBox m_textBox = new TextBox();
        private readonly Button m_button = new Button();

        public event EventHandler EmailAddressChanged;

        public ZenvatoEmailControl()
        {
            m_button.Text = "...";
            m_button.Width = 24;
            m_button.Dock = DockStyle.Right;
            m_textBox.Dock = DockStyle.Fill;
            m_textBox.TextChanged += (s, e) => EmailAddressChanged?.Invoke(this, EventArgs.Empty);
            m_button.Click += (s, e) => SendEmail();
            Controls.Add(m_textBox);
            Controls.Add(m_button);
        }

        /// <summary>The address shown.</summary>
        [DefaultValue("")]
        public string EmailAddress
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value ?? string.Empty; }
        }

        /// <summary>The attachments of the record, offered with a message when sending them is integrated.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AttachmentList Attachments { get; set; }

        /// <summary>Whether the attachments go with the message through the program's own sending.</summary>
        public bool IsSendAttachmentsIntegrated { get; set; }

        private void SendEmail()
        {
            if (EmailAddress.Trim().Length > 0)
                Process.Start("mailto:" + EmailAddress.Trim());
        }
    }
}
