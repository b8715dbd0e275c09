/*
 * A user control that shows one notification: a colored strip with a category icon, a subject,
 * message text that wraps to at most four lines, a link, and close and menu buttons. It does not
 * act on clicks itself. The close button and the link raise RemoveRequest, and the menu button
 * raises ContextMenuRequest carrying its Category, for the owning container to handle. Its height
 * follows the message label and is recomputed whenever the text or the size changes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    public partial class NotificationPopup : UserControl
    {
        private Color m_accentColor;
        private int m_heightDelta;
        private int m_lbTextOneLineHeight;
        private const int m_maxLines = 4;
        private string _myCategory = string.Empty;

        public NotificationPopup()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            InitializeComponent();
            // Height not taken by the message label, measured after InitializeComponent. With the
            // designer sizes 95 and 13 this is 82, so a three-line label of 39 gives a height of
            // 121.
            m_heightDelta = Height - lbText.Height;
            m_lbTextOneLineHeight = lbText.Height;
            ResizeControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        public Guid MessageId { get; set; }

        public string Category { 
            get
            {
                return _myCategory;
            }
            set
            {
                _myCategory = value;
                // Messages in this category get no menu button; it is hidden and disabled.
                if (_myCategory == "Support Alerts")
                {
                    pbContextMenu?.Hide();
                    pbContextMenu.Enabled = false;
                }
                else
                {
                    pbContextMenu?.Show();
                    pbContextMenu.Enabled = true;
                }
            }
        }
        public Image Icon
        {
            get { return pbIcon?.Image; }
            set { pbIcon.Image = value; }
        }

        public Image IconContextMenu
        {
            get { return pbContextMenu?.Image; }
            set { pbContextMenu.Image = value; }
        }

        public Image IconClose
        {
            get { return pbClose?.Image; }
            set { pbClose.Image = value; }
        }

        public Color AccentColor {
            get { return m_accentColor; }
            set
            {
                m_accentColor = value;
                OnAccentColorChanged();
            }
        }

        public string Subject
        {
            get { return lbSubject.Text; }
            set { lbSubject.Text = value; }
        }

        public string Message
        {
            get
            {
                return lbText.Text;
            }
            set
            {
                lbText.Text = value;
                ResizeControls();
            }
        }

        public event EventHandler RemoveRequest;

        public event EventHandler<ContextMenuRequestEventArgs> ContextMenuRequest;

        public string Url { get; set; }

        private void OnAccentColorChanged()
        {
            pnColor.BackColor = AccentColor;
            this.BackColor = AccentColor;
            llbLearnMore.LinkColor = AccentColor;
        }

        private void llbLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only absolute http or https URLs are opened, but the popup asks to be removed either
            // way.
            if (Uri.TryCreate(Url, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
            OnRemoveRequest();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ResizeControls();
        }

        private void ResizeControls()
        {
            // The guard skips calls made before the constructor records the one-line height, such
            // as the OnSizeChanged raised while InitializeComponent sets the size.
            if (m_lbTextOneLineHeight > 0)
            {
                // Width is capped at 80% of the parent and height at four lines. With the
                // designer's 656-wide panel and 13-pixel lines, that is 524 by 52.
                lbText.MaximumSize = new Size((int)(lbText.Parent.Width * 0.8), m_lbTextOneLineHeight * m_maxLines);
                Height = m_heightDelta + lbText.Height;
            }
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            OnRemoveRequest();
        }

        private void pbContextMenu_Click(object sender, EventArgs e)
        {
            OnContextMenuRequest(sender);
        }

        protected virtual void OnRemoveRequest()
        {
            RemoveRequest?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnContextMenuRequest(object sender)
        {
           // The sender passed on is the clicked picture box, not this popup, so a listener can
           // place a menu beside the button.
           ContextMenuRequest?.Invoke(sender, new ContextMenuRequestEventArgs { Category = this.Category });               
        }
    }
}
