/*
 * A dialog that links one ledger account to an account fetched from a remote service through the
 * supplied OAuth object. On load it downloads the remote account list into AcctKeyList and shows
 * only the names in the combo box. The map button finds the chosen name in that list and checks
 * both sides for an existing mapping. If neither side is mapped, it saves a new BelviVanAcntIDMap
 * and closes. Any failure is logged and shown in place through OnMapFailed, and the dialog stays
 * open.
 */
namespace Sage.Zenvato.BelviVan.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using Sage.Zenvato.UI;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain;
    using Sage.Zenvato.BelviVan.BusinessLogic;
    using Sage.Zenvato.BelviVan.DataTypes;
    using Sage.Zenvato.BelviVan.Sync;
    using Sage.Zenvato.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;
    using Sage.Zenvato.Common;


    /// <summary>
    /// Links one ledger account (S50Account) to an account downloaded through OAuth, saving the
    /// pair as a BelviVanAcntIDMap.
    /// </summary>
    public class S1AccountMappingDialog : ZenvatoDialog
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it was created.
        /// </summary>
        private IContainer components;
        private SageTextBox m_InformationTextBox;
        private SageLabel m_comboBoxLabel;
        private SageLabel m_SeparatorLine;
        private SageButton m_MapButton;
        private SageButton m_cancelButton;
        private LinkLabel m_HelpLink;
        private PictureBox m_mapAccountImage;
        /// <summary>
        /// Holds account names only, so a selection is traced back to its BelviVanKeyInfo by
        /// matching the name.
        /// </summary>
        private SageComboBox m_cbAccounts;

        /// <summary>
        /// Initializes a new instance of the <see cref="S1AccountMappingDialog"/> class.
        /// </summary>
        public S1AccountMappingDialog(MiniAccount s50Acct, BelviVanOAuth oauth)
        {
            // Controls are built first; both values must be set before OnLoad runs, because it
            // reads them.
            this.InitializeComponent();
            this.S50Account = s50Acct;
            this.OAuth = oauth;
        }

        /// <summary>
        /// Gets or sets the S1 acct key list.
        /// </summary>
        /// <value>The S1 acct key list.</value>
        public List<BelviVanKeyInfo> AcctKeyList { get; set; }

        /// <summary>
        /// Gets or sets the S50 acct.
        /// </summary>
        /// <value>The S50 acct.</value>
        public MiniAccount S50Account { get; set; }

        /// <summary>
        /// Gets or sets the OAuth.
        /// </summary>
        /// <value>The OAuth.</value>
        public BelviVanOAuth OAuth { get; set; }

        #region protected methods

        /// <summary>
        /// Sets the captions, then downloads the remote accounts that fill the combo box.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Text = ResourceManager.Instance.GetString("BelviVan.AccountMappingUI.Title");

            // The localized template receives the ledger account's description as argument 0 and
            // its ID as argument 1.
            this.m_InformationTextBox.Text = string.Format(ResourceManager.Instance.GetString("BelviVan.S1AccountMappingUI.Information"), this.S50Account.Description, this.S50Account.ID);
            this.m_comboBoxLabel.Text = ResourceManager.Instance.GetString("BelviVan.S1AccountMappingUI.ComboBoxLabel");

            // The error icon stays hidden until OnMapFailed shows it.
            this.m_mapAccountImage.Hide();

            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Download all accounts from BelviVan
                SyncAccount syncAcount = new SyncAccount(this.OAuth);
                // Downloading runs on the UI thread while the form loads, so the wait cursor is set
                // before it and restored after; an exception here leaves the list empty.
                this.AcctKeyList = syncAcount.DownloadAllList();
                // Each name is kept in list order, so the combo index matches the AcctKeyList
                // index.
                this.m_cbAccounts.DataSource = (from acct in this.AcctKeyList select acct.Name).ToList();
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.MultiEntity, string.Format("BelviVan.S1AccountMappingUI.DownloadError: \n{0}", ex.ToString()));
                // An empty list keeps later lookups off null; a map click then finds no match and
                // reports failure.
                this.AcctKeyList = new List<BelviVanKeyInfo>();
                this.OnMapFailed();
            }
            finally
            {
                Cursor.Current = cur;
            }
        }

        /// <summary>
        /// Standard designer dispose pattern: managed components go only on explicit disposal, then
        /// the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion protected methods

        #region private methods

        private void m_HelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a URL read from resources; no local state is touched.
            WebUtility.LaunchURL(ResourceManager.Instance.GetString("BelviVan.Error.URLs.MapAccountError"));
        }

        /// <summary>
        /// Validates and saves the mapping; the dialog closes only after a successful save.
        /// </summary>
        private void m_MapButton_Click(object sender, EventArgs e)
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // First() throws when no name matches, for example with an empty list, and the
                // outer catch turns that into OnMapFailed. If names are duplicated, the earliest
                // entry wins.
                BelviVanKeyInfo s1Account = AcctKeyList.Where(info => info.Name == this.m_cbAccounts.Text).First();

                // Stops one remote account from being linked to two ledger accounts.
                if (BelviVanAcntIDMap.DoesBelviVanAcntIDMapExist(s1Account.GUID))
                {
                    ZenvatoMessageBox.Show(this, 0, String.Format(ResourceManager.Instance.GetString("BelviVan.S1AccountMappingDialog.AlreadyMatchedMessage"), s1Account.Name), MessageBoxIcon.Error, MessageBoxExButtons.OK);
                }
                else
                {
                    BelviVanAcntIDMap s1AcntMap = null;

                    // Any exception from the load is swallowed, so a failed lookup is treated the
                    // same as no mapping.
                    try
                    {
                        s1AcntMap = BelviVanAcntIDMap.LoadByAccountID(this.S50Account.Guid);
                    }
                    catch
                    {
                    }
                    // Saves only when the ledger account has no mapping yet; an existing map is
                    // never overwritten here.
                    if (s1AcntMap == null)
                    {
                        s1AcntMap = new BelviVanAcntIDMap();
                        s1AcntMap.BelviVanAcntID = s1Account.GUID;
                        s1AcntMap.AccountID = this.S50Account.Guid;
                        s1AcntMap.Save();
                        Close();
                    }
                    else
                    {
                        // Reaching here means the ledger account is already linked; this is
                        // logged, not shown as a message box.
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.MultiEntity, "BelviVan.S1AccountMappingUI.MapError: A mapping exists unexpectedly.");
                        this.OnMapFailed();
                    }
                }
            }
            #region exception handling
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.MultiEntity, string.Format("BelviVan.S1AccountMappingUI.MapError: \n{0}", ex.ToString()));
                this.OnMapFailed();
            }
            finally
            {
                // Restores the cursor whether the save succeeded, was refused or threw.
                Cursor.Current = cur;
            } 
            #endregion
        }

        #endregion private methods

        #region helper functions

        /// <summary>
        /// Called when [map failed].
        /// </summary>
        private void OnMapFailed()
        {
            this.m_mapAccountImage.Show();
            this.m_mapAccountImage.Image = Sage.Zenvato.BelviVan.Properties.Images.icon_error;
            this.m_InformationTextBox.Text = ResourceManager.Instance.GetString("BelviVan.S1AccountMappingUI.Error");
            // Forces a repaint right away, because the caller may still be busy on the UI thread.
            this.Refresh();
        }

        #endregion helper functions

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout code. m_advisorNotificationIcon comes from the base dialog. Each
        /// SetChildIndex(…, 0) moves a control to the front, so the advisor icon, set last, ends up
        /// on top.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            this.m_InformationTextBox = new SageTextBox();
            this.m_comboBoxLabel = new SageLabel();
            this.m_SeparatorLine = new SageLabel();
            this.m_MapButton = new SageButton();
            this.m_cancelButton = new SageButton();
            this.m_HelpLink = new LinkLabel();
            this.m_mapAccountImage = new PictureBox();
            this.m_cbAccounts = new SageComboBox();
            ((ISupportInitialize)(this.m_mapAccountImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new Point(328, 31);
            this.m_advisorNotificationIcon.Size = new Size(16, 15);
            // 
            // m_InformationTextBox
            // 
            this.m_InformationTextBox.BackColor = SystemColors.Menu;
            this.m_InformationTextBox.BorderStyle = BorderStyle.None;
            this.m_InformationTextBox.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_InformationTextBox.IsHostModal = false;
            this.m_InformationTextBox.Location = new Point(36, 13);
            this.m_InformationTextBox.Multiline = true;
            this.m_InformationTextBox.Name = "m_InformationTextBox";
            this.m_InformationTextBox.OverridesAutomationID = "m_InformationTextBox";
            this.m_InformationTextBox.OverridesAutomationName = null;
            this.m_InformationTextBox.PromptColor = SystemColors.ControlText;
            this.m_InformationTextBox.PromptStyle = PromptVisibilityStyle.ShowWhenEmpty;
            this.m_InformationTextBox.Size = new Size(378, 54);
            this.m_InformationTextBox.TabIndex = 0;
            this.m_InformationTextBox.TabStop = false;
            this.m_InformationTextBox.Text = "<Display Sage 50 account ID and error messages xxxxxxxxxxxxxxxx xxxxxxxxxxxxxxxxxxxxxxxx, and ask users to pick a Sage Business Cloud Accounting account from the dropdown below>";
            // 
            // m_comboBoxLabel
            // 
            this.m_comboBoxLabel.AutoSize = true;
            this.m_comboBoxLabel.BackColor = Color.Transparent;
            this.m_comboBoxLabel.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "Sage Business Cloud Accounting account:";
            this.m_comboBoxLabel.HotSpots = new HotSpotInfo[] { hotSpotInfo1 };
            this.m_comboBoxLabel.Location = new Point(36, 87);
            this.m_comboBoxLabel.Name = "m_comboBoxLabel";
            this.m_comboBoxLabel.Size = new Size(245, 16);
            this.m_comboBoxLabel.StatusString = null;
            this.m_comboBoxLabel.TabIndex = 1;
            // 
            // m_SeparatorLine
            // 
            this.m_SeparatorLine.BackColor = Color.Black;
            this.m_SeparatorLine.BorderStyle = BorderStyle.FixedSingle;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "";
            this.m_SeparatorLine.HotSpots = new HotSpotInfo[] { hotSpotInfo2 };
            this.m_SeparatorLine.Location = new Point(0, 141);
            this.m_SeparatorLine.Name = "m_SeparatorLine";
            this.m_SeparatorLine.Size = new Size(638, 1);
            this.m_SeparatorLine.StatusString = null;
            this.m_SeparatorLine.TabIndex = 3;
            // 
            // m_MapButton
            // 
            this.m_MapButton.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_MapButton.Location = new Point(311, 154);
            this.m_MapButton.Name = "m_MapButton";
            this.m_MapButton.OverridesAutomationID = null;
            this.m_MapButton.OverridesAutomationName = null;
            this.m_MapButton.Size = new Size(111, 30);
            this.m_MapButton.TabIndex = 5;
            this.m_MapButton.Text = "OK";
            this.m_MapButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.m_MapButton.UseVisualStyleBackColor = true;
            this.m_MapButton.Click += new EventHandler(this.m_MapButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_cancelButton.Location = new Point(431, 154);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.OverridesAutomationID = null;
            this.m_cancelButton.OverridesAutomationName = null;
            this.m_cancelButton.Size = new Size(107, 30);
            this.m_cancelButton.TabIndex = 6;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_HelpLink
            // 
            this.m_HelpLink.AutoSize = true;
            this.m_HelpLink.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_HelpLink.Location = new Point(24, 161);
            this.m_HelpLink.Name = "m_HelpLink";
            this.m_HelpLink.Size = new Size(33, 16);
            this.m_HelpLink.TabIndex = 7;
            this.m_HelpLink.TabStop = true;
            this.m_HelpLink.Text = "Help";
            this.m_HelpLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_HelpLink_LinkClicked);
            // 
            // m_mapAccountImage
            // 
            this.m_mapAccountImage.Location = new Point(12, 13);
            this.m_mapAccountImage.Name = "m_mapAccountImage";
            this.m_mapAccountImage.Size = new Size(18, 21);
            this.m_mapAccountImage.TabIndex = 9;
            this.m_mapAccountImage.TabStop = false;
            // 
            // m_cbAccounts
            // 
            this.m_cbAccounts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cbAccounts.FormattingEnabled = true;
            this.m_cbAccounts.Location = new Point(280, 85);
            this.m_cbAccounts.Name = "m_cbAccounts";
            this.m_cbAccounts.Prompt = null;
            this.m_cbAccounts.Size = new Size(258, 23);
            this.m_cbAccounts.TabIndex = 10;
            // 
            // S1AccountMappingDialog
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(573, 201);
            this.Controls.Add(this.m_cbAccounts);
            this.Controls.Add(this.m_mapAccountImage);
            this.Controls.Add(this.m_HelpLink);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_MapButton);
            this.Controls.Add(this.m_SeparatorLine);
            this.Controls.Add(this.m_comboBoxLabel);
            this.Controls.Add(this.m_InformationTextBox);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "S1AccountMappingDialog";
            this.ShowIcon = false;
            this.Text = "Mobile Invoicing - Account Matching";
            this.Controls.SetChildIndex(this.m_InformationTextBox, 0);
            this.Controls.SetChildIndex(this.m_comboBoxLabel, 0);
            this.Controls.SetChildIndex(this.m_SeparatorLine, 0);
            this.Controls.SetChildIndex(this.m_MapButton, 0);
            this.Controls.SetChildIndex(this.m_cancelButton, 0);
            this.Controls.SetChildIndex(this.m_HelpLink, 0);
            this.Controls.SetChildIndex(this.m_mapAccountImage, 0);
            this.Controls.SetChildIndex(this.m_cbAccounts, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((ISupportInitialize)(this.m_mapAccountImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
