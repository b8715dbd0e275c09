/*
 * A user control that stacks one NotificationPopup per active unseen message inside a content
 * panel. It keeps that list in step with the client's message, preference and disconnect events.
 * UpdateNotifications matches children to messages by position, and the layout handler places them
 * top to bottom at full width. The count-change handler shows the container only while it has
 * children and sizes it to their summed height, capped by MaximumSize so the taller content panel
 * scrolls. The context menu either unchecks a category preference or raises ShowPreferences.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.QUATATRA.Notifications.Client.Model;
using Sage.QUATATRA.Notifications.Client.Winforms;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    public partial class NotificationPopupContainer : UserControl
    {
        /// <summary>
        /// The first accent is used for the "Support Alerts" category, the second for every other
        /// category.
        /// </summary>
        private static readonly System.Drawing.Color AlertAccentColor = System.Drawing.Color.FromArgb(233, 100, 0);
        private static readonly System.Drawing.Color DefaultAccentColor = System.Drawing.Color.FromArgb(102, 133, 146);

        /// <summary>
        /// The control starts hidden and becomes visible when the first popup is added. Message
        /// changes and preference changes share one handler that rebuilds the list.
        /// </summary>
        public NotificationPopupContainer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            cxtMnuStrip1.Renderer = new ToolStripProfessionalRenderer(new NotificationPopupColorTable());
            Visible = false;
            AutoScroll = true;


            Client.MessagesChanged += Client_MessageChanged;
            Client.PreferencesChanged += Client_MessageChanged;
            Client.Disconnecting += Client_Disconnecting;
        }

        public event EventHandler ShowPreferences;

        /// <summary>
        /// The client events hold a reference to this control, so they are detached here, along
        /// with the parent's SizeChanged handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Client.MessagesChanged -= Client_MessageChanged;
                Client.PreferencesChanged -= Client_MessageChanged;
                Client.Disconnecting -= Client_Disconnecting;

                components?.Dispose();

                if (m_lastParent != null)
                {
                    m_lastParent.SizeChanged -= Parent_SizeChanged;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Changing the cap reruns the sizing so the height is clamped again at once.
        /// Parent_SizeChanged relies on this when the parent resizes.
        /// </summary>
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;

                ContentPanel_ControlCountChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on the UI thread. Children are matched to messages by index: a missing slot gets a
        /// new popup, and a slot showing another MessageId is repopulated in place. A slot with the
        /// same id is left as it is, and surplus controls are removed from the end. For example,
        /// popups for A, B, C with messages B, C make slot 0 show B and slot 1 show C, and slot 2
        /// is dropped. The finally block resumes layout and painting even if an exception is
        /// thrown.
        /// </summary>
        private void UpdateNotifications(System.Collections.Generic.List<StoredMessage> messages)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker) (() => { UpdateNotifications(messages); }));

                return;
            }

            try
            {
                m_contentpanel.SuspendLayout();
                SuspendLayout();
                m_contentpanel.SuspendPainting();

                for (int i = 0; i < messages.Count; i ++)
                {
                    var entry = messages[i];

                    if (m_contentpanel.Controls.Count <= i)
                    {
                        m_contentpanel.Controls.Add(CreateChildControl(entry));
                    }
                    else
                    {
                        if (m_contentpanel.Controls[i] is NotificationPopup existingControl && existingControl.MessageId != entry.MessageId)
                        {
                            PopulateChildControl(existingControl, entry);
                        }
                    }
                }

                // Removing from the end keeps the earlier indexes valid. Each removal raises
                // ControlRemoved, which resizes the container.
                while (messages.Count < m_contentpanel.Controls.Count)
                {
                    var control = m_contentpanel.Controls[m_contentpanel.Controls.Count - 1];
                    m_contentpanel.Controls.Remove(control);
                }
            }
            finally
            {
                m_contentpanel.ResumeLayout(true);
                ResumeLayout(true);
                m_contentpanel.ResumePainting();
            }
        }

        /// <summary>
        /// The position set here is provisional; the content panel's layout handler moves each
        /// child to its stacked place.
        /// </summary>
        private NotificationPopup CreateChildControl(StoredMessage message)
        {
            NotificationPopup control = new NotificationPopup();
            PopulateChildControl(control, message);
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            control.RemoveRequest += childControl_RemoveRequest;
            control.IconClose = _IconClose.Images["icon-cross-medium.png"];
            control.IconContextMenu = _IconContextMenu.Images["context_menu.png"];
            control.ContextMenuRequest += childControl_ContextMenuRequest;
            control.Width = m_contentpanel.ClientSize.Width;
            control.Location = new Point(0, 0);

            return control;
        }

        private void PopulateChildControl(NotificationPopup control, StoredMessage message)
        {
            control.MessageId = message.MessageId;
            control.Name = message.MessageId.ToString();
            control.AccentColor = GetAccentColor(message);
            control.Icon = GetIcon(message);
            // Text and subject use the entry whose key matches the configured locale, ignoring
            // case, or else the first entry. An empty list makes First throw.
            var text = message.Text.FirstOrDefault(t => string.Compare(t.key, Client.Configuration.Locale, true) == 0) ?? message.Text.First();
            var subject = message.Subject.FirstOrDefault(t => string.Compare(t.key, Client.Configuration.Locale, true) == 0) ?? message.Subject.First();
            control.Message = text.value;
            control.Subject = subject.value;
            control.Url = message.ActualUrl();
            control.Category = message.Category;
        }

        /// <summary>
        /// The sender is the popup's menu picture box, so the menu opens just below it. The
        /// category is kept in the menu's Tag for the first menu item to read.
        /// </summary>
        private void childControl_ContextMenuRequest(object sender, ContextMenuRequestEventArgs e)
        {
            var control = sender as Control;
            if (control != null)
            {
                cxtMnuStrip1.Tag = e.Category;
                cxtMnuStrip1.Show(control, new Point(0, control.Height));
            }
        }

        /// <summary>
        /// This only flags the stored message as acknowledged; the popup stays until a later update
        /// omits that message. SingleOrDefault throws if two stored messages share the id.
        /// </summary>
        private void childControl_RemoveRequest(object sender, EventArgs e)
        {
            if (sender is NotificationPopup childPopup)
            {
                var entry = Client.Instance.AllMessages.SingleOrDefault(m => m.MessageId == childPopup.MessageId);
                if (entry != null)
                {
                    entry.MessageAcknowledged = true;
                }
            }
        }

        private void Client_MessageChanged(object sender, EventArgs e)
        {
            UpdateNotifications(Client.Instance.GetActiveUnseenMessages());
        }

        /// <summary>
        /// A plain sum of child heights, matching the gap-free stacking in the layout handler.
        /// </summary>
        private int CalculateNeededHeight()
        {
            int height = 0;

            for (int i = 0; i < m_contentpanel.Controls.Count; i++)
            {
                Control child = m_contentpanel.Controls[i];
                height += child.Height;
            }

            return height;
        }

        /// <summary>
        /// Category names are matched exactly, letter case included; any other category gets no
        /// icon.
        /// </summary>
        private Image GetIcon(StoredMessage message)
        {
            switch (message.Category)
            {
                case "Support Alerts":
                    return _IconImageList.Images["Warning.png"];
                case "Promotions":
                    return _IconImageList.Images["promotions.png"];
                case "New Release/Product Updates":
                    return _IconImageList.Images["new_releases.png"];
                case "Renewal/Billing Notices":
                    return _IconImageList.Images["Renew.png"];
                case "Newsletters and Sage Communications":
                    return _IconImageList.Images["Newsletters.png"];
                case "Customer Participation Request":
                    return _IconImageList.Images["customer.png"];
                default:
                    return null;
            }
        }

        private Color GetAccentColor(StoredMessage message)
        {
            switch (message.Category)
            {
                case "Support Alerts":
                    return AlertAccentColor;
                default:
                    return DefaultAccentColor;
            }
        }

        /// <summary>
        /// The container's height is set to the summed child height, but the control clamps it to
        /// MaximumSize, while the content panel takes the full height. For example, three 95-pixel
        /// popups under a 200-pixel cap give a 200-pixel container over a 285-pixel panel, which
        /// AutoScroll scrolls.
        /// </summary>
        private void ContentPanel_ControlCountChanged(object sender, EventArgs e)
        {
            Visible = m_contentpanel.Controls.Count > 0;
            if (Visible)
                BringToFront();
            else
                SendToBack();

            int newHeight = CalculateNeededHeight();

            if (Height != newHeight)
            {
                Height = newHeight;
            }

            if (m_contentpanel.Height != newHeight)
            {
                m_contentpanel.Height = newHeight;
            }
        }

        /// <summary>
        /// The height cap follows the parent's client height and the width cap is the current
        /// width. The height is then recomputed against that cap.
        /// </summary>
        private void Parent_SizeChanged(object sender, EventArgs e)
        {
            this.MaximumSize = new Size(this.Width, Parent.ClientSize.Height);
            int newHeight = CalculateNeededHeight();

            if (Height != newHeight)
            {
                Height = newHeight;
            }

            if (m_contentpanel.Height != newHeight)
            {
                m_contentpanel.Height = newHeight;
            }
        }

        /// <summary>
        /// An empty list removes every popup, which hides the container.
        /// </summary>
        private void Client_Disconnecting(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => { Client_Disconnecting(sender, e); }));

                return;
            }

            UpdateNotifications(new System.Collections.Generic.List<StoredMessage>());
        }

        /// <summary>
        /// Children are stacked from the top at the container's client width, which narrows when a
        /// scroll bar shows. Each width is set before that child's height is read, because a popup
        /// rewraps its text and changes height when resized.
        /// </summary>
        private void m_contentpanel_Layout(object sender, LayoutEventArgs e)
        {
            try
            {
                m_contentpanel.SuspendPainting();

                var totalHeight = CalculateNeededHeight();
                var clientWidth = ClientSize.Width;

                Point offset = new Point(0, 0);

                for (int i = 0; i < m_contentpanel.Controls.Count; i++)
                {
                    Control child = m_contentpanel.Controls[i];
                    child.Location = new Point(offset.X, offset.Y);
                    child.Width = clientWidth;
                    offset.Offset(0, child.Height);
                }
            }
            finally
            {
                m_contentpanel.ResumePainting();
            }
        }

        /// <summary>
        /// Unchecks the checked preference for the category stored in the menu's Tag, taken from
        /// the first group that holds one. Nothing happens when there are no preferences or the
        /// category is blank.
        /// </summary>
        private void contextMenuItem1_Click(object sender, EventArgs e)
        {
            if(Client.Instance.Preferences != null)
            {
                string category = (string)cxtMnuStrip1.Tag;
                if(!string.IsNullOrWhiteSpace(category))
                {
                    var preferenceGroup = Client.Instance.Preferences.PreferencesGroups.FirstOrDefault(g => g.Preferences.Any(p => p.Category == category && p.Checked));
                    if (preferenceGroup != null)
                    {
                        var preference = preferenceGroup.Preferences.First(p => p.Category == category && p.Checked);
                        preference.Checked = false;
                    }
                }
            }
        }

        private void contextMenuItem2_Click(object sender, EventArgs e)
        {
            ShowPreferences?.Invoke(sender, e);
        }

        /// <summary>
        /// The parent is read before the base call. The handler moves from the previous parent to
        /// the new one, and Parent_SizeChanged runs once so the cap fits the new parent at once.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            Control parent = this.Parent;

            base.OnParentChanged(e);

            if (m_lastParent != null)
            {
                m_lastParent.SizeChanged -= Parent_SizeChanged;
            }

            if (parent != null)
            {
                m_lastParent = parent;
                Parent_SizeChanged(this, e);

                this.Parent.SizeChanged += Parent_SizeChanged;
            }
        }

        /// <summary>
        /// Any layout of the container, such as a width change, also restacks and resizes the
        /// children.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            m_contentpanel_Layout(this, e);
        }
     }
}
