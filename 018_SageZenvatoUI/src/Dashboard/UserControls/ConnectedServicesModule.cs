/*
 * Shows connected-services account details (signed-in user, data owner, account owner, service
 * version) and, when sync is available, a sync status panel with sync actions. The constructor
 * builds the controls, replaces their designer text with resource strings, then loads the data.
 * Each refresh reloads the data and then resizes the module to fit, since hiding the sync panel
 * changes the height. Most sync and sign-out buttons post WM_COMMAND messages to the main window,
 * while others open dialogs, a URL or the sync log. When SageNetworkModel.ShouldUpdateExpiry is
 * set at load, an entitlement refresh event runs a subscription update on a background worker
 * behind a wait indicator, and unload detaches those handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.BusinessLogic.SageDrive;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Dashboard.Common;
using Sage.Zenvato.UI.Dashboard.CustomControls;
using Sage.Zenvato.UI.Properties;
using Sage.DALRONO.RALNONO.Framework.Common;
using SageConnectorSDK.NetStandard20.Enums;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// Dashboard module built on FramedModule; it fills its controls from the cloud-service,
    /// network and collaboration models each time it loads or refreshes.
    /// </summary>
    [DesignTimeVisible(true)]
    internal class ConnectedServicesModule : FramedModule
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelOwnInformation;
        private System.Windows.Forms.Label m_lblTitleOwnInformation;
        private FlowLine m_flowLineOwnInformation;
        private System.Windows.Forms.Label lblAccountOwner;
        private System.Windows.Forms.TextBox txtAccountOwner;
        private MetroButton m_btnChangeAccountOwner;
        private System.Windows.Forms.Label lblCurrentlySignedInAs;
        private System.Windows.Forms.TextBox txtCurrentlySignedInAs;
        private MetroButton m_btnSignInWithDifferentAccount;
        private System.Windows.Forms.Panel m_panelSyncStatus;
        private System.Windows.Forms.Label lblTitleSyncStatus;
        private FlowLine m_flowLineSyncStatus;
        private System.Windows.Forms.TextBox txtLastTimeSynced;
        private System.Windows.Forms.Label lblLastTimeSynced;
        private MetroButton btn_sync_now;
        private MetroButton m_btnReauthorize;
        private System.Windows.Forms.Label lblConnectedServiceVersion;
        private System.Windows.Forms.TextBox txtConnectedServiceVersion;
        private MetroButton btn_sync_settings;
        private System.Windows.Forms.Label lbl_failed;
        private System.Windows.Forms.Label lbl_succesful;
        private MetroButton btn_view_sync_log;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox txtDataOwner;
        private System.Windows.Forms.Label lblDataOwner;
        private Sage.Zenvato.UI.Controls.DataLoadWaitIndicator m_waitIndicator;
        private System.ComponentModel.BackgroundWorker m_backgroundWorker;
        private MetroLinkLabel m_linkLblLongSyncReason;

        /// <summary>
        /// Spacing in pixels added after the heading and after each visible group panel when
        /// ResizeModuleVertically computes the module height.
        /// </summary>
        private const int GROUP_BOX_VERTICAL_GAP = 8;

        /// <summary>
        /// Win32 WM_COMMAND message id; the command ids below are sent as its wParam, with lParam
        /// 0, to the application's main window.
        /// </summary>
        private const int WM_COMMAND = 0x0111;
        private const int CMD_SIGN_OUT = 30143;
        private const int CMD_CLOUD_SERVICES_SYNC_NOW = 30491;
        private const int CMD_CLOUD_SERVICES_SYNC_SETTINGS = 30494;

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because the next two calls set text on the controls
        /// it creates; the module is not resized here, only in RefreshModuleInternal.
        /// </summary>
        public ConnectedServicesModule()
        {
            InitializeComponent();
            InitializeTextResources();
            LoadConnectedServicesData();
        }

        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Overrides the default dispose method to make sure we clean up the contained user controls.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the tooltip, before the base class
            // disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads related objects
        /// </summary>
        public override void LoadModuleInternal()
        {
            base.LoadModuleInternal();
            // The worker and entitlement handlers are attached only if the flag is set when the
            // module loads.
            if (SageNetworkModel.ShouldUpdateExpiry)
            {
                m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_backgroundWorker_RunWorkerCompleted);
                m_backgroundWorker.DoWork += new DoWorkEventHandler(UpdateSubscriptionsWork);
                EntitlementService.EntitlementRefreshAndFetchTriggered += EntitlementService_EntitlementRefreshAndFetchTriggered;
            }

            // Only when AutoRefresh is off does loading refresh the data and layout itself.
            if (!NavMgr.Instance.AutoRefresh)
            {
                // The dashboard only displays the modules when user navigates/clicks to this screen.
                RefreshModuleInternal();
            }
        }

        /// <summary>
        /// Overrides the RefreshModuleInternal which is called when the module is asked to be refreshed
        /// </summary>
        protected override void RefreshModuleInternal()
        {
            base.RefreshModuleInternal();

            // Data must be loaded before resizing, because PrepareSyncStatusPanel decides whether
            // the sync panel is visible and the resize reads that visibility.
            LoadConnectedServicesData();

            ResizeModuleVertically();
        }

        /// <summary>
        /// Unloads this module by attempting to release as many resources as possible in a graceful way.
        /// </summary>
        public override void UnloadModuleInternal()
        {
            base.UnloadModuleInternal();
            // These removals run whether or not LoadModuleInternal attached the handlers; removing
            // a delegate that was never added does nothing.
            EntitlementService.EntitlementRefreshAndFetchTriggered -= EntitlementService_EntitlementRefreshAndFetchTriggered;
            m_backgroundWorker.DoWork -= UpdateSubscriptionsWork;
            m_backgroundWorker.RunWorkerCompleted -= M_backgroundWorker_RunWorkerCompleted;
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Initializes the module and all contained user controls.
        /// 
        /// This method should be called before any other methods on this class are called.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelOwnInformation = new System.Windows.Forms.Panel();
            this.txtDataOwner = new System.Windows.Forms.TextBox();
            this.lblDataOwner = new System.Windows.Forms.Label();
            this.txtAccountOwner = new System.Windows.Forms.TextBox();
            this.m_btnChangeAccountOwner = new Sage.Zenvato.UI.Controls.MetroButton();
            this.m_flowLineOwnInformation = new FlowLine();
            this.m_btnSignInWithDifferentAccount = new MetroButton();
            this.txtCurrentlySignedInAs = new System.Windows.Forms.TextBox();
            this.lblCurrentlySignedInAs = new System.Windows.Forms.Label();
            this.lblAccountOwner = new System.Windows.Forms.Label();
            this.m_lblTitleOwnInformation = new System.Windows.Forms.Label();
            this.lblConnectedServiceVersion = new System.Windows.Forms.Label();
            this.txtConnectedServiceVersion = new System.Windows.Forms.TextBox();
            this.m_panelSyncStatus = new System.Windows.Forms.Panel();
            this.m_linkLblLongSyncReason = new Sage.Zenvato.UI.Controls.MetroLinkLabel();
            this.btn_view_sync_log = new MetroButton();
            this.lbl_failed = new System.Windows.Forms.Label();
            this.lbl_succesful = new System.Windows.Forms.Label();
            this.btn_sync_settings = new MetroButton();
            this.m_flowLineSyncStatus = new FlowLine();
            this.btn_sync_now = new MetroButton();
            this.m_btnReauthorize = new MetroButton();
            this.txtLastTimeSynced = new System.Windows.Forms.TextBox();
            this.lblLastTimeSynced = new System.Windows.Forms.Label();
            this.lblTitleSyncStatus = new System.Windows.Forms.Label();
            this.m_waitIndicator = new Sage.Zenvato.UI.Controls.DataLoadWaitIndicator();
            this.m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelBackboard.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.m_panelOwnInformation.SuspendLayout();
            this.m_panelSyncStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeading
            // 
            this.panelHeading.Size = new System.Drawing.Size(476, 36);
            this.panelHeading.Text = "Connected Services";
            // 
            // panelBackboard
            // 
            this.panelBackboard.Location = new System.Drawing.Point(1, 1);
            this.panelBackboard.Size = new System.Drawing.Size(476, 378);
            // 
            // panelDiv
            // 
            this.panelDiv.Location = new System.Drawing.Point(0, 36);
            this.panelDiv.Size = new System.Drawing.Size(476, 1);
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.m_panelOwnInformation);
            this.panelContent.Controls.Add(this.m_panelSyncStatus);
            this.panelContent.Location = new System.Drawing.Point(0, 37);
            this.panelContent.Size = new System.Drawing.Size(476, 341);
            // 
            // m_panelOwnInformation
            // 
            this.m_panelOwnInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelOwnInformation.Controls.Add(this.txtDataOwner);
            this.m_panelOwnInformation.Controls.Add(this.lblDataOwner);
            this.m_panelOwnInformation.Controls.Add(this.txtAccountOwner);
            this.m_panelOwnInformation.Controls.Add(this.m_flowLineOwnInformation);
            this.m_panelOwnInformation.Controls.Add(this.m_btnSignInWithDifferentAccount);
            this.m_panelOwnInformation.Controls.Add(this.txtCurrentlySignedInAs);
            this.m_panelOwnInformation.Controls.Add(this.lblCurrentlySignedInAs);
            this.m_panelOwnInformation.Controls.Add(this.lblAccountOwner);
            this.m_panelOwnInformation.Controls.Add(this.m_btnChangeAccountOwner);
            this.m_panelOwnInformation.Controls.Add(this.m_lblTitleOwnInformation);
            this.m_panelOwnInformation.Controls.Add(this.lblConnectedServiceVersion);
            this.m_panelOwnInformation.Controls.Add(this.txtConnectedServiceVersion);
            this.m_panelOwnInformation.Location = new System.Drawing.Point(14, 16);
            this.m_panelOwnInformation.Name = "m_panelOwnInformation";
            this.m_panelOwnInformation.Size = new System.Drawing.Size(451, 258);
            this.m_panelOwnInformation.TabIndex = 0;
            // 
            // txtDataOwner
            // 
            this.txtDataOwner.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataOwner.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDataOwner.Location = new System.Drawing.Point(160, 96);
            this.txtDataOwner.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.txtDataOwner.Multiline = true;
            this.txtDataOwner.Name = "txtDataOwner";
            this.txtDataOwner.ReadOnly = true;
            this.txtDataOwner.Size = new System.Drawing.Size(250, 45);
            this.txtDataOwner.TabIndex = 9;
            this.txtDataOwner.Text = "<None>";
            // 
            // lblDataOwner
            // 
            this.lblDataOwner.AutoSize = true;
            this.lblDataOwner.Location = new System.Drawing.Point(8, 96);
            this.lblDataOwner.Name = "lblDataOwner";
            this.lblDataOwner.Size = new System.Drawing.Size(72, 15);
            this.lblDataOwner.TabIndex = 8;
            this.lblDataOwner.Text = "Data Owner:";
            // 
            // txtAccountOwner
            // 
            this.txtAccountOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAccountOwner.BackColor = System.Drawing.SystemColors.Window;
            this.txtAccountOwner.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAccountOwner.Location = new System.Drawing.Point(160, 162);
            this.txtAccountOwner.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.txtAccountOwner.Multiline = true;
            this.txtAccountOwner.Name = "txtAccountOwner";
            this.txtAccountOwner.ReadOnly = true;
            this.txtAccountOwner.Size = new System.Drawing.Size(93, 45);
            this.txtAccountOwner.TabIndex = 2;
            this.txtAccountOwner.Text = "<None>";
            // 
            // m_btnChangeAccountOwner
            // 
            this.m_btnChangeAccountOwner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnChangeAccountOwner.Location = new System.Drawing.Point(260, 162);
            this.m_btnChangeAccountOwner.Name = "m_btnChangeAccountOwner";
            this.m_btnChangeAccountOwner.Size = new System.Drawing.Size(190, 23);
            this.m_btnChangeAccountOwner.TabIndex = 10;
            this.m_btnChangeAccountOwner.Text = "<None>";
            this.m_btnChangeAccountOwner.Click += new System.EventHandler(this.BtnChangeAccountOwner_Click);
            // 
            // m_flowLineOwnInformation
            // 
            this.m_flowLineOwnInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_flowLineOwnInformation.ArrowOnEnd = false;
            this.m_flowLineOwnInformation.ArrowSize = 1;
            this.m_flowLineOwnInformation.Horizontal = true;
            this.m_flowLineOwnInformation.LineWidth = 1;
            this.m_flowLineOwnInformation.Location = new System.Drawing.Point(54, 7);
            this.m_flowLineOwnInformation.Name = "m_flowLineOwnInformation";
            this.m_flowLineOwnInformation.Size = new System.Drawing.Size(394, 4);
            this.m_flowLineOwnInformation.TabIndex = 0;
            this.m_flowLineOwnInformation.TabStop = false;
            // 
            // m_btnSignInWithDifferentAccount
            // 
            this.m_btnSignInWithDifferentAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSignInWithDifferentAccount.Location = new System.Drawing.Point(260, 30);
            this.m_btnSignInWithDifferentAccount.Name = "m_btnSignInWithDifferentAccount";
            this.m_btnSignInWithDifferentAccount.Size = new System.Drawing.Size(190, 23);
            this.m_btnSignInWithDifferentAccount.TabIndex = 5;
            this.m_btnSignInWithDifferentAccount.Text = "Sign in With a Different Account";
            this.m_btnSignInWithDifferentAccount.Click += new System.EventHandler(this.m_btnSignInWithDifferentAccount_Click);
            // 
            // txtCurrentlySignedInAs
            // 
            this.txtCurrentlySignedInAs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCurrentlySignedInAs.BackColor = System.Drawing.SystemColors.Window;
            this.txtCurrentlySignedInAs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCurrentlySignedInAs.Location = new System.Drawing.Point(160, 30);
            this.txtCurrentlySignedInAs.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.txtCurrentlySignedInAs.Multiline = true;
            this.txtCurrentlySignedInAs.Name = "txtCurrentlySignedInAs";
            this.txtCurrentlySignedInAs.ReadOnly = true;
            this.txtCurrentlySignedInAs.Size = new System.Drawing.Size(93, 66);
            this.txtCurrentlySignedInAs.TabIndex = 4;
            this.txtCurrentlySignedInAs.Text = "<None>";
            // 
            // lblCurrentlySignedInAs
            // 
            this.lblCurrentlySignedInAs.AutoSize = true;
            this.lblCurrentlySignedInAs.Location = new System.Drawing.Point(8, 30);
            this.lblCurrentlySignedInAs.Name = "lblCurrentlySignedInAs";
            this.lblCurrentlySignedInAs.Size = new System.Drawing.Size(125, 15);
            this.lblCurrentlySignedInAs.TabIndex = 3;
            this.lblCurrentlySignedInAs.Text = "Currently Signed in as:";
            // 
            // lblAccountOwner
            // 
            this.lblAccountOwner.AutoSize = true;
            this.lblAccountOwner.Location = new System.Drawing.Point(8, 162);
            this.lblAccountOwner.Name = "lblAccountOwner";
            this.lblAccountOwner.Size = new System.Drawing.Size(93, 15);
            this.lblAccountOwner.TabIndex = 1;
            this.lblAccountOwner.Text = "Account Owner:";
            // 
            // m_lblTitleOwnInformation
            // 
            this.m_lblTitleOwnInformation.AutoSize = true;
            this.m_lblTitleOwnInformation.Location = new System.Drawing.Point(0, 0);
            this.m_lblTitleOwnInformation.Name = "m_lblTitleOwnInformation";
            this.m_lblTitleOwnInformation.Size = new System.Drawing.Size(47, 15);
            this.m_lblTitleOwnInformation.TabIndex = 0;
            this.m_lblTitleOwnInformation.Text = "General";
            // 
            // lblConnectedServiceVersion
            // 
            this.lblConnectedServiceVersion.AutoSize = true;
            this.lblConnectedServiceVersion.Location = new System.Drawing.Point(8, 228);
            this.lblConnectedServiceVersion.Name = "lblConnectedServiceVersion";
            this.lblConnectedServiceVersion.Size = new System.Drawing.Size(154, 15);
            this.lblConnectedServiceVersion.TabIndex = 6;
            this.lblConnectedServiceVersion.Text = "Connected Services Version:";
            // 
            // txtConnectedServiceVersion
            // 
            this.txtConnectedServiceVersion.BackColor = System.Drawing.SystemColors.Window;
            this.txtConnectedServiceVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtConnectedServiceVersion.Location = new System.Drawing.Point(168, 228);
            this.txtConnectedServiceVersion.Name = "txtConnectedServiceVersion";
            this.txtConnectedServiceVersion.ReadOnly = true;
            this.txtConnectedServiceVersion.Size = new System.Drawing.Size(60, 16);
            this.txtConnectedServiceVersion.TabIndex = 7;
            this.txtConnectedServiceVersion.Text = "<None>";
            // 
            // m_panelSyncStatus
            // 
            this.m_panelSyncStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelSyncStatus.Controls.Add(this.m_waitIndicator);
            this.m_panelSyncStatus.Controls.Add(this.m_linkLblLongSyncReason);
            this.m_panelSyncStatus.Controls.Add(this.btn_view_sync_log);
            this.m_panelSyncStatus.Controls.Add(this.lbl_failed);
            this.m_panelSyncStatus.Controls.Add(this.lbl_succesful);
            this.m_panelSyncStatus.Controls.Add(this.btn_sync_settings);
            this.m_panelSyncStatus.Controls.Add(this.m_flowLineSyncStatus);
            this.m_panelSyncStatus.Controls.Add(this.btn_sync_now);
            this.m_panelSyncStatus.Controls.Add(this.m_btnReauthorize);
            this.m_panelSyncStatus.Controls.Add(this.txtLastTimeSynced);
            this.m_panelSyncStatus.Controls.Add(this.lblLastTimeSynced);
            this.m_panelSyncStatus.Controls.Add(this.lblTitleSyncStatus);
            this.m_panelSyncStatus.Location = new System.Drawing.Point(14, 281);
            this.m_panelSyncStatus.Name = "m_panelSyncStatus";
            this.m_panelSyncStatus.Size = new System.Drawing.Size(451, 158);
            this.m_panelSyncStatus.TabIndex = 1;
            // 
            // m_waitIndicator
            // 
            this.m_waitIndicator.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_waitIndicator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.m_waitIndicator.Interval = 300;
            this.m_waitIndicator.LoadWaitText = "Updating services...";
            this.m_waitIndicator.Location = new System.Drawing.Point(100, 150);
            this.m_waitIndicator.Name = "m_waitIndicator";
            this.m_waitIndicator.ParentControl = null;
            this.m_waitIndicator.Size = new System.Drawing.Size(250, 50);
            this.m_waitIndicator.TabIndex = 0;
            this.m_waitIndicator.Visible = false;
            // 
            // m_linkLblLongSyncReason
            // 
            this.m_linkLblLongSyncReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_linkLblLongSyncReason.BackColor = System.Drawing.Color.Transparent;
            this.m_linkLblLongSyncReason.Location = new System.Drawing.Point(8, 100);
            this.m_linkLblLongSyncReason.Name = "m_linkLblLongSyncReason";
            this.m_linkLblLongSyncReason.Size = new System.Drawing.Size(292, 45);
            this.m_linkLblLongSyncReason.TabIndex = 2;
            this.m_linkLblLongSyncReason.Text = "<None>";
            this.m_linkLblLongSyncReason.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.m_linkLblLongSyncReason.Click += new System.EventHandler(this.m_linkLblLongSyncReason_Click);
            // 
            // btn_view_sync_log
            // 
            this.btn_view_sync_log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_view_sync_log.Location = new System.Drawing.Point(307, 20);
            this.btn_view_sync_log.Name = "btn_view_sync_log";
            this.btn_view_sync_log.Size = new System.Drawing.Size(132, 23);
            this.btn_view_sync_log.TabIndex = 16;
            this.btn_view_sync_log.Text = "View sync errors...";
            this.btn_view_sync_log.Click += new System.EventHandler(this.btn_view_sync_log_Click);
            // 
            // lbl_failed
            // 
            this.lbl_failed.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_failed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbl_failed.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lbl_failed.Location = new System.Drawing.Point(218, 28);
            this.lbl_failed.Name = "lbl_failed";
            this.lbl_failed.Size = new System.Drawing.Size(83, 23);
            this.lbl_failed.TabIndex = 15;
            this.lbl_failed.Text = "Failed";
            this.lbl_failed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.lbl_failed, "The sync request failed. View the sync log for more information.");
            // 
            // lbl_succesful
            // 
            this.lbl_succesful.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_succesful.BackColor = System.Drawing.Color.Green;
            this.lbl_succesful.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lbl_succesful.Location = new System.Drawing.Point(217, 28);
            this.lbl_succesful.Name = "lbl_succesful";
            this.lbl_succesful.Size = new System.Drawing.Size(83, 23);
            this.lbl_succesful.TabIndex = 14;
            this.lbl_succesful.Text = "Successful";
            this.lbl_succesful.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.lbl_succesful, "The sync request was successful.");
            // 
            // btn_sync_settings
            // 
            this.btn_sync_settings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_sync_settings.Location = new System.Drawing.Point(307, 54);
            this.btn_sync_settings.Name = "btn_sync_settings";
            this.btn_sync_settings.Size = new System.Drawing.Size(132, 23);
            this.btn_sync_settings.TabIndex = 13;
            this.btn_sync_settings.Text = "Sync Settings";
            this.btn_sync_settings.Click += new System.EventHandler(this.btn_sync_settings_Click);
            // 
            // m_flowLineSyncStatus
            // 
            this.m_flowLineSyncStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_flowLineSyncStatus.ArrowOnEnd = false;
            this.m_flowLineSyncStatus.ArrowSize = 1;
            this.m_flowLineSyncStatus.Horizontal = true;
            this.m_flowLineSyncStatus.LineWidth = 1;
            this.m_flowLineSyncStatus.Location = new System.Drawing.Point(73, 7);
            this.m_flowLineSyncStatus.Name = "m_flowLineSyncStatus";
            this.m_flowLineSyncStatus.Size = new System.Drawing.Size(375, 4);
            this.m_flowLineSyncStatus.TabIndex = 0;
            this.m_flowLineSyncStatus.TabStop = false;
            // 
            // btn_sync_now
            // 
            this.btn_sync_now.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_sync_now.Location = new System.Drawing.Point(307, 88);
            this.btn_sync_now.Name = "btn_sync_now";
            this.btn_sync_now.Size = new System.Drawing.Size(132, 23);
            this.btn_sync_now.TabIndex = 12;
            this.btn_sync_now.Text = "Sync Now";
            this.btn_sync_now.Click += new System.EventHandler(this.btn_sync_now_Click);
            // 
            // m_btnReauthorize
            // 
            this.m_btnReauthorize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReauthorize.Image = global::Sage.Zenvato.UI.Properties.Resources.icon_alert;
            this.m_btnReauthorize.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnReauthorize.Location = new System.Drawing.Point(307, 122);
            this.m_btnReauthorize.Name = "m_btnReauthorize";
            this.m_btnReauthorize.Size = new System.Drawing.Size(132, 23);
            this.m_btnReauthorize.TabIndex = 13;
            this.m_btnReauthorize.Text = "Re-Authorize";
            this.m_btnReauthorize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_btnReauthorize.Click += new System.EventHandler(this.m_btnReauthorize_Click);
            // 
            // txtLastTimeSynced
            // 
            this.txtLastTimeSynced.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtLastTimeSynced.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastTimeSynced.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLastTimeSynced.Location = new System.Drawing.Point(72, 32);
            this.txtLastTimeSynced.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.txtLastTimeSynced.Multiline = true;
            this.txtLastTimeSynced.Name = "txtLastTimeSynced";
            this.txtLastTimeSynced.ReadOnly = true;
            this.txtLastTimeSynced.Size = new System.Drawing.Size(139, 30);
            this.txtLastTimeSynced.TabIndex = 9;
            this.txtLastTimeSynced.Text = "lblLastTimeSynced";
            // 
            // lblLastTimeSynced
            // 
            this.lblLastTimeSynced.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLastTimeSynced.AutoSize = true;
            this.lblLastTimeSynced.Location = new System.Drawing.Point(8, 32);
            this.lblLastTimeSynced.Name = "lblLastTimeSynced";
            this.lblLastTimeSynced.Size = new System.Drawing.Size(58, 15);
            this.lblLastTimeSynced.TabIndex = 8;
            this.lblLastTimeSynced.Text = "Last sync:";
            // 
            // lblTitleSyncStatus
            // 
            this.lblTitleSyncStatus.AutoSize = true;
            this.lblTitleSyncStatus.Location = new System.Drawing.Point(0, 0);
            this.lblTitleSyncStatus.Name = "lblTitleSyncStatus";
            this.lblTitleSyncStatus.Size = new System.Drawing.Size(67, 15);
            this.lblTitleSyncStatus.TabIndex = 0;
            this.lblTitleSyncStatus.Text = "Sync Status";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // ConnectedServicesModule
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.MinModuleSize = new System.Drawing.Size(380, 365);
            this.ModuleTitle = "Connected Services";
            this.Name = "ConnectedServicesModule";
            this.Size = new System.Drawing.Size(380, 365);
            this.panelBackboard.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.m_panelOwnInformation.ResumeLayout(false);
            this.m_panelOwnInformation.PerformLayout();
            this.m_panelSyncStatus.ResumeLayout(false);
            this.m_panelSyncStatus.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Factory Methods

        /// <summary>
        /// True only when the company is cloud onboarded and the drive service reports a current
        /// plan.
        /// </summary>
        public static bool AvailableInCurrentFlavor()
        {
            return Company.Instance.IsCloudOnboarded && SageDriveService.HasCurrentPlan();
        }

        /// <summary>
        /// Sets the language dependent strings.
        /// </summary>
        private void InitializeTextResources()
        {
            // Overrides the designer's default text and tooltips with localized resource strings;
            // requires InitializeComponent to have created the controls.
            this.btn_view_sync_log.Text = ResourceManager.Instance.GetString("SageNetwork.Dashboard.ViewSageNetworkLog");
            this.toolTip.SetToolTip(this.lbl_failed, ResourceManager.Instance.GetString("SageNetwork.Dashboard.FailureTooltip"));
            this.toolTip.SetToolTip(this.lbl_succesful, ResourceManager.Instance.GetString("SageNetwork.Dashboard.SuccessTooltip"));
            this.m_lblTitleOwnInformation.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.OwnInformationTitle");
            this.lblCurrentlySignedInAs.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.CurrentlySignedInAs");
            this.lblAccountOwner.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.AccountOwner");
            this.m_btnSignInWithDifferentAccount.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.SignInWithaDifferentAccountBtnTitle");
            this.lblTitleSyncStatus.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.SyncStatusTitle");
            this.lblLastTimeSynced.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.LastTimeSynced");
            this.btn_sync_settings.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.SyncSettingsBtnTitle");
            this.m_btnReauthorize.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.ReAuthorizeBtnTitle");
            this.lblConnectedServiceVersion.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.ConnectedServiceVersionLabel");
            this.m_btnChangeAccountOwner.Text = ResourceManager.Instance.GetString("ChangeAccountOwnerTitle");
            this.toolTip.SetToolTip(this.m_btnReauthorize, ResourceManager.Instance.GetString("SageNetwork.Dashboard.ReAuthBtnTooltip"));
            this.panelHeading.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServicesModule.Title");
            this.lblDataOwner.Text = ResourceManager.Instance.GetString("SageNetwork.Dashboard.DataOwner.Label");
            this.lbl_failed.Text = ResourceManager.Instance.GetString("SageNetwork.Dashboard.SyncFailure.Label");
            this.lbl_succesful.Text = ResourceManager.Instance.GetString("SageNetwork.Dashboard.SyncSuccess.Label");
            this.btn_sync_now.Text = ResourceManager.Instance.GetString("SageNetwork.Dashboard.SyncNow.BtnTitle");
            this.m_linkLblLongSyncReason.Text = ResourceManager.Instance.GetString("SageNetwork.Dashboard.LongSyncReason.Text");
        }

        /// <summary>
        /// Load Connected Services data for display on the page.
        /// </summary>
        private void LoadConnectedServicesData()
        {
            // The button visibility and text fields are set first; the sync panel is prepared last
            // so its visibility is settled before the caller resizes.
            SetChangeAccountOwnerBtnVisibility();
            SetSignInWithDifferentAccountBtnVisibility();
            this.PopulateDataOwnerInfo();
            this.PopulateCloudAccountOwnerInfo();
            this.PopulateLastSageIdLoggedInUser();
            this.PopulateConnectedServiceVersion();
            this.PrepareSyncStatusPanel();
        }

        private void PrepareSyncStatusPanel()
        {
            // When sync is unavailable, the panel is hidden and its status, last sync time and
            // reauthorize button are left as they were.
            if (SageNetworkModel.IsSyncAvailable())
            {
                this.AddSyncStatusPanel();
                this.PopulateSyncStatusInfo();
                this.SetReAuthorizeButtonVisibility();
            }
            else
            {
                this.RemoveSyncStatusPanel();
            }
        }

        private void AddSyncStatusPanel()
        {
            // Only changes Visible when it differs, so repeated refreshes do not touch the
            // control.
            if (!this.m_panelSyncStatus.Visible)
            {
                this.m_panelSyncStatus.Visible = true;
            }
        }

        private void RemoveSyncStatusPanel()
        {
            if (this.m_panelSyncStatus.Visible)
            {
                this.m_panelSyncStatus.Visible = false;
            }
        }

        /// <summary>
        /// Shows the cloud owner email in the Data Owner field.
        /// </summary>
        private void PopulateDataOwnerInfo()
        {
            this.txtDataOwner.Text = CloudServiceModel.GetCloudOwnerEmail();
        }

        /// <summary>
        /// Shows the account owner email in the Account Owner field.
        /// </summary>
        private void PopulateCloudAccountOwnerInfo()
        {
            this.txtAccountOwner.Text = CloudServiceModel.GetAccountOwnerEmail();
        }

        private void PopulateConnectedServiceVersion()
        {
            // Accounts provisioned with V3 show the V3 version string; every other account shows
            // the V4 string.
            if (CloudServiceModel.AccountProvisionedWithV3())
            {
                this.txtConnectedServiceVersion.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.ConnectedServiceVersion_3");
            }
            else
            {
                this.txtConnectedServiceVersion.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.ConnectedServiceVersion_4");
            }
        }
        private void PopulateLastSageIdLoggedInUser()
        {
            // Shows the last user login recorded by CollaborationUtil.
            this.txtCurrentlySignedInAs.Text = CollaborationUtil.Instance.LastUserLogin;
        }

        private void PopulateSyncStatusInfo()
        {
            // Status and time are filled by GetLastSyncInfo through out parameters, so these
            // starting values are overwritten.
            string cloudSyncStatusString = string.Empty;
            DateTime lastSyncTimeStamp = new DateTime();
            SageNetworkModel.GetLastSyncInfo(out cloudSyncStatusString, out lastSyncTimeStamp);

            // DateTime.MinValue stands for no recorded sync and leaves the field empty; any other
            // time is shown in the current culture's default format.
            this.txtLastTimeSynced.Text = lastSyncTimeStamp != DateTime.MinValue ? lastSyncTimeStamp.ToString() : String.Empty;

            // The status string is compared with enum names. Failed shows only the red badge,
            // Completed shows only the green one, and any other value, including an empty string,
            // hides both. The two badges sit at the same spot, so at most one is ever visible.
            if (cloudSyncStatusString == SyncStatus.Failed.ToString())
            {
                this.lbl_succesful.Visible = false;
                this.lbl_failed.Visible = true;
            }
            else if (cloudSyncStatusString == SyncStatus.Completed.ToString())
            {
                this.lbl_succesful.Visible = true;
                this.lbl_failed.Visible = false;
            }
            else
            {
                this.lbl_succesful.Visible = false;
                this.lbl_failed.Visible = false;
            }
        }

        private void SetReAuthorizeButtonVisibility()
        {
            // The Re-Authorize button appears only while the network model reports that
            // reauthorization is required.
            if (SageNetworkModel.IsSageNetworkReAuthorizationRequired())
            {
                this.m_btnReauthorize.Visible = true;
            }
            else
            {
                this.m_btnReauthorize.Visible = false;
            }
        }

        private void ShowDialog(String message, MessageBoxIcon icon)
        {
            // Modal message box owned by this module with a single OK button.
            ZenvatoMessageBox.Show(this, 0, message, icon, MessageBoxExButtons.OK);
        }

        #region Private Methods

        /// <summary>
        /// Automatically resizes the module vertically when anything changes to ensure that it can display as more or as less 
        /// information as needed. This is important to maintain the proper look of the module.
        /// </summary>
        protected void ResizeModuleVertically()
        {
            // The old minimum size is captured so the change event fires only when the minimum
            // height actually changes. Example: a 36-pixel heading plus 8 gives 44, adding the
            // 258-pixel info panel plus 8 gives 310, and a visible 158-pixel sync panel plus 8
            // brings the total to 476; with the sync panel hidden the height stays 310.
            Size oldSize = this.MinModuleSize;

            // Start with the heading, which should always be visible.
            int newHeight = panelHeading.Height + GROUP_BOX_VERTICAL_GAP;

            // We just use the default initial size for each group panel and
            // then add on any extra height from panelSyncStatus if it is
            // actually being displayed.
            newHeight += m_panelOwnInformation.Height + GROUP_BOX_VERTICAL_GAP;

            if (m_panelSyncStatus.Visible)
            {
                newHeight += m_panelSyncStatus.Height + GROUP_BOX_VERTICAL_GAP;
            }

            // apply any changes
            MinModuleSize = new Size(MinModuleSize.Width, newHeight);
            // The width is kept, and both the minimum size and the actual size take the new
            // height.
            this.Size = new Size(this.Width, newHeight);

            if (oldSize != this.MinModuleSize)
            {
                // Lets the containing dashboard react to the changed height limit.
                this.OnVerticalSizeLimitChange(EventArgs.Empty);
            }
        }

        #endregion Private Methods

        #region Event Handling
        /// <summary>
        /// Handles the button click for Sign in With a Different Account.
        /// </summary>
        /// <param name="sender">The sending control.</param>
        /// <param name="e">The arguments.</param>
        private void m_btnSignInWithDifferentAccount_Click(object sender, EventArgs e)
        {
            // The button is hidden while UseSageAccountLogin is true, so the refresh branch runs
            // only if that preference changed after the last load. Otherwise a sign-out command is
            // posted to the main window.
            CloudOnboardingSystemPreferences prefs = new CloudOnboardingSystemPreferences();
            if (prefs.UseSageAccountLogin)
            {
                this.RefreshModuleInternal();
            }
            else
            {
                // PostMessage queues the command and returns without waiting for the main window
                // to handle it.
                Win32.PostMessage(ApplicationSession.MainWindow.Handle, WM_COMMAND, CMD_SIGN_OUT, 0);
            }
        }

        private void m_btnReauthorize_Click(object sender, EventArgs e)
        {
            // Passing true triggers reauthorization. On success the module is refreshed before the
            // message is shown, so the button and sync status already reflect the new state.
            if (SageNetworkModel.ReauthorizeIfNeeded(true))
            {
                this.RefreshModuleInternal();
                ShowDialog(ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.ReauthorizationSuccessful.Message"), MessageBoxIcon.Information);
            }
            else
            {
                ShowDialog(ResourceManager.Instance.GetString("Company.NavAid.ConnectedServices.ReauthorizationFailed.Message"), MessageBoxIcon.Warning);
            }
        }

        private void m_linkLblLongSyncReason_Click(object sender, EventArgs e)
        {
            // The link target comes from resources rather than from the label.
            WebUtility.LaunchURL(ResourceManager.Instance.GetString("SageNetwork.Dashboard.LongSyncReason.URL"));
        }

        private void btn_sync_now_Click(object sender, EventArgs e)
        {
            // Only posts the sync command; the module's status display updates on a later refresh,
            // not here.
            Win32.PostMessage(ApplicationSession.MainWindow.Handle, WM_COMMAND, CMD_CLOUD_SERVICES_SYNC_NOW, 0);
        }

        private void btn_sync_settings_Click(object sender, EventArgs e)
        {
            // Asks the main window to open its sync settings through the posted command.
            Win32.PostMessage(ApplicationSession.MainWindow.Handle, WM_COMMAND, CMD_CLOUD_SERVICES_SYNC_SETTINGS, 0);
        }

        private void btn_view_sync_log_Click(object sender, EventArgs e)
        {
            // Opens the sync log file in Notepad.
            DashUtil.OpenInNotepad(SageNetworkModel.SyncLogFilePath);
        }

        private void BtnChangeAccountOwner_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and the module refreshes after it closes whatever its result;
            // the using block disposes the form afterward.
            using (ChangeAccountOwnerDialog form = new ChangeAccountOwnerDialog())
            {
                form.ShowDialog();
                RefreshModuleInternal();
            }
        }

        /// <summary>
        /// Sets the visibility of ALA Change Owner button when company is created or opened.
        /// </summary>
        private void SetChangeAccountOwnerBtnVisibility()
        {
            // The change-owner button is shown only when the cloud service configuration enables
            // ALA support.
            if (!CloudServiceConfigFile.Instance.IsALASupportEnabled())
            {
                this.m_btnChangeAccountOwner.Visible = false;
            }
            else
            {
                this.m_btnChangeAccountOwner.Visible = true;
            }
        }

        /// <summary>
        /// Sets the visibility of the Sign in with a different account button based on the state of the application.
        /// </summary>
        private void SetSignInWithDifferentAccountBtnVisibility()
        {
            CloudOnboardingSystemPreferences prefs = new CloudOnboardingSystemPreferences();
            // Hidden when Sage account login is in use; m_btnSignInWithDifferentAccount_Click
            // relies on this.
            m_btnSignInWithDifferentAccount.Visible = !prefs.UseSageAccountLogin;
        }
        #endregion Event Handling

        #region Expiration Related
        private void EntitlementService_EntitlementRefreshAndFetchTriggered()
        {
            // Adds the sync panel to the controls the indicator disables, disables them, attaches
            // the indicator to this module and shows it above the other controls while the update
            // runs.
            m_waitIndicator.EnabledControls.Add(m_panelSyncStatus);
            m_waitIndicator.EnableDisableControls(false);
            m_waitIndicator.Parent = this;
            m_waitIndicator.Start();
            m_waitIndicator.BringToFront();
            // RunWorkerAsync throws if the worker is already running, so a second trigger during
            // an update restarts the indicator but starts no new run.
            if (!m_backgroundWorker.IsBusy)
            {
                m_backgroundWorker.RunWorkerAsync();
            }
        }

        private void UpdateSubscriptionsWork(Object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, so it must not touch any controls.
            ConnectedBridgeUtil.UpdateSNSubscriptions(true);
        }

        private void M_backgroundWorker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            // In a WinForms app, RunWorkerCompleted is raised on the UI thread that started the
            // worker, so the indicator can be stopped here directly.
            m_waitIndicator.Stop();
        }
        #endregion
    }
}
