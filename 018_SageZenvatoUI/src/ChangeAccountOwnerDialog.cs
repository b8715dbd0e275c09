/*
 * Shows a modal, fixed-size dialog that guides the user through changing the account owner. One
 * link and one button open web pages, and a second button re-syncs the owner from the cloud
 * service. The constructor builds the controls first and then fills each label, button and the
 * link's hot spot from localized resources, because the designer leaves them all as placeholder
 * text. The portal button chooses a URL resource by an environment index read from configuration
 * and formats the company's cloud business id into it. The refresh button runs the sync off the UI
 * thread and keeps Close disabled until the result message is shown.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.ConnectedBridge.OrgService;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI.Dashboard.CustomControls;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI
{
    public class ChangeAccountOwnerDialog : ZenvatoDialog
    {
        /// <summary>
        /// Id given to the single hot spot built in InitializeComponent;
        /// ManageAccountAccessHotSpotClicked compares against the same constant, so a link with any
        /// other id does nothing.
        /// </summary>
        private const String LINK_MANAGEACCOUNTACCESS_ID               = "m_linkManageAccountAccess";
        private const String CLOUD_SERVICE_ENVIRONMENT_KEY             = "CloudServiceEnv";
        /// <summary>
        /// Resource keys indexed by the environment value from configuration: index 0 selects the
        /// production URL and indexes 1 to 4 the staging URL. The array length is passed to
        /// GetEnvironment along with the config key.
        /// </summary>
        private static readonly String[] ACCOUNT_ACCESS_PORTAL_URL = { "ChangeAccountOwner.OpenAccountAccessPortal.Production.URL",
                                                                       "ChangeAccountOwner.OpenAccountAccessPortal.Staging.URL",
                                                                       "ChangeAccountOwner.OpenAccountAccessPortal.Staging.URL",
                                                                       "ChangeAccountOwner.OpenAccountAccessPortal.Staging.URL",
                                                                       "ChangeAccountOwner.OpenAccountAccessPortal.Staging.URL",
                                                                     };



        /// <summary>
        /// Private member variables
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label                        lblIntroInstruction;
        private Button                       m_btnClose;
        private Label                        lblStep2Instruction;
        private Button                       m_btnOpenAccountAccessPortal;
        private Button                       m_btnRefreshAccountOwner;
        private Label                        lblFinalInstruction;
        private FlowLine                     m_flowLine;
        private Label                        lblStep1InstructionText;
        private ZenvatoLabel               lblStep1InstructionLink;

        public ChangeAccountOwnerDialog()
        {
            InitializeComponent();

            InitializeTextResources();
        }
        private void InitializeTextResources()
        {
            Text = ResourceManager.Instance.GetString("ChangeAccountOwnerTitle");
            lblIntroInstruction.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.IntroInstruction.Text");

            lblStep1InstructionText.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.Step1Instruction.Text");
            // HotSpots[0] is the one hot spot created in InitializeComponent, so this must run
            // after it; Refresh redraws the label with the new link text.
            lblStep1InstructionLink.HotSpots[0].Value = ResourceManager.Instance.GetString("ChangeAccountOwner.Step1Instruction.Link");
            lblStep1InstructionLink.Refresh();

            lblStep2Instruction.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.Step2Instruction.Text");
            m_btnOpenAccountAccessPortal.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.OpenManageAccountAccessPortalBtnTitle");
            m_btnRefreshAccountOwner.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.RefreshAccountOwnerBtnTitle");
            m_btnClose.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.CloseBtnTitle");

            lblFinalInstruction.Text = ResourceManager.Instance.GetString("ChangeAccountOwner.FinalInstruction.Text");

            Refresh();
        }

        private void ManageAccountAccessHotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            if (e.HotSpotId == LINK_MANAGEACCOUNTACCESS_ID)
            {
                // The page opened comes from its own resource key, not from the hot spot's Value
                // set in InitializeTextResources.
                string productionManageAccountAccessURL = ResourceManager.Instance.GetString("ChangeAccountOwner.ManageAccountAccessURL");
                WebUtility.LaunchURL(productionManageAccountAccessURL);
            }
        }
        private void BtnOpenAccountAccessPortal_Click(object sender, EventArgs e)
        {
            try
            {
                // The returned value indexes ACCOUNT_ACCESS_PORTAL_URL, so 0 opens the production
                // key's URL. An index outside 0 to 4 or a failing format throws and is only
                // logged, which leaves the dialog open with no page launched.
                int envValue = AppConfigAccessor.GetEnvironment(ACCOUNT_ACCESS_PORTAL_URL.Length, CLOUD_SERVICE_ENVIRONMENT_KEY);
                WebUtility.LaunchURL(string.Format(ResourceManager.Instance.GetString(ACCOUNT_ACCESS_PORTAL_URL[envValue]), Company.Instance.CloudBusinessId));
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.PTWFiscalPeriod, string.Format("Error launching account access portal url: \n{0}", ex.ToString()));
            }
        }
        private async void BtnRefreshAccountOwner_Click(object sender, EventArgs e)
        {
            // Close stays disabled while the sync runs, so the dialog cannot be dismissed before
            // it reports the result.
            m_btnClose.Enabled = false;

            bool isSyncSuccessful = false;

            try
            {
                // SyncAccountOwner runs on a thread-pool thread so the dialog keeps painting; the
                // await resumes on the UI thread, where the message box and control changes below
                // run.
                isSyncSuccessful = await Task.Run(() => Sage.Zenvato.ConnectedBridge.OrgService.OrgService.Instance.SyncAccountOwner());
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.PTWCollaboration, "ChangeAccountOwner - BtnRefreshAccountOwner_Click: Exception:\n{0}", ex.ToString());
            }
            finally
            {
                // A thrown exception leaves isSyncSuccessful false, so both a sync that throws and
                // one that returns false show the failure message.
                if (isSyncSuccessful)
                {
                    ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("ChangeAccountOwner.SyncAccountOwnerSuccessful.Message"), MessageBoxIcon.Asterisk, MessageBoxExButtons.OK);
                }
                else
                {
                    ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("ChangeAccountOwner.SyncAccountOwnerFailed.Message"), MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                }

                // Re-enable only after messageBox appears.
                m_btnClose.Enabled = true;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-generated layout; m_advisorNotificationIcon belongs to the base dialog.
        /// ControlBox is off, so the title bar has no close box, and m_btnClose's DialogResult.OK
        /// closes the modal dialog.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            lblIntroInstruction = new Label();
            m_btnClose = new Button();
            lblStep2Instruction = new Label();
            m_btnOpenAccountAccessPortal = new Button();
            m_btnRefreshAccountOwner = new Button();
            lblFinalInstruction = new Label();
            m_flowLine = new FlowLine();
            lblStep1InstructionText = new Label();
            lblStep1InstructionLink = new ZenvatoLabel();
            SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_advisorNotificationIcon.Location = new System.Drawing.Point(260, 31);
            m_advisorNotificationIcon.OnModalWindow = true;
            // 
            // lblIntroInstruction
            // 
            lblIntroInstruction.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblIntroInstruction.Location = new System.Drawing.Point(14, 16);
            lblIntroInstruction.Name = "lblIntroInstruction";
            lblIntroInstruction.Size = new System.Drawing.Size(369, 24);
            lblIntroInstruction.TabIndex = 0;
            lblIntroInstruction.Text = "<None>";
            // 
            // m_btnClose
            // 
            m_btnClose.DialogResult = DialogResult.OK;
            m_btnClose.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            m_btnClose.Location = new System.Drawing.Point(364, 304);
            m_btnClose.Name = "m_btnClose";
            m_btnClose.Size = new System.Drawing.Size(99, 32);
            m_btnClose.TabIndex = 6;
            m_btnClose.Text = "<None>";
            m_btnClose.UseVisualStyleBackColor = true;
            // 
            // lblStep2Instruction
            // 
            lblStep2Instruction.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblStep2Instruction.Location = new System.Drawing.Point(22, 142);
            lblStep2Instruction.Name = "lblStep2Instruction";
            lblStep2Instruction.Size = new System.Drawing.Size(444, 37);
            lblStep2Instruction.TabIndex = 3;
            lblStep2Instruction.Text = "<None>";
            // 
            // m_btnOpenAccountAccessPortal
            // 
            m_btnOpenAccountAccessPortal.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            m_btnOpenAccountAccessPortal.Location = new System.Drawing.Point(38, 92);
            m_btnOpenAccountAccessPortal.Name = "m_btnOpenAccountAccessPortal";
            m_btnOpenAccountAccessPortal.Size = new System.Drawing.Size(267, 30);
            m_btnOpenAccountAccessPortal.TabIndex = 2;
            m_btnOpenAccountAccessPortal.Text = "<None>";
            m_btnOpenAccountAccessPortal.UseVisualStyleBackColor = true;
            m_btnOpenAccountAccessPortal.Click += new EventHandler(BtnOpenAccountAccessPortal_Click);
            // 
            // m_btnRefreshAccountOwner
            // 
            m_btnRefreshAccountOwner.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            m_btnRefreshAccountOwner.Location = new System.Drawing.Point(38, 187);
            m_btnRefreshAccountOwner.Name = "m_btnRefreshAccountOwner";
            m_btnRefreshAccountOwner.Size = new System.Drawing.Size(185, 32);
            m_btnRefreshAccountOwner.TabIndex = 4;
            m_btnRefreshAccountOwner.Text = "<None>";
            m_btnRefreshAccountOwner.UseVisualStyleBackColor = true;
            m_btnRefreshAccountOwner.Click += new EventHandler(BtnRefreshAccountOwner_Click);
            // 
            // lblFinalInstruction
            // 
            lblFinalInstruction.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblFinalInstruction.Location = new System.Drawing.Point(14, 237);
            lblFinalInstruction.Name = "lblFinalInstruction";
            lblFinalInstruction.Size = new System.Drawing.Size(452, 43);
            lblFinalInstruction.TabIndex = 5;
            lblFinalInstruction.Text = "<None>";
            // 
            // m_flowLine
            // 
            m_flowLine.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            m_flowLine.ArrowOnEnd = false;
            m_flowLine.ArrowSize = 1;
            m_flowLine.BackColor = System.Drawing.SystemColors.Control;
            m_flowLine.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            m_flowLine.Horizontal = true;
            m_flowLine.LineWidth = 1;
            m_flowLine.Location = new System.Drawing.Point(14, 283);
            m_flowLine.Name = "m_flowLine";
            m_flowLine.Size = new System.Drawing.Size(449, 4);
            m_flowLine.TabIndex = 23;
            m_flowLine.TabStop = false;
            m_flowLine.Text = "flowLine1";
            // 
            // lblStep1InstructionText
            // 
            lblStep1InstructionText.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblStep1InstructionText.Location = new System.Drawing.Point(22, 50);
            lblStep1InstructionText.Name = "lblStep1InstructionText";
            lblStep1InstructionText.Size = new System.Drawing.Size(444, 39);
            lblStep1InstructionText.TabIndex = 24;
            lblStep1InstructionText.Text = "<None>";
            // 
            // lblStep1InstructionLink
            // 
            lblStep1InstructionLink.BackColor = System.Drawing.Color.Transparent;
            lblStep1InstructionLink.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo1.Color = "SeaGreen";
            hotSpotInfo1.EnableTextClickEvents = true;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = LINK_MANAGEACCOUNTACCESS_ID;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.URL;
            hotSpotInfo1.Value = "<None>";
            lblStep1InstructionLink.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo1 };
            lblStep1InstructionLink.Location = new System.Drawing.Point(184, 67);
            lblStep1InstructionLink.Name = "lblStep1InstructionLink";
            lblStep1InstructionLink.Size = new System.Drawing.Size(174, 18);
            lblStep1InstructionLink.StatusString = null;
            lblStep1InstructionLink.TabIndex = 26;
            lblStep1InstructionLink.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(ManageAccountAccessHotSpotClicked);
            // 
            // ChangeAccountOwnerDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(478, 354);
            ControlBox = false;
            Controls.Add(lblStep1InstructionLink);
            Controls.Add(lblStep1InstructionText);
            Controls.Add(m_flowLine);
            Controls.Add(lblFinalInstruction);
            Controls.Add(m_btnRefreshAccountOwner);
            Controls.Add(m_btnOpenAccountAccessPortal);
            Controls.Add(lblStep2Instruction);
            Controls.Add(m_btnClose);
            Controls.Add(lblIntroInstruction);
            Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IsModal = true;
            Name = "ChangeAccountOwnerDialog";
            Text = "<None>";
            Controls.SetChildIndex(lblIntroInstruction, 0);
            Controls.SetChildIndex(m_btnClose, 0);
            Controls.SetChildIndex(lblStep2Instruction, 0);
            Controls.SetChildIndex(m_btnOpenAccountAccessPortal, 0);
            Controls.SetChildIndex(m_btnRefreshAccountOwner, 0);
            Controls.SetChildIndex(lblFinalInstruction, 0);
            Controls.SetChildIndex(m_flowLine, 0);
            Controls.SetChildIndex(lblStep1InstructionText, 0);
            Controls.SetChildIndex(lblStep1InstructionLink, 0);
            Controls.SetChildIndex(m_advisorNotificationIcon, 0);
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
