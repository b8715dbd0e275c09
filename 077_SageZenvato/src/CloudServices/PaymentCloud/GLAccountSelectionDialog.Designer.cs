using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Common.Filter;
using AccountProperty = Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    public class GLAccountSelectionDialog : ZenvatoDialog
    {
        #region Constructors

        public GLAccountSelectionDialog()
        {
            InitializeComponent();
            this.InitializeEmbeddedHelpToolTips();
            this.ApplyMetroStyleToChildren();
        }

        #endregion

        #region Privates

        private PaymentSystemPreferences m_paymentPrefs;

        //Property
        //Returns PaymentSystemPreferences, which holds the fee account record number
        private PaymentSystemPreferences PaymentSysPrefs
        {
            //gets the PaymentSystemPreferences
            get
            {
                if (m_paymentPrefs == null)
                    (m_paymentPrefs) = new PaymentSystemPreferences();
                return m_paymentPrefs;
            }
        }

        #endregion

        #region Protected Methods

        //Method
        //OnLoad - user is just beginning to interact with the dialog box
        protected override void OnLoad(EventArgs e)
        {
            Cursor originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                base.OnLoad(e);

                //sets titles of dialog
                this.Text = ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Title");
                m_infoLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.InfoLabel");
                m_saveButton.Text = ResourceManager.Instance.GetString("BaseFormFileSave");
                m_feeAcctLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.FeeAccountLabel");
                m_paymentAcctLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.DefaultAcctLabel");

                m_defaultCashAcctLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.DefaultAcct");
                m_defaultCashAcctLabel.Refresh();

                //Gets the fee account number from the System Preferences
                if (RecordNumberIDConverter.GetIDStatus(PaymentSysPrefs.FeesAccountRecordNumber) == IDStatus.Valid)
                {
                    //Shows the fee account number
                    m_acctSDEControl.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(PaymentSysPrefs.FeesAccountRecordNumber, string.Empty);
                }
                else
                {
                    //Shows the default purchase account number
                    m_acctSDEControl.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(APDefaults.Instance.DefPurcAcctRecNum, string.Empty);
                }

                //sets up the SDE account control
                MiniAccountList miniAccountList = new MiniAccountList(true, false);
                PropertyFilter filter = new PropertyFilter();
                filter.SetComparisonData(AccountProperty.AccountType, AccountType.Cash);
                filter.Comparison = Sage.Zenvato.Common.Filter.PropertyFilter.ComparisonOperator.EqualTo;
                miniAccountList.Filter = filter;
                m_acctSDEControl.DataSource = miniAccountList;
            }
            finally
            {
                Cursor.Current = originalCursor;
            }
        }

        //Method
        //Initializes the tool tips for the dialog
        protected virtual void InitializeEmbeddedHelpToolTips()
        {
            m_toolTipCtrlEmbeddedHelp.Parent = this;
            m_toolTipCtrlEmbeddedHelp.ContentProvider = new EmbeddedHelpTextProvider();
        }

        #endregion

        #region Private/Protected Methods

        //Method
        //When user clicks Save button on dialog
        private void m_saveButton_Click(object sender, System.EventArgs e)
        {
            //Checks the ID to make sure it is valid
            int recordNum = RecordNumberIDConverter.IDToRecordNumber<MiniAccount>(m_acctSDEControl.Text);
            if (RecordNumberIDConverter.GetIDStatus(recordNum) == IDStatus.Valid)
            {
                //Sets the fee account number in the System Preferences
                PaymentSysPrefs.Clear();
                PaymentSysPrefs.FeesAccountRecordNumber = recordNum;
                PaymentSysPrefs.Save();
                PaymentSysPrefs.Clear();

                Close();
            }
            else
            {
                //If there is an error, shows a warning and keeps the dialog open
                this.DialogResult = DialogResult.None;
                string warning = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.WarningAcctNotSelected");
                ZenvatoMessageBox.Show(this, 0, warning, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                m_toolTipCtrlEmbeddedHelp.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_infoLabel = new System.Windows.Forms.Label();
            this.m_divider = new System.Windows.Forms.Label();
            this.m_feeAcctLabel = new System.Windows.Forms.Label();
            this.m_paymentAcctLabel = new System.Windows.Forms.Label();
            this.m_defaultCashAcctLabel = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_toolTipCtrlEmbeddedHelp = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
            this.m_acctSDEControl = new Sage.Zenvato.UI.Controls.AccountSDEControl();
            this.m_saveButton = new Sage.Zenvato.UI.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(133, 31);
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_advisorNotificationIcon, null);
            // 
            // m_infoLabel
            // 
            this.m_infoLabel.Location = new System.Drawing.Point(15, 15);
            this.m_infoLabel.Name = "m_infoLabel";
            this.m_infoLabel.Size = new System.Drawing.Size(330, 43);
            this.m_infoLabel.TabIndex = 2;
            this.m_infoLabel.Text = "Some Text";
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_infoLabel, null);
            // 
            // m_divider
            // 
            this.m_divider.Location = new System.Drawing.Point(0, 150);
            this.m_divider.Name = "m_divider";
            this.m_divider.Size = new System.Drawing.Size(360, 1);
            this.m_divider.TabIndex = 10;
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_divider, null);
            // 
            // m_feeAcctLabel
            // 
            this.m_feeAcctLabel.AutoSize = true;
            this.m_feeAcctLabel.Location = new System.Drawing.Point(30, 105);
            this.m_feeAcctLabel.Name = "m_feeAcctLabel";
            this.m_feeAcctLabel.Size = new System.Drawing.Size(58, 13);
            this.m_feeAcctLabel.TabIndex = 12;
            this.m_feeAcctLabel.Text = "Some Text";
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_feeAcctLabel, null);
            // 
            // m_paymentAcctLabel
            // 
            this.m_paymentAcctLabel.AutoSize = true;
            this.m_paymentAcctLabel.Location = new System.Drawing.Point(30, 70);
            this.m_paymentAcctLabel.Name = "m_paymentAcctLabel";
            this.m_paymentAcctLabel.Size = new System.Drawing.Size(58, 13);
            this.m_paymentAcctLabel.TabIndex = 14;
            this.m_paymentAcctLabel.Text = "Some Text";
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_paymentAcctLabel, null);
            // 
            // m_defaultCashAcctLabel
            // 
            this.m_defaultCashAcctLabel.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo.Color = null;
            hotSpotInfo.HelpId = "PaymentCloud_GLAcctSelectionDialog_DefaultCash";
            hotSpotInfo.HoverColor = null;
            hotSpotInfo.ID = null;
            hotSpotInfo.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Information_Icon;
            hotSpotInfo.Value = "Some Text";
            this.m_defaultCashAcctLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo};
            this.m_defaultCashAcctLabel.Location = new System.Drawing.Point(140, 70);
            this.m_defaultCashAcctLabel.Name = "m_defaultCashAcctLabel";
            this.m_defaultCashAcctLabel.Size = new System.Drawing.Size(205, 18);
            this.m_defaultCashAcctLabel.StatusString = null;
            this.m_defaultCashAcctLabel.TabIndex = 15;
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_defaultCashAcctLabel, null);
            // 
            // m_toolTipCtrlEmbeddedHelp
            // 
            this.m_toolTipCtrlEmbeddedHelp.AutomaticDelay = 5000;
            this.m_toolTipCtrlEmbeddedHelp.AutoPopDelay = 5000;
            this.m_toolTipCtrlEmbeddedHelp.ContentProvider = null;
            this.m_toolTipCtrlEmbeddedHelp.InitialDelay = 500;
            this.m_toolTipCtrlEmbeddedHelp.Parent = null;
            this.m_toolTipCtrlEmbeddedHelp.ReshowDelay = 100;
            // 
            // m_acctSDEControl
            // 
            this.m_acctSDEControl.DropBoxSize = new System.Drawing.Size(492, 190);
            this.m_acctSDEControl.EditEnabled = false;
            this.m_acctSDEControl.IsHostModal = false;
            this.m_acctSDEControl.ListSelectionRequired = false;
            this.m_acctSDEControl.Location = new System.Drawing.Point(140, 102);
            this.m_acctSDEControl.MaxLength = 15;
            this.m_acctSDEControl.Name = "m_acctSDEControl";
            this.m_acctSDEControl.OverridesAutomationID = "accountSDEControl1";
            this.m_acctSDEControl.OverridesAutomationName = null;
            this.m_acctSDEControl.PreferredAccountType = null;
            this.m_acctSDEControl.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_acctSDEControl.ReloadOnLeave = true;
            this.m_acctSDEControl.Size = new System.Drawing.Size(205, 20);
            this.m_acctSDEControl.SortEnabled = false;
            this.m_acctSDEControl.TabIndex = 16;
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_acctSDEControl, null);
            this.m_acctSDEControl.ValidateOnKeyPress = true;
            // 
            // m_saveButton
            // 
            this.m_saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_saveButton.Location = new System.Drawing.Point(270, 160);
            this.m_saveButton.Name = "m_saveButton";
            this.m_saveButton.Size = new System.Drawing.Size(75, 23);
            this.m_saveButton.TabIndex = 17;
            this.m_saveButton.Text = "Some Text";
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this.m_saveButton, null);
            this.m_saveButton.UseVisualStyleBackColor = true;
            this.m_saveButton.Click += new System.EventHandler(this.m_saveButton_Click);
            // 
            // GLAccountSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 195);
            this.Controls.Add(this.m_saveButton);
            this.Controls.Add(this.m_acctSDEControl);
            this.Controls.Add(this.m_defaultCashAcctLabel);
            this.Controls.Add(this.m_paymentAcctLabel);
            this.Controls.Add(this.m_feeAcctLabel);
            this.Controls.Add(this.m_divider);
            this.Controls.Add(this.m_infoLabel);
            this.Name = "GLAccountSelectionDialog";
            this.Text = "Some Text";
            this.m_toolTipCtrlEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_infoLabel, 0);
            this.Controls.SetChildIndex(this.m_divider, 0);
            this.Controls.SetChildIndex(this.m_feeAcctLabel, 0);
            this.Controls.SetChildIndex(this.m_paymentAcctLabel, 0);
            this.Controls.SetChildIndex(this.m_defaultCashAcctLabel, 0);
            this.Controls.SetChildIndex(this.m_acctSDEControl, 0);
            this.Controls.SetChildIndex(this.m_saveButton, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Controls

        private IContainer components;
        private Label m_infoLabel;
        private Label m_divider;
        private Label m_feeAcctLabel;
        private Label m_paymentAcctLabel;
        private ZenvatoLabel m_defaultCashAcctLabel;
        private ZenvatoToolTipController m_toolTipCtrlEmbeddedHelp;
        private AccountSDEControl m_acctSDEControl;
        private MetroButton m_saveButton;
        #endregion

    }
}
