/*
 * A wizard page where the user picks the PDF layouts for invoices and credit memos and the account
 * that takes payment processing fees. On load it fetches the server's form lists keyed by prefix,
 * fills both combos, and selects the saved templates or the first entry. It then sets the
 * localized text and loads the fees account, with the account list limited to expense accounts.
 * The continue handler saves the layout choices first and then validates and saves the fees
 * account. Only a valid account moves to the next page, or ends the wizard in settings-only mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.CloudServices.PaymentCloud;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Network.Common.Helpers;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    /// <summary>
    /// The page's state is built in OnLoad, so the preference objects and combo contents are only
    /// usable after the page has loaded.
    /// </summary>
    public class SyncDataSettings : SimpleCloudWizardPage
    {
        /// <summary>
        /// The flag is stored before layout, but it is only read when the text is set during
        /// OnLoad, so changing the public property before the page loads still takes effect.
        /// </summary>
        public SyncDataSettings(bool isSettingsOnly) : base()
        {
            IsSyncConfigScreen = isSettingsOnly;
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Created in InitializeLayoutPDFCombos and reused by the continue handler, which writes
        /// the chosen templates back into this same instance before saving.
        /// </summary>
        private SageNetworkSystemPreferences SageNetworkSystemPreferences { get; set; }
        /// <summary>
        /// Created in InitializePaymentData; SetupPaymentProcessing writes the fees account into
        /// this instance before saving it.
        /// </summary>
        private PaymentSystemPreferences PaymentSysPrefs { get; set; }

        // When true the continue button is called OK and closes the wizard instead of moving to the next page.
        public bool IsSyncConfigScreen { get; set; }

        /// <summary>
        /// Returns an empty string when nothing is selected. The setter selects only a value
        /// already in the list and otherwise clears the selection. For example, a saved template
        /// missing from the server list leaves SelectedIndex at -1, which InitializeLayoutPDFCombos
        /// then replaces with the first item.
        /// </summary>
        public string InvoiceFormFileName
        {
            get
            {
                if(cmb_invoices.SelectedItem != null)
                {
                    return cmb_invoices.SelectedItem.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }

            set
            {
                if(cmb_invoices.Items.Contains(value))
                {
                    cmb_invoices.SelectedItem = value;
                }
                else
                {
                    cmb_invoices.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Same get/set rules as InvoiceFormFileName, applied to the credit memo combo.
        /// </summary>
        public string CreditMemoFormFileName
        {
            get
            {
                if(cmb_credit.SelectedItem != null)
                {
                    return cmb_credit.SelectedItem.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }

            set
            {
                if(cmb_credit.Items.Contains(value))
                {
                    cmb_credit.SelectedItem = value;
                }
                else
                {
                    cmb_credit.SelectedItem = null;
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Keys into the dictionary returned by GetServerForms; each key maps to the file names
        /// shown in one combo.
        /// </summary>
        public const string INVOICE_FILE_FORM_PREFIX = "INV";
        public const string CREDIT_MEMO_FILE_FORM_PREFIX = "CCM";

        protected override void OnLoad(EventArgs e)
        {
            var forms = ServiceCallHelper.GetServerForms(SageNetworkController.CurrentCompanyUri);

            base.OnLoad(e);
            // The combos must be filled before the saved templates are applied, because the name
            // setters only select items the list already contains.
            InitializeLayoutPDFCombos(forms);
            InitializeTextResources();
            InitializePaymentData();
        }

        private void InitializeTextResources()
        {
            m_SyncDataSettingsTitleLabel.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.SyncDataInfo.Title");
            if (!IsSyncConfigScreen)
            {
                this.m_ContinueButton.Text = ResourceManager.Instance.GetString("PriteBex.Settings.Continue");
                this.lbl_sync_pdf_explanation.Text = ResourceManager.Instance.GetString("SageNetwork.Settings.UserExplanationOnboard");
            }
            else
            {
                this.m_ContinueButton.Text = ResourceManager.Instance.GetString("Company.NavAid.BackupAndRestore.StatusIndicator.OK");
                this.lbl_sync_pdf_explanation.Text = ResourceManager.Instance.GetString("SageNetwork.Settings.UserExplanation");
            }
            this.m_CancelButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");

            this.lbl_sync_pdf_files_title.Text = ResourceManager.Instance.GetString("SageNetwork.Settings.PDFLayoutSectionLabel");

            this.lbl_invoices.Text = ResourceManager.Instance.GetString("SageNetwork.SyncData.LabelInvoices");
            this.lbl_credit_memos.Text = ResourceManager.Instance.GetString("SageNetwork.SyncData.LabelCredit");

            this.lbl_sync_online_payments.Text = ResourceManager.Instance.GetString("SageNetwork.Settings.SyncOnlinePayments");
            this.lbl_sync_payments_explanation.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.InfoLabel");
            this.lbl_processing_fees.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.FeeAccountLabel");
            this.lbl_customer_payments.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.DefaultAcctLabel");
            // Uses the single hotspot created in InitializeComponent; Refresh redraws the label
            // with the new tooltip text.
            this.m_defaultCashAcctLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.DefaultAcct");
            this.m_defaultCashAcctLabel.Refresh();
        }

        private void InitializePaymentData()
        {
            PaymentSysPrefs = new PaymentSystemPreferences();

            // If the stored fees account number has a valid ID status it is shown; otherwise the
            // default purchases account fills the field.
            if (RecordNumberIDConverter.GetIDStatus(PaymentSysPrefs.FeesAccountRecordNumber) == IDStatus.ValidID)
            {
                m_acctSDEControl.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(PaymentSysPrefs.FeesAccountRecordNumber);
            }
            else
            {
                // default to the default purchases account
                m_acctSDEControl.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(APDefaults.Instance.DefPurcAcctRecNum);
            }

            // The filter keeps only accounts whose type equals Expenses, so the picker offers
            // expense accounts only.
            MiniAccountList validAccountList = new MiniAccountList(true, false);

            PropertyFilter accountTypeFilter = new PropertyFilter();
            accountTypeFilter.SetComparisonData(PropertyEnums.AccountProperty.AccountType,
                AccountType.Expenses);
            accountTypeFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;

            validAccountList.Filter = accountTypeFilter;
            m_acctSDEControl.DataSource = validAccountList;

            // Both controls are hidden in the designer and shown only once their text and data
            // source are set.
            this.m_acctSDEControl.Visible = true;
            this.m_defaultCashAcctLabel.Visible = true;
        }

        private void InitializeLayoutPDFCombos(Dictionary<string, string[]> dicForms)
        {
            // A missing key leaves that combo empty; its name getter then returns an empty string,
            // and that empty value is what gets saved.
            if (dicForms.ContainsKey(INVOICE_FILE_FORM_PREFIX))
                this.cmb_invoices.Items.AddRange(dicForms[INVOICE_FILE_FORM_PREFIX]);

            if (dicForms.ContainsKey(CREDIT_MEMO_FILE_FORM_PREFIX))
                this.cmb_credit.Items.AddRange(dicForms[CREDIT_MEMO_FILE_FORM_PREFIX]);

            this.SageNetworkSystemPreferences = new SageNetworkSystemPreferences();

            this.InvoiceFormFileName = this.SageNetworkSystemPreferences.SalesInvoiceFormTemplate;
            this.CreditMemoFormFileName = this.SageNetworkSystemPreferences.CustomerCreditMemoFormTemplate;

            // Falls back to the first entry when the saved template was not found, so a non-empty
            // list always ends with a selection.
            if (cmb_credit.Items.Count > 0 && cmb_credit.SelectedIndex == -1)
                cmb_credit.SelectedIndex = 0;

            if (cmb_invoices.Items.Count > 0 && cmb_invoices.SelectedIndex == -1)
                cmb_invoices.SelectedIndex = 0;
        }

        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            // The templates are saved before the account is checked, so they persist even when an
            // invalid account keeps the user on this page.
            this.SageNetworkSystemPreferences.SalesInvoiceFormTemplate = this.InvoiceFormFileName;
            this.SageNetworkSystemPreferences.CustomerCreditMemoFormTemplate = this.CreditMemoFormFileName;
            this.SageNetworkSystemPreferences.Save();
            if (SetupPaymentProcessing())
            {
                if (!IsSyncConfigScreen)
                {
                    this.Next();
                }
                else
                {
                    this.AbortWizard();
                }
            }
        }

        private bool SetupPaymentProcessing()
        {
            // The typed account ID is turned back into a record number; text that does not map to
            // a valid ID fails the status check below.
            int acctRecNumber = RecordNumberIDConverter.IDToRecordNumber<MiniAccount>(m_acctSDEControl.Text);
            bool success = false;
            // If the account is valid, save it as the fees account; otherwise display a message.
            if (RecordNumberIDConverter.GetIDStatus(acctRecNumber) == IDStatus.ValidID)
            {
                PaymentSysPrefs.FeesAccountRecordNumber = acctRecNumber;
                PaymentSysPrefs.Save();
                // Runs only after the fees account has been saved.
                PaymentDownloadManager.Initialize();
                success = true;
            }
            else
            {
                // display a message
                string message = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.WarningAcctNotSelected");
                // success stays false here, so the click handler neither advances nor closes the
                // wizard.
                ZenvatoMessageBox.Show(this, 0L, message, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
            }
            return success;
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            CancelWizard(true);
        }

        /// <summary>
        /// Releases the designer container if one exists before the base control disposes its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The "x"-prefixed and button texts here are placeholders that
        /// InitializeTextResources replaces at load, and the account picker and its label start
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_SyncDataSettingsTitleLabel = new System.Windows.Forms.Label();
            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_acctSDEControl = new Sage.Zenvato.UI.Controls.AccountSDEControl();
            this.m_defaultCashAcctLabel = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.lbl_sync_payments_explanation = new System.Windows.Forms.Label();
            this.lbl_processing_fees = new System.Windows.Forms.Label();
            this.lbl_customer_payments = new System.Windows.Forms.Label();
            this.lbl_sync_online_payments = new System.Windows.Forms.Label();
            this.lbl_sync_pdf_explanation = new System.Windows.Forms.Label();
            this.cmb_credit = new System.Windows.Forms.ComboBox();
            this.cmb_invoices = new System.Windows.Forms.ComboBox();
            this.lbl_credit_memos = new System.Windows.Forms.Label();
            this.lbl_invoices = new System.Windows.Forms.Label();
            this.m_ContinueButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_CancelButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.lbl_sync_pdf_files_title = new System.Windows.Forms.Label();
            this.m_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SyncDataSettingsTitleLabel
            // 
            this.m_SyncDataSettingsTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_SyncDataSettingsTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SyncDataSettingsTitleLabel.Location = new System.Drawing.Point(30, 20);
            this.m_SyncDataSettingsTitleLabel.Name = "m_SyncDataSettingsTitleLabel";
            this.m_SyncDataSettingsTitleLabel.Size = new System.Drawing.Size(723, 39);
            this.m_SyncDataSettingsTitleLabel.TabIndex = 0;
            this.m_SyncDataSettingsTitleLabel.Text = "Sync Data";
            // 
            // m_BodyPanel
            // 
            this.m_BodyPanel.BackColor = System.Drawing.Color.White;
            this.m_BodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_BodyPanel.Controls.Add(this.m_acctSDEControl);
            this.m_BodyPanel.Controls.Add(this.m_defaultCashAcctLabel);
            this.m_BodyPanel.Controls.Add(this.lbl_sync_payments_explanation);
            this.m_BodyPanel.Controls.Add(this.lbl_processing_fees);
            this.m_BodyPanel.Controls.Add(this.lbl_customer_payments);
            this.m_BodyPanel.Controls.Add(this.lbl_sync_online_payments);
            this.m_BodyPanel.Controls.Add(this.lbl_sync_pdf_explanation);
            this.m_BodyPanel.Controls.Add(this.cmb_credit);
            this.m_BodyPanel.Controls.Add(this.cmb_invoices);
            this.m_BodyPanel.Controls.Add(this.lbl_credit_memos);
            this.m_BodyPanel.Controls.Add(this.lbl_invoices);
            this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
            this.m_BodyPanel.Controls.Add(this.m_CancelButton);
            this.m_BodyPanel.Controls.Add(this.lbl_sync_pdf_files_title);
            this.m_BodyPanel.Location = new System.Drawing.Point(33, 76);
            this.m_BodyPanel.Name = "m_BodyPanel";
            this.m_BodyPanel.Size = new System.Drawing.Size(720, 513);
            this.m_BodyPanel.TabIndex = 0;
            // 
            // m_acctSDEControl
            // 
            this.m_acctSDEControl.DropBoxSize = new System.Drawing.Size(492, 190);
            this.m_acctSDEControl.EditEnabled = false;
            this.m_acctSDEControl.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.m_acctSDEControl.IsHostModal = false;
            this.m_acctSDEControl.ListSelectionRequired = false;
            this.m_acctSDEControl.Location = new System.Drawing.Point(303, 368);
            this.m_acctSDEControl.MaxLength = 15;
            this.m_acctSDEControl.Name = "m_acctSDEControl";
            this.m_acctSDEControl.OverridesAutomationID = "accountSDEControl1";
            this.m_acctSDEControl.OverridesAutomationName = null;
            this.m_acctSDEControl.PreferredAccountType = null;
            this.m_acctSDEControl.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_acctSDEControl.ReloadOnLeave = true;
            this.m_acctSDEControl.Size = new System.Drawing.Size(386, 27);
            this.m_acctSDEControl.SortEnabled = false;
            this.m_acctSDEControl.TabIndex = 31;
            this.m_acctSDEControl.ValidateOnKeyPress = true;
            this.m_acctSDEControl.Visible = false;
            // 
            // m_defaultCashAcctLabel
            // 
            this.m_defaultCashAcctLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_defaultCashAcctLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = "PaymentCloud_GLAcctSelectionDialog_DefaultCash";
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Tooltip;
            hotSpotInfo1.Value = "Some Text";
            this.m_defaultCashAcctLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_defaultCashAcctLabel.Location = new System.Drawing.Point(303, 332);
            this.m_defaultCashAcctLabel.Name = "m_defaultCashAcctLabel";
            this.m_defaultCashAcctLabel.Size = new System.Drawing.Size(205, 20);
            this.m_defaultCashAcctLabel.StatusString = null;
            this.m_defaultCashAcctLabel.TabIndex = 30;
            this.m_defaultCashAcctLabel.Visible = false;
            // 
            // lbl_sync_payments_explanation
            // 
            this.lbl_sync_payments_explanation.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.lbl_sync_payments_explanation.Location = new System.Drawing.Point(25, 279);
            this.lbl_sync_payments_explanation.Name = "lbl_sync_payments_explanation";
            this.lbl_sync_payments_explanation.Size = new System.Drawing.Size(664, 42);
            this.lbl_sync_payments_explanation.TabIndex = 28;
            this.lbl_sync_payments_explanation.Text = "xExplanation";
            // 
            // lbl_processing_fees
            // 
            this.lbl_processing_fees.AutoSize = true;
            this.lbl_processing_fees.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_processing_fees.Location = new System.Drawing.Point(25, 366);
            this.lbl_processing_fees.Name = "lbl_processing_fees";
            this.lbl_processing_fees.Size = new System.Drawing.Size(120, 20);
            this.lbl_processing_fees.TabIndex = 26;
            this.lbl_processing_fees.Text = "xProcessing fees:";
            // 
            // lbl_customer_payments
            // 
            this.lbl_customer_payments.AutoSize = true;
            this.lbl_customer_payments.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_customer_payments.Location = new System.Drawing.Point(25, 332);
            this.lbl_customer_payments.Name = "lbl_customer_payments";
            this.lbl_customer_payments.Size = new System.Drawing.Size(144, 20);
            this.lbl_customer_payments.TabIndex = 25;
            this.lbl_customer_payments.Text = "xCustomerPayments:";
            // 
            // lbl_sync_online_payments
            // 
            this.lbl_sync_online_payments.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_sync_online_payments.Location = new System.Drawing.Point(25, 237);
            this.lbl_sync_online_payments.Name = "lbl_sync_online_payments";
            this.lbl_sync_online_payments.Size = new System.Drawing.Size(664, 42);
            this.lbl_sync_online_payments.TabIndex = 24;
            this.lbl_sync_online_payments.Text = "xSync online payments";
            // 
            // lbl_sync_pdf_explanation
            // 
            this.lbl_sync_pdf_explanation.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.lbl_sync_pdf_explanation.Location = new System.Drawing.Point(25, 79);
            this.lbl_sync_pdf_explanation.Name = "lbl_sync_pdf_explanation";
            this.lbl_sync_pdf_explanation.Size = new System.Drawing.Size(664, 42);
            this.lbl_sync_pdf_explanation.TabIndex = 21;
            this.lbl_sync_pdf_explanation.Text = "xExplanation";
            // 
            // cmb_credit
            // 
            this.cmb_credit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_credit.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.cmb_credit.FormattingEnabled = true;
            this.cmb_credit.Location = new System.Drawing.Point(307, 161);
            this.cmb_credit.Name = "cmb_credit";
            this.cmb_credit.Size = new System.Drawing.Size(382, 28);
            this.cmb_credit.TabIndex = 20;
            // 
            // cmb_invoices
            // 
            this.cmb_invoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_invoices.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.cmb_invoices.FormattingEnabled = true;
            this.cmb_invoices.Location = new System.Drawing.Point(307, 127);
            this.cmb_invoices.Name = "cmb_invoices";
            this.cmb_invoices.Size = new System.Drawing.Size(382, 28);
            this.cmb_invoices.TabIndex = 19;
            // 
            // lbl_credit_memos
            // 
            this.lbl_credit_memos.AutoSize = true;
            this.lbl_credit_memos.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_credit_memos.Location = new System.Drawing.Point(25, 164);
            this.lbl_credit_memos.Name = "lbl_credit_memos";
            this.lbl_credit_memos.Size = new System.Drawing.Size(151, 20);
            this.lbl_credit_memos.TabIndex = 18;
            this.lbl_credit_memos.Text = "xCredit memo layout:";
            // 
            // lbl_invoices
            // 
            this.lbl_invoices.AutoSize = true;
            this.lbl_invoices.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_invoices.Location = new System.Drawing.Point(25, 130);
            this.lbl_invoices.Name = "lbl_invoices";
            this.lbl_invoices.Size = new System.Drawing.Size(111, 20);
            this.lbl_invoices.TabIndex = 17;
            this.lbl_invoices.Text = "xInvoice layout:";
            // 
            // m_ContinueButton
            // 
            this.m_ContinueButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_ContinueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_ContinueButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ContinueButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ContinueButton.ForeColor = System.Drawing.Color.White;
            this.m_ContinueButton.Location = new System.Drawing.Point(440, 450);
            this.m_ContinueButton.Name = "m_ContinueButton";
            this.m_ContinueButton.Size = new System.Drawing.Size(120, 45);
            this.m_ContinueButton.TabIndex = 1;
            this.m_ContinueButton.Text = "Next";
            this.m_ContinueButton.UseVisualStyleBackColor = false;
            this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_CancelButton.BackColor = System.Drawing.Color.Transparent;
            this.m_CancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CancelButton.FlatAppearance.BorderSize = 2;
            this.m_CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_CancelButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_CancelButton.Location = new System.Drawing.Point(574, 450);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(116, 45);
            this.m_CancelButton.TabIndex = 2;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = false;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // lbl_sync_pdf_files_title
            // 
            this.lbl_sync_pdf_files_title.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_sync_pdf_files_title.Location = new System.Drawing.Point(25, 37);
            this.lbl_sync_pdf_files_title.Name = "lbl_sync_pdf_files_title";
            this.lbl_sync_pdf_files_title.Size = new System.Drawing.Size(664, 42);
            this.lbl_sync_pdf_files_title.TabIndex = 23;
            this.lbl_sync_pdf_files_title.Text = "xSync PDF files";
            // 
            // SyncDataSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_BodyPanel);
            this.Controls.Add(this.m_SyncDataSettingsTitleLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SyncDataSettings";
            this.Size = new System.Drawing.Size(784, 617);
            this.m_BodyPanel.ResumeLayout(false);
            this.m_BodyPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Nothing assigns this container here, so Dispose's null check skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_SyncDataSettingsTitleLabel;
        private System.Windows.Forms.Panel m_BodyPanel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_CancelButton;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_ContinueButton;
        private System.Windows.Forms.ComboBox cmb_credit;
        private System.Windows.Forms.ComboBox cmb_invoices;
        private System.Windows.Forms.Label lbl_credit_memos;
        private System.Windows.Forms.Label lbl_invoices;
        private System.Windows.Forms.Label lbl_sync_pdf_explanation;
        private System.Windows.Forms.Label lbl_sync_pdf_files_title;
        private System.Windows.Forms.Label lbl_sync_online_payments;
        private System.Windows.Forms.Label lbl_sync_payments_explanation;
        private System.Windows.Forms.Label lbl_processing_fees;
        private System.Windows.Forms.Label lbl_customer_payments;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_defaultCashAcctLabel;
        private Sage.Zenvato.UI.Controls.AccountSDEControl m_acctSDEControl;
    }
}
