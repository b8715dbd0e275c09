/*
 * Shows a modal message box whose text is a plain lead-in, a clickable link and a plain tail, with
 * the link either opening a stored chat URL in the browser or starting live chat. Show stores the
 * text and flags, sizes the form to the combined text, lays out the buttons, picks an owner window
 * and blocks in ShowDialog. OnLoad then copies the stored text into the three hot spots of the
 * label. SetChatURL and UseDefaultButton only take effect if set before Show, and the static
 * ShowDialog overloads build a new form for each call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

namespace Sage.Zenvato.UI
{
    public class InProductChatMessage : BaseZenvatoForm
    {
        public InProductChatMessage()
        {
            InitializeComponent();
            
            // With UseBrowser false, a link click starts live chat; only SetChatURL switches it to
            // the browser route.
            UseBrowser = false;
            // SetButtons reads this only for YesNo and YesNoCancel, so callers must set it after
            // construction and before Show.
            UseDefaultButton = false;
        }

        /// <summary>
        /// The order matters: the three text parts must be set before SizeToText measures them, and
        /// HelpID before SetButtons, because a nonzero HelpID takes m_button1 for Help. The result
        /// is the DialogResult of the button that closed the form.
        /// </summary>
        public DialogResult Show(IWin32Window owner, string caption, string msgTextBeforeLink,
            string msgLinkText, string msgTextAfterLink,
            MessageBoxIcon icon, MessageBoxButtons buttons, long helpID, bool trackPEP)
        {
            Text = caption;
            HelpID = helpID;

            // ExtractIcon yields null for None and unmapped icons, so the icon label is left
            // without an image.
            iconImageLabel.BackgroundImage = ExtractIcon(icon);
            MsgTextBeforeLink = msgTextBeforeLink;
            // The setter turns a null or empty tail into ".", so the sentence after the link is
            // still closed.
            MsgTextAfterLink = msgTextAfterLink;
            LinkMsg = msgLinkText;
            TrackPEP = trackPEP;

            SizeToText();
            SetButtons(buttons);

            DialogOwner = owner;
            // Owner fallback: the explicit owner first, then the thread's active window, then the
            // application main window.
            if (DialogOwner == null)
            {
                IntPtr activeWindowHandle = Win32.GetActiveWindow();
                // A zero handle means there is no active window to wrap.
                if (activeWindowHandle.ToInt64() != 0)
                {
                    DialogOwner = new NativeWindowWrapper(activeWindowHandle);
                }
                else
                {
                    DialogOwner = ApplicationSession.MainWindow;
                }
            }

            // The main window may also be null, in which case the dialog is shown without an
            // owner.
            if (DialogOwner == null)
            {
                return ShowDialog();
            }
            else
            {
                return ShowDialog(DialogOwner);
            }
        }

        /// <summary>
        /// Passes a null owner so the fallback chain runs, takes the caption and link text from
        /// resources and sets trackPEP to true.
        /// </summary>
        public DialogResult Show(string msgTextBeforeLink, string msgTextAfterLink,
            MessageBoxIcon icon, MessageBoxButtons buttons, long helpID)
        {
            return Show(null, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                msgTextBeforeLink, ResourceManager.Instance.GetString("DefaultChatLinkText"),
                msgTextAfterLink, icon, buttons, helpID, true);
        }

        public static DialogResult ShowDialog(IWin32Window owner, string caption, string msgTextBeforeLink,
            string msgLinkText, string msgTextAfterLink,
            MessageBoxIcon icon, MessageBoxButtons buttons, long helpID, bool trackPEP)
        {
            var messageForm = new InProductChatMessage();
            return messageForm.Show(owner, caption, msgTextBeforeLink, msgLinkText,
                msgTextAfterLink, icon, buttons, helpID, trackPEP);
        }

        public static DialogResult ShowDialog(string msgTextBeforeLink, string msgTextAfterLink,
            MessageBoxIcon icon, MessageBoxButtons buttons, long helpID)
        {
            var messageForm = new InProductChatMessage();
            return messageForm.Show(msgTextBeforeLink, msgTextAfterLink,
                icon, buttons, helpID);
        }

        /// <summary>
        /// Writes the URL to the shared in-product chat instance, so it also changes what that
        /// instance holds for other callers, and routes later link clicks to the browser.
        /// </summary>
        public void SetChatURL(string url)
        {
            Advisor.InProductChat.Instance.ChatURL = url;
            UseBrowser = true;
        }

        #region Protected Properties

        public bool UseDefaultButton { get; set; }
        protected string MsgTextBeforeLink { get; set; }
        /// <summary>
        /// The backing field is read by OnLoad and SizeToText, so the "." substitution applies to
        /// both display and measurement.
        /// </summary>
        protected string MsgTextAfterLink
        {
            get { return m_MsgTextAfterLink; }
            set
            {
                m_MsgTextAfterLink = string.IsNullOrEmpty(value) ? "." : value;
            }
        }
        protected string LinkMsg { get; set; }
        protected long HelpID { get; set; }
        protected bool TrackPEP { get; set; }
        protected IWin32Window DialogOwner { get; set; }
        protected bool UseBrowser { get; set; }

        #endregion

        #region "Base class overrides"

        /// <summary>
        /// Replaces the placeholder hot spots set in InitializeComponent with the text stored by
        /// Show. The array order is the display order, so only the middle entry is the anchor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.hotSpotInfo1.Color = null;
            this.hotSpotInfo1.HelpId = null;
            this.hotSpotInfo1.HoverColor = null;
            this.hotSpotInfo1.ID = null;
            this.hotSpotInfo1.Type = Enum_HotSpotType.Text;
            this.hotSpotInfo1.Value = MsgTextBeforeLink;

            this.hotSpotInfo2.Color = null;
            this.hotSpotInfo2.HelpId = null;
            this.hotSpotInfo2.HoverColor = null;
            this.hotSpotInfo2.ID = null;
            this.hotSpotInfo2.Type = Enum_HotSpotType.AnchorNormal;
            this.hotSpotInfo2.Value = LinkMsg;

            this.hotSpotInfo3.Color = null;
            this.hotSpotInfo3.HelpId = null;
            this.hotSpotInfo3.HoverColor = null;
            this.hotSpotInfo3.ID = null;
            this.hotSpotInfo3.Type = Enum_HotSpotType.Text;
            this.hotSpotInfo3.Value = MsgTextAfterLink;

            m_labelChat.HotSpots = new HotSpotInfo[] { hotSpotInfo1, hotSpotInfo2, hotSpotInfo3 };
            // Repaints so the new hot spots show before the form appears.
            m_labelChat.Refresh();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Uses the stored URL when SetChatURL was called and returns; otherwise starts live chat.
        /// </summary>
        void m_labelChat_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Launch the browser with the specified URL
            if (UseBrowser)
            {
                WebUtility.LaunchURL(Advisor.InProductChat.Instance.ChatURL);
                return;
            }
            Advisor.InProductChat.Instance.LaunchLiveChat();
        }

        // Set the buttons and their captions
        void SetButtons(MessageBoxButtons buttons)
        {
            // Array index 0 is m_button1 at x=353, and each later button sits 81 pixels further
            // left, so buttons fill from the right. For example, a nonzero HelpID with YesNo gives
            // Help, No and Yes from right to left.
            Button[] buttonsArray = { m_button1, m_button2, m_button3, m_button4 };
            int currButton = 0;

            //The order of button preference is HelpButton, then left most positioned
            // button.  If there is no HelpButton, the left most button will be the
            // preferred button.
            //HelpButton:  Might appear with various other set of buttons
            if (HelpID != 0)
            {
                buttonsArray[currButton].Text = ResourceManager.Instance.GetString("HelpButton");
                // DialogResult None keeps the form open when Help is clicked, so m_button1_Click
                // can show help instead.
                buttonsArray[currButton].DialogResult = DialogResult.None;
                currButton++;
            }

            switch (buttons)
            {
                case MessageBoxButtons.OK: //Caption-OK
                    // The OK button keeps its designer text "&OK" and DialogResult.OK, so it only
                    // needs to be shown.
                    buttonsArray[currButton++].Show();
                    break;
                case MessageBoxButtons.OKCancel: //Caption-Buttons-OK/Cancel
                    buttonsArray[currButton].Text = ResourceManager.Instance.GetString("CancelButton");
                    buttonsArray[currButton].DialogResult = DialogResult.Cancel;
                    buttonsArray[currButton].Show();
                    // The designer turns the control box off, and only the choices that include
                    // Cancel turn it back on.
                    ControlBox = true;
                    currButton++;
                    // The next button still has its designer OK text and result, so it becomes the
                    // OK button.
                    buttonsArray[currButton].Show();
                    break;
                case MessageBoxButtons.YesNo: // Caption - Yes/No
                    buttonsArray[currButton].Text = ResourceManager.Instance.GetString("No");
                    buttonsArray[currButton].DialogResult = DialogResult.No;
                    buttonsArray[currButton].Show();
                    currButton++;
                    buttonsArray[currButton].Text = ResourceManager.Instance.GetString("Yes");
                    buttonsArray[currButton].DialogResult = DialogResult.Yes;
                    buttonsArray[currButton].Show();

                    if (UseDefaultButton == true)
                    {
                        // Yes sits at the highest index used, so it is the leftmost button and
                        // becomes the Enter key default.
                        this.AcceptButton = buttonsArray[currButton];
                        break;
                    }
                    break;
                case MessageBoxButtons.YesNoCancel://Caption-Yes/No/Cancel
                    buttonsArray[currButton].Text = ResourceManager.Instance.GetString("CancelButton");
                    buttonsArray[currButton].DialogResult = DialogResult.Cancel;
                    buttonsArray[currButton].Show();
                    ControlBox = true;
                    currButton++;
                    buttonsArray[currButton].Text = ResourceManager.Instance.GetString("No");
                    buttonsArray[currButton].DialogResult = DialogResult.No;
                    buttonsArray[currButton].Show();
                    currButton++;
                    buttonsArray[currButton].Text = ResourceManager.Instance.GetString("Yes");
                    buttonsArray[currButton].DialogResult = DialogResult.Yes;
                    buttonsArray[currButton].Show();

                    if (UseDefaultButton == true)
                    {
                        this.AcceptButton = buttonsArray[currButton];
                        break;
                    }

                    break;
                default:
                    // For the other choices m_button1 is hidden, including when it was just made
                    // the Help button, so no buttons are visible.
                    m_button1.Hide();
                    break;
            }
        }

        // Convert MessageBoxIcon to an index value
        IntPtr IconTypeToIndex(MessageBoxIcon icon)
        {
            // The .NET values Error, Stop, Warning and Information share values with Hand,
            // Exclamation and Asterisk, so they map through these cases too. Zero means no icon.
            IntPtr iconIndex = IntPtr.Zero;

            switch (icon)
            {
                case MessageBoxIcon.None:
                    iconIndex = IntPtr.Zero;
                    break;
                case MessageBoxIcon.Hand:
                    iconIndex = (IntPtr)Win32.MessageBoxIcons.Error;
                    break;
                case MessageBoxIcon.Question:
                    iconIndex = (IntPtr)Win32.MessageBoxIcons.Question;
                    break;
                case MessageBoxIcon.Exclamation:
                    iconIndex = (IntPtr)Win32.MessageBoxIcons.Exclamation;
                    break;
                case MessageBoxIcon.Asterisk:
                    iconIndex = (IntPtr)Win32.MessageBoxIcons.Asterisk;
                    break;
                default:
                    iconIndex = IntPtr.Zero;
                    break;
            }
            return iconIndex;
        }

        // Extract the icon corresponding to the icon enum value
        Image ExtractIcon(MessageBoxIcon icon)
        {
            IntPtr iconIndex = IconTypeToIndex(icon);
            Image iconImage = null;

            if (iconIndex != IntPtr.Zero)
            {
                IntPtr iconHandle;
                // The icon index is passed by ref together with the library path held in
                // Win32.User32DLLPath. The returned handle is turned into a Bitmap for the icon
                // label background.
                iconHandle = Win32.ExtractAssociatedIconEx(this.Handle, Win32.User32DLLPath, ref iconIndex, out iconHandle);
                iconImage = Icon.FromHandle(iconHandle).ToBitmap();
            }

            return iconImage;
        }

        // Size the form to the amount of its text
        void SizeToText()
        {
            // The width and height difference between the form and the label keeps the margins and
            // the button row fixed. The text is wrapped at the label width, its height is raised
            // to at least MINIMUM_HEIGHT, and 1 is added to cover the float-to-int cut. With the
            // designer sizes (form 455x141, label 355x67) the differences are 100 and 74; text
            // measuring 300x13 gives a client size of 401x100.
            using (Graphics graphics = CreateGraphics())
            {
                SizeF size = graphics.MeasureString(MsgTextBeforeLink + LinkMsg + MsgTextAfterLink,
                    m_labelChat.Font, // This is the control font.
                    m_labelChat.Width);

                int heightDiff = ClientSize.Height - m_labelChat.ClientSize.Height;
                int widthDiff = ClientSize.Width - m_labelChat.ClientSize.Width;

                if (size.Height < MINIMUM_HEIGHT)
                {
                    size.Height = MINIMUM_HEIGHT;
                }
                ClientSize = new Size((int)size.Width + widthDiff + 1, (int)size.Height + heightDiff + 1);
            }
        }

        // "Help" button handler
        void m_button1_Click(object sender, EventArgs e)
        {
            // Acts only when HelpID is nonzero, which is when SetButtons turned this button into
            // Help. Otherwise it is OK, Cancel or No, and its DialogResult closes the form.
            if (HelpID != 0)
            {
                ShowOurHelp((int)DialogOwner.Handle, (int)(-HelpID));
            }
        }

        #region Designer

        /// <summary>
        /// The hot spot text set here is placeholder text that OnLoad replaces. All four buttons
        /// start with "&amp;OK" and DialogResult.OK, and SetButtons relabels the ones it uses.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo hotSpotInfo4 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo5 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo6 = new HotSpotInfo();
            this.m_button1 = new Button();
            this.m_button2 = new Button();
            this.m_button3 = new Button();
            this.m_button4 = new Button();
            this.m_labelChat = new SageLabel();
            this.iconImageLabel = new Sage.Zenvato.UI.Controls.ZenvatoImageLabel();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new Point(221, 31);
            // 
            // m_button1
            // 
            this.m_button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_button1.DialogResult = DialogResult.OK;
            this.m_button1.Location = new Point(353, 106);
            this.m_button1.Name = "m_button1";
            this.m_button1.Size = new Size(75, 23);
            this.m_button1.TabIndex = 3;
            this.m_button1.Text = "&OK";
            this.m_button1.UseVisualStyleBackColor = true;
            this.m_button1.Click += new EventHandler(this.m_button1_Click);
            // 
            // m_button2
            // 
            this.m_button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_button2.DialogResult = DialogResult.OK;
            this.m_button2.Location = new Point(272, 106);
            this.m_button2.Name = "m_button2";
            this.m_button2.Size = new Size(75, 23);
            this.m_button2.TabIndex = 4;
            this.m_button2.Text = "&OK";
            this.m_button2.UseVisualStyleBackColor = true;
            this.m_button2.Hide();
            // 
            // m_button3
            // 
            this.m_button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_button3.DialogResult = DialogResult.OK;
            this.m_button3.Location = new Point(191, 106);
            this.m_button3.Name = "m_button3";
            this.m_button3.Size = new Size(75, 23);
            this.m_button3.TabIndex = 5;
            this.m_button3.Text = "&OK";
            this.m_button3.UseVisualStyleBackColor = true;
            this.m_button3.Hide();
            // 
            // m_button4
            // 
            this.m_button4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_button4.DialogResult = DialogResult.OK;
            this.m_button4.Location = new Point(110, 106);
            this.m_button4.Name = "m_button4";
            this.m_button4.Size = new Size(75, 23);
            this.m_button4.TabIndex = 6;
            this.m_button4.Text = "&OK";
            this.m_button4.UseVisualStyleBackColor = true;
            this.m_button4.Hide();
            // 
            // m_labelChat
            // 
            this.m_labelChat.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_labelChat.BackColor = Color.Transparent;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Enum_HotSpotType.Text;
            hotSpotInfo4.Value = "You've encountered an error. Contact support through ";
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Enum_HotSpotType.AnchorNormal;
            hotSpotInfo5.Value = "live chat";
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Enum_HotSpotType.Text;
            hotSpotInfo6.Value = " if you continue to have problems.\n\n\n\n\n\n\n";
            this.m_labelChat.HotSpots = new HotSpotInfo[] { hotSpotInfo4, hotSpotInfo5, hotSpotInfo6 };
            this.m_labelChat.Location = new Point(70, 22);
            this.m_labelChat.Name = "m_labelChat";
            this.m_labelChat.Size = new Size(355, 67);
            this.m_labelChat.StatusString = null;
            this.m_labelChat.TabIndex = 2;
            this.m_labelChat.HotSpotClicked += new HotSpotEventHandler(this.m_labelChat_HotSpotClicked);
            // 
            // iconImageLabel
            // 
            this.iconImageLabel.BackColor = Color.Transparent;
            this.iconImageLabel.BackgroundImageLayout = ImageLayout.Center;
            this.iconImageLabel.Location = new Point(16, 12);
            this.iconImageLabel.Name = "iconImageLabel";
            this.iconImageLabel.Size = new Size(48, 48);
            this.iconImageLabel.TabIndex = 0;
            // 
            // InProductChatMessage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(455, 141);
            this.Controls.Add(this.m_button4);
            this.Controls.Add(this.m_button3);
            this.Controls.Add(this.m_button2);
            this.Controls.Add(this.m_button1);
            this.Controls.Add(this.m_labelChat);
            this.Controls.Add(this.iconImageLabel);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.Name = "InProductChatMessage";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sage 50 Accounting";
            this.Controls.SetChildIndex(this.iconImageLabel, 0);
            this.Controls.SetChildIndex(this.m_labelChat, 0);
            this.Controls.SetChildIndex(this.m_button1, 0);
            this.Controls.SetChildIndex(this.m_button2, 0);
            this.Controls.SetChildIndex(this.m_button3, 0);
            this.Controls.SetChildIndex(this.m_button4, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Lower bound for the measured text height in SizeToText.
        /// </summary>
        private const int MINIMUM_HEIGHT = 25;

        private string m_MsgTextAfterLink;

        private System.ComponentModel.IContainer components;
        private SageLabel m_labelChat;
        private Button m_button1;
        private Button m_button2;
        private Button m_button3;
        private Button m_button4;
        private Sage.Zenvato.UI.Controls.ZenvatoImageLabel iconImageLabel;
        /// <summary>
        /// These three hot spots are filled in OnLoad and replace the placeholder hot spots on the
        /// label.
        /// </summary>
        private HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
        private HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
        private HotSpotInfo hotSpotInfo3 = new HotSpotInfo();

        #endregion
    }//End of Class
}
