using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelmeNex.Old;
using MelmeNex.Old.UI;
using Sage.Zenvato.Advisor.Hook;
using Sage.Zenvato.BusinessLogic.Advisor;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Advisor;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using BusLogicAdvisor = Sage.Zenvato.BusinessLogic.Advisor;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A small control that displays a bookmark like icon.
    /// When the user clicks on this icon, a menu is displayed
    /// that contains all the advisor messages that are saved for
    /// that Window.
    /// </summary>

    public class AdvisorNotificationIcon : UserControl
    {
        #region constants

        /// <summary>
        /// The menu opens at the control's own top-left corner, in client coordinates.
        /// </summary>
        private const int CONTEXT_MENU_X_POS = 0;    // the x-coordinate of the ContextMenu
        private const int CONTEXT_MENU_Y_POS = 0;    // the y-coordinate of the ContextMenu

        #endregion

        #region members

        private ContextMenu m_contextMenu;                  // the contextMenu used for this control
        private List<AdvisorMessage> m_advisorMessageList;  // the list of AdvisorMessages we are displaying

        #endregion

        #region public properties

        [Browsable(false)]
        public bool OnModalWindow { get; set; }

        #endregion

        #region constructors

        public AdvisorNotificationIcon()
        {
            Initialize();
        }

        #endregion

        #region private methods

        /// <summary>
        /// The Initializer for the AdvisorNotificationIcon
        /// </summary>
        private void Initialize()
        {
            this.InitializeComponent();

            // The context menu, the message list and the subscriptions to the singleton events
            // exist only at run time. In the designer they stay null or unattached.
            if (!BaseUserControl.IsDesignMode)
            {
                m_contextMenu = new ContextMenu();
                m_advisorMessageList = new List<AdvisorMessage>();
                BubbleActionService.Instance.AdvisorMessageSaved += new MelmeNex.Old.UI.AdvisorMessageHandler(BubbleActionService_AdvisorMessageSaved);
                BubbleActionService.Instance.AdvisorMessageStateClicked += new MelmeNex.Old.UI.AdvisorMessageClickedHandler(BubbleActionService_AdvisorMessageStateClicked);
                BusLogicAdvisor.AdvisorNotificationModel.Instance.BookmarksCleared += new BusLogicAdvisor.BookmarksClearedEventHandler(this.BookmarksCleared);
            }
        }

        private void BookmarksCleared(object sender, BusLogicAdvisor.BookmarksClearedEventArgs args)
        {
            // A window is identified by its caption: the identifier built from Parent.Text is
            // hashed and compared with the cleared window's hash. Without a parent or a caption,
            // the icon is left as it is.
            if (this.Parent != null && !string.IsNullOrEmpty(this.Parent.Text))
            {
                int windowTitleHash = Sage.Zenvato.BusinessLogic.AdviceMessageHistory.ConstructWindowTitleHash(AdvisorHistoryModel.GenerateWindowsIdentiferFromName(this.Parent.Text));
                if (windowTitleHash == args.WindowTitleHash)
                    this.Visible = false;
            }
        }

        /// <summary>
        /// Displays the ContextMenu for this control.
        /// </summary>
        private void ShowContextMenu()
        {
            // The menu is rebuilt on every click so it lists the messages saved up to this moment.
            m_contextMenu.MenuItems.Clear();

            // Nothing is shown when the window has no saved messages.
            if (PopulateAdvisorMessageList())
            {
                foreach (AdvisorMessage advisorMessage in m_advisorMessageList)
                {
                    // Outside design mode, Parent is non-null here, because without a parent the
                    // list stays empty and PopulateAdvisorMessageList returns false. Each item
                    // keeps the parent's handle so the bubble is shown on that window.
                    AdviceMessageMenuItem menuItemAdviceMessage = new AdviceMessageMenuItem(advisorMessage, this.Parent.Handle);
                    m_contextMenu.MenuItems.Add(menuItemAdviceMessage);
                }

                // On modal windows, the separator and the history entry are left out.
                if (!OnModalWindow)
                {
                    m_contextMenu.MenuItems.Add(new MenuItem("-"));
                    MenuItem legacyAdvisorHistory = new MenuItem(InProductAdvisor.GetAdvisorBookmark_ContextMenuShowHistory());
                    legacyAdvisorHistory.Click += ShowAdviceHistoryScreen;
                    m_contextMenu.MenuItems.Add(legacyAdvisorHistory);
                }

                m_contextMenu.Show(this, new Point(CONTEXT_MENU_X_POS, CONTEXT_MENU_Y_POS));
            }
        }

        public void SetIconVisibility()
        {
            // The icon is shown only when a company is loaded, it is not archived or expired, and
            // the parent has at least one saved message. InstanceAllocated is tested first so
            // Instance is not read when no company is allocated.
            if (!DesignMode)
                this.Visible = Sage.Zenvato.BusinessLogic.Company.InstanceAllocated 
                    && !Sage.Zenvato.BusinessLogic.Company.Instance.IsArchivedCoOrExpired
                    && MessageCountGTZero(); 
        }

        /// <summary>
        /// Fills our list of AdvisorMessages
        /// </summary>
        /// <returns>True if the list contains atleast one AdvisorMessage; false if there are no messages</returns>
        private bool PopulateAdvisorMessageList()
        {
            // In design mode this returns true without touching the list.
            bool registered = true;

            if (!DesignMode)
            {
                m_advisorMessageList.Clear();

                if (this.Parent != null && !string.IsNullOrEmpty(this.Parent.Text))
                {
                    // A failure while fetching leaves the list cleared, so the count below is 0
                    // and no menu is shown.
                    try
                    {
                        string windowId = AdvisorHistoryModel.GenerateWindowsIdentiferFromName(this.Parent.Text);
                        m_advisorMessageList = Sage.Zenvato.BusinessLogic.Advisor.AdvisorNotificationModel.Instance.RequestMessagesForParentWindow(windowId);
                    }
                    catch (Exception)
                    {
                        // unable to fetch the messages currently saved for this window
                    }
                }

                // list contains atleast one AdvisorMessage
                registered = m_advisorMessageList.Count >= 1;
            }
            return registered;
        }

        private bool MessageCountGTZero()
        {
            bool isGTZero = false;

            if (this.Parent != null && !string.IsNullOrEmpty(this.Parent.Text))
            {
                isGTZero = Sage.Zenvato.BusinessLogic.Advisor.AdvisorNotificationModel.Instance.GetMessageCountForParentWindow(this.Parent.Text) > 0;
            }
            return isGTZero;
        }

        /// <summary>
        /// Opens the advice history window with the single launch argument "0", showing the wait
        /// cursor while it starts.
        /// </summary>
        public static void LaunchAdviceHisoryWindow()
        {
            Cursor.Current = Cursors.WaitCursor;

            DialogID historyWindowId = DialogID.AdviceHistory;

            // Open a new advice History Window
            object[] argList = new object[1];
            argList[0] = "0";

            ZenvatoWindowManager.LaunchWindow(historyWindowId, argList);
        }

        #endregion

        #region event handlers

        /// <summary>
        /// OnClick event handler for this control (the bookmark icon).
        /// When this is clicked, we display a menu that contains all the saved rules
        /// for this window.  The menu items ("rule titles") can
        /// be clicked on to display their associated message (rule text) again.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.ShowContextMenu();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Whatever sets Visible to true, the icon hides itself again when the parent has no
            // saved messages. The nested change to false does not repeat this check.
            if (!DesignMode && Visible && !MessageCountGTZero())
            {
                Visible = false;
            }
        }

        /// <summary>
        /// Handler for the "Show history" menu option - opens up the Advisor History screen.
        /// </summary>
        private void ShowAdviceHistoryScreen(object sender, EventArgs args)
        {
            AdvisorNotificationIcon.LaunchAdviceHisoryWindow();
        }

        private void BubbleActionService_AdvisorMessageStateClicked(object sender, MelmeNex.Old.AdvisorMessageClickedEventArgs e)
        {
            // Only a "DontShowAgain" click can change the saved messages, so visibility is
            // recomputed only then.
            if (e.ClassName.Contains("DontShowAgain"))
            {
                this.SetIconVisibility();
            }
        }

        private void BubbleActionService_AdvisorMessageSaved(object sender, MelmeNex.Old.AdvisorEventArgs e)
        {
            // The action data must be a BubbleActionData; any other type throws
            // InvalidCastException here.
            string parentWindowId = ((MelmeNex.Old.UI.BubbleActionData)e.ActionDataContainer.ActionData).WndID.HostWindowId;
            string messageWindowId = string.Empty;

            // Without a parent, the id stays empty, so the icon is shown only if the host window
            // id is also empty.
            if (this.Parent != null)
                messageWindowId = AdvisorHistoryModel.GenerateWindowsIdentiferFromName(this.Parent.Text);

            // Only set the visible flag for the host window.
            if (messageWindowId == parentWindowId)
                this.Visible = true;
        }

        #endregion

        #region overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && !BaseUserControl.IsDesignMode)
            {
                BubbleActionService.Instance.AdvisorMessageSaved -= new MelmeNex.Old.UI.AdvisorMessageHandler(BubbleActionService_AdvisorMessageSaved);
                BubbleActionService.Instance.AdvisorMessageStateClicked -= new MelmeNex.Old.UI.AdvisorMessageClickedHandler(BubbleActionService_AdvisorMessageStateClicked);
                BusLogicAdvisor.AdvisorNotificationModel.Instance.BookmarksCleared -= new BusLogicAdvisor.BookmarksClearedEventHandler(this.BookmarksCleared);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // AdvisorNotificationIcon
            // 
            this.BackgroundImage = (Bitmap)ResourceManager.Instance.GetImage("SavedAdvisorMsgNotificationIcon", false);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "AdvisorNotificationIcon";
            this.Size = new System.Drawing.Size(16, 16);
            this.m_toolTip.SetToolTip(this, "Click to view saved tips");
            this.Visible = false;
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip m_toolTip;
        #endregion
    }
}
