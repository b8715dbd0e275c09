/*
 * Shows a modal activation dialog for a requested feature. It adapts its text, links and buttons
 * to the trial state reported by a RegistrationManager, and registers a typed key code when the
 * dialog closes through Activate Now. SetupDialog fills the controls on load and again after a
 * failed registration. Each keystroke in the code box reruns ValidateDialogForRequestedFeature to
 * enable Activate Now. OnFormClosing repeats that check, then calls Register, and cancels the
 * close when validation or registration fails. Hot-spot IDs set in SetupDialog tell
 * OnHowToLinkClicked which URL to open.
 */
using System;
using System.Windows.Forms;

using Sage.Zenvato.UI;

using Sage.Zenvato.Common;
using Sage.Zenvato.Domain;
using Sage.Zenvato.BI.Properties;
using System.Text;
using System.Data;

namespace Sage.Zenvato.BI.UI
{
    public class RegistrationDialog : ZenvatoDialog
    {
        /// <summary>
        /// Link IDs shared by SetupDialog, which tags the second hot spot, and OnHowToLinkClicked,
        /// which switches on them; they must be constants to serve as case labels.
        /// </summary>
        private const string s_LinkID_LearnMore = "LearnMore";
        private const string s_LinkID_BuyNow = "BuyNow";
        /// <summary>
        /// Identifies a registration manager to use in creating and using the dialog
        /// </summary>
        RegistrationManager m_regMan;

        /// <summary>
        /// Identifies the feature that initiated this dialog.
        /// </summary>
        EvdaviaFeatures m_requestedFeature;

        /// <summary>
        /// If true, the user had never launched the 
        /// Adv.Reporting application prior to this dialog appearing.
        /// </summary>
        bool m_standalone;

        /// <summary>
        /// Leaves m_regMan null, so SetupDialog shows the default trial layout and OnFormClosing
        /// neither records the nag date nor registers.
        /// </summary>
        public RegistrationDialog()
        {
            InitializeComponent();
        }

        public RegistrationDialog(ref RegistrationManager regman, EvdaviaFeatures requestedFeature, bool standalone)
        {
            InitializeComponent();

            m_regMan = regman;
            m_requestedFeature = requestedFeature;
            m_standalone = standalone;

            // Help context passed to ShowOurHelp by the Help button.
            this.HelpLevel = 17888;
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            ShowOurHelp(this.Handle.ToInt32(), HelpLevel);
        }

        private void m_buttonContinue_Click(object sender, System.EventArgs e)
        {
            // Copies the button's designer result (Ignore for Continue), so this close never takes
            // the OK path and never registers.
            Button btn = sender as Button;

            if (btn != null)
            {
                this.DialogResult = btn.DialogResult;
                this.Close();
            }
        }

        private void ValidateOnChange(object sender, EventArgs e)
        {
            // Runs on every TextChanged of the key code box, so Activate Now is enabled only while
            // the current text parses and grants the requested feature.
            m_buttonActivateNow.Enabled = ValidateDialogForRequestedFeature();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enable code entry on ctrl+e
            if (keyData == (Keys.Control | Keys.E))
            {
                // Ctrl+E turns on code entry even when SetupDialog disabled it. The group box's
                // grey text is reset at the same time. The key is still passed to the base
                // handler.
                if (!m_textBoxKeyCode.Enabled)
                {
                    m_groupBoxActivate.ForeColor = this.ForeColor;
                    m_textBoxKeyCode.Enabled = true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }


        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Base handling runs first, so a cancel set by earlier handlers is seen in the check
            // below.
            base.OnFormClosing(e);

            if (m_regMan == null)
                return;

            // Record when the nag screen was last shown.
            m_regMan.LastNagScreenShown = System.DateTime.Today;

            // Only a close with result OK, which comes from Activate Now, validates and registers;
            // Cancel and Continue just close.
            if (!e.Cancel && this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Repeats the text-change check, because the OK result can arrive without going
                // through the button's enabled state.
                e.Cancel = !ValidateDialogForRequestedFeature();
                if (!e.Cancel)
                {
                    try
                    {
                        m_regMan.Register(m_textBoxKeyCode.Text);
                    }
                    catch (DBConcurrencyException)
                    {
                        // When another user changed the registration, the registration already
                        // stored decides the outcome. If it grants the feature, the dialog closes
                        // as if Continue were pressed. If not, the dialog stays open and
                        // SetupDialog redraws it from the current state.
                        ZenvatoMessageBox.Show(this, -1, "Another User modified the registration");
                        // check if the OLD registration grants the requested feature...
                        e.Cancel = !m_regMan.IsFeatureLicensed(m_requestedFeature);
                        if(!e.Cancel)
                            this.DialogResult = m_buttonContinue.DialogResult;
                        else
                            SetupDialog();
                    }
                    catch (ConstraintException)
                    {
                        // Keeps the form open after the warning and records Cancel's result as the
                        // dialog result.
                        e.Cancel = true;
                        this.DialogResult = m_buttonCancel.DialogResult;
                        ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Properties.Resources.Error_CanResetTrialOnlyOnce, MessageBoxIcon.Warning);
                    }
                    catch (Exception)
                    {
                        // Any other failure is handled like the constraint case, with a general
                        // failure message instead.
                        e.Cancel = true;
                        this.DialogResult = m_buttonCancel.DialogResult;
                        ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Properties.Resources.General_Failure, MessageBoxIcon.Information);
                    }
                }

            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetupDialog();
        }

        private void SetupDialog()
        {
            // Defaults used without a manager: an active trial with 20 days left, Continue
            // disabled and code entry disabled. A null manager therefore always lands in the trial
            // branch, never in the upgrade branch that reads m_regMan.
            bool bTrial = true;
            bool bExpired = false;
            int trialDaysRemaining = 20;
            bool bEnableActivateButton = false;
            bool bLocalizedAwareness = false;

            if (m_regMan != null)
            {
                bTrial = m_regMan.IsTrial;
                bExpired = m_regMan.IsExpiredTrial;
                trialDaysRemaining = m_regMan.TrialDaysRemaining;
                // Despite its name, this flag only feeds Continue's enabled state in the trial
                // branch below.
                bEnableActivateButton = m_regMan.IsFeatureLicensed(m_requestedFeature);
                bLocalizedAwareness = FlavorManager.FeatureEnabled("Evdavia Registration");
            }

            // The contact phone number is read from the contact settings.
            string contactIniPhone = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.Phone);
            this.m_labelHowToLine1.Text = String.Format(Resources.Registation_HowTo_Phone, contactIniPhone);

            if (bLocalizedAwareness)
            {
                m_groupBoxActivate.ForeColor = this.ForeColor;
            }
            else
            {
                m_groupBoxActivate.ForeColor = System.Drawing.SystemColors.GrayText;
            }

            // When registration is not enabled for this flavor, the code box stays disabled until
            // Ctrl+E turns it on.
            m_textBoxKeyCode.Enabled = bLocalizedAwareness;

            // Baseline for Continue; the trial and expired branches override it, and the upgrade
            // branch keeps it.
            m_buttonContinue.Enabled = !m_standalone;

            // Three layouts: an unexpired trial, an expired trial (whatever IsTrial says), or
            // otherwise an upgrade. For example, IsTrial true and IsExpiredTrial false with 12
            // days left formats the countdown from MaxTrialDays and 12.
            if (bTrial && !bExpired)
            {
                m_pictureBoxHeading.Image = Resources.Registration_Heading_Trial;
                this.Text = Resources.Registration_Title;
                m_labelHeading.Text = String.Format(Resources.Registration_Trial_Countdown,
                    RegistrationManager.MaxTrialDays.ToString(), trialDaysRemaining.ToString());
                m_labelHeading.ForeColor = System.Drawing.Color.Black;

                if (bLocalizedAwareness)
                {
                    m_labelDescription.Text = Resources.Registration_Trial_Countdown_Desc;
                    m_labelHowToHeading.Text = Resources.Registration_HowTo_Heading;
                    m_labelHowToLine2.HotSpots[0].Value = Resources.Registration_Learn_More;
                    m_labelHowToLine2.HotSpots[1].Value = WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link, true);
                    // This ID makes a click on the link open the learn-more URL. The buy-now
                    // branch uses the other ID so the click opens the matching URL.
                    m_labelHowToLine2.HotSpots[1].ID = s_LinkID_LearnMore;
                    // Repaints the label so the changed hot-spot text and link appear.
                    m_labelHowToLine2.Refresh();
                    m_groupBoxActivate.Text = Resources.Registration_Activate_Group;
                    m_labelHowToNote.Text = Resources.Registration_HowTo_Note;
                }
                else
                {
                    m_labelDescription.Text = Resources.Registration_Trial_Countdown_Desc_CantReg;
                    m_labelHowToHeading.Text = Resources.Registration_HowTo_Heading_CantReg;
                    m_labelHowToLine2.HotSpots[0].Value = Resources.Registration_Learn_More_CantReg;
                    m_labelHowToLine2.HotSpots[1].Value = WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link_CantReg, true);
                    m_labelHowToLine2.HotSpots[1].ID = s_LinkID_BuyNow;
                    m_labelHowToLine2.Refresh();
                    m_groupBoxActivate.Text = Resources.Registration_Activate_Group;
                    m_labelHowToNote.Text = Resources.Registration_HowTo_Note_CantReg;
                }

                // During a trial, Continue is offered only when the current registration already
                // licenses the requested feature and the dialog was not opened standalone.
                m_buttonContinue.Enabled = bEnableActivateButton && !m_standalone;
            }
            else if (bExpired)
            {
                m_pictureBoxHeading.Image = Resources.Registration_Heading_Trial;
                this.Text = Resources.Registration_Title;
                m_labelHeading.Text = String.Format(Resources.Registration_Trial_Expired, RegistrationManager.MaxTrialDays.ToString());
                m_labelHeading.ForeColor = System.Drawing.Color.Red;

                if (bLocalizedAwareness)
                {
                    m_labelDescription.Text = Resources.Registration_Trial_Expired_Desc;
                    m_labelHowToHeading.Text = Resources.Registration_HowTo_Heading;
                    m_labelHowToLine2.HotSpots[0].Value = Resources.Registration_Learn_More;
                    m_labelHowToLine2.HotSpots[1].Value = WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link, true);
                    m_labelHowToLine2.HotSpots[1].ID = s_LinkID_LearnMore;
                    m_labelHowToLine2.Refresh();
                    m_groupBoxActivate.Text = Resources.Registration_Activate_Group;
                    m_labelHowToNote.Text = Resources.Registration_HowTo_Note;
                }
                else
                {
                    m_labelDescription.Text = Resources.Registration_Trial_Expired_Desc_CantReg;
                    m_labelHowToHeading.Text = Resources.Registration_HowTo_Heading_CantReg;
                    m_labelHowToLine2.HotSpots[0].Value = Resources.Registration_Learn_More_CantReg;
                    m_labelHowToLine2.HotSpots[1].Value = WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link_CantReg, true);
                    m_labelHowToLine2.HotSpots[1].ID = s_LinkID_BuyNow;
                    m_labelHowToLine2.Refresh();
                    m_groupBoxActivate.Text = Resources.Registration_Activate_Group;
                    m_labelHowToNote.Text = Resources.Registration_HowTo_Note_CantReg;
                }
                // An expired trial never allows continuing without activation.
                m_buttonContinue.Enabled = false;
            }
            else
            {
                this.Text = Resources.Registration_Upgrade_Title;
                m_labelHeading.Text = Resources.Registration_Upgrade_Heading;
                m_labelHeading.ForeColor = System.Drawing.Color.Black;
                m_labelDescription.Text = BuildUpdateDescription();
                m_labelHowToHeading.Text = Resources.Registration_Upgrade_HowTo_Heading; ;
                m_labelHowToLine2.HotSpots[0].Value = Resources.Registration_Learn_More;
                m_labelHowToLine2.HotSpots[1].Value = WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link, true);
                m_labelHowToLine2.HotSpots[1].ID = s_LinkID_LearnMore;
                m_labelHowToLine2.Refresh();
                m_groupBoxActivate.Text = Resources.Registration_Upgrade_Group;
                m_labelHowToNote.Text = Resources.Registration_HowTo_Note;
            }
        }

        private string BuildUpdateDescription()
        {
            System.Text.StringBuilder sbDesc = new StringBuilder();
            sbDesc.AppendLine(Resources.Registration_Upgrade_Description);
            // Lists at most two features the license lacks, checked in this fixed order. For
            // example, if AdminTool is licensed but SecurityManager and ImportExport are not,
            // their two lines are added, the count reaches 0 and Scheduler and Genie are skipped.
            int maxFeatureCount = 2;
            if (maxFeatureCount > 0 && !m_regMan.IsFeatureLicensed(EvdaviaFeatures.AdminTool))
            {
                sbDesc.AppendLine(Resources.Registration_Upgrade_Description_Connector);
                maxFeatureCount--;
            }
            if (maxFeatureCount > 0 && !m_regMan.IsFeatureLicensed(EvdaviaFeatures.SecurityManager))
            {
                sbDesc.AppendLine(Resources.Registration_Upgrade_Description_SecMan);
                maxFeatureCount--;
            }
            if (maxFeatureCount > 0 && !m_regMan.IsFeatureLicensed(EvdaviaFeatures.ImportExport))
            {
                sbDesc.AppendLine(Resources.Registration_Upgrade_Description_Import);
                maxFeatureCount--;
            }
            if (maxFeatureCount > 0 && !m_regMan.IsFeatureLicensed(EvdaviaFeatures.Scheduler))
            {
                sbDesc.AppendLine(Resources.Registration_Upgrade_Description_Scheduler);
                maxFeatureCount--;
            }
            if (maxFeatureCount > 0 && !m_regMan.IsFeatureLicensed(EvdaviaFeatures.Genie))
            {
                sbDesc.AppendLine(Resources.Registration_Upgrade_Description_Genie);
                maxFeatureCount--;
            }
            return sbDesc.ToString();
        }

        private bool ValidateDialogForRequestedFeature()
        {
            int parsedMonths;
            EvdaviaFeatures parsedFeatures;
            // Parses the typed code against the configured serial number. An unparseable code
            // fails whatever the requested feature is.
            bool bRet = RegistrationManager.ParseRegistrationCode(ZenvatoConfiguration.Instance.SerialNumber, m_textBoxKeyCode.Text, out parsedMonths, out parsedFeatures);
            if (bRet && m_requestedFeature != EvdaviaFeatures.None)
            {
                // Every flag of the requested feature must appear in the parsed flags. If two
                // flags are requested and the code grants one, the AND drops the other and the
                // comparison fails. A request of None accepts any code that parses.
                bRet = ((parsedFeatures & m_requestedFeature) == m_requestedFeature);
            }

            return bRet;
        }

        private void OnHowToLinkClicked(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
        {
            // Only left clicks open links. An ID matching neither case, such as the designer's
            // initial one, does nothing.
            if (e.Button == MouseButtons.Left)
            {
                switch (e.HotSpotId)
                {
                    case s_LinkID_LearnMore:
                        LaunchURL(WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link, true));
                        break;
                    case s_LinkID_BuyNow:
                        LaunchURL(WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link_CantReg, true));
                        break;
                }
            }
        }

        private void LaunchURL(string url)
        {
            if (url != string.Empty)
            {
                // Hands the URL to Process.Start to open it outside the application.
                System.Diagnostics.Process.Start(url);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef stackedBorderPanelBorderDef1 = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
            this.m_pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.m_contentPanel = new System.Windows.Forms.Panel();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonContinue = new System.Windows.Forms.Button();
            this.m_buttonActivateNow = new System.Windows.Forms.Button();
            this.m_groupBoxActivate = new System.Windows.Forms.GroupBox();
            this.m_textBoxKeyCode = new System.Windows.Forms.TextBox();
            this.m_labelKeyCode = new System.Windows.Forms.Label();
            this.m_panelHowTo = new Sage.Zenvato.UI.Controls.StackedBorderPanel();
            this.m_labelHowToNote = new System.Windows.Forms.Label();
            this.m_labelHowToLine1 = new System.Windows.Forms.Label();
            this.m_labelHowToLine2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_labelHowToHeading = new System.Windows.Forms.Label();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_labelHeading = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHeading)).BeginInit();
            this.m_contentPanel.SuspendLayout();
            this.m_groupBoxActivate.SuspendLayout();
            this.m_panelHowTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pictureBoxHeading
            // 
            this.m_pictureBoxHeading.Image = global::Sage.Zenvato.BI.Properties.Resources.Registration_Heading_Trial;
            this.m_pictureBoxHeading.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxHeading.Name = "m_pictureBoxHeading";
            this.m_pictureBoxHeading.Size = new System.Drawing.Size(562, 58);
            this.m_pictureBoxHeading.TabIndex = 0;
            this.m_pictureBoxHeading.TabStop = false;
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_buttonHelp);
            this.m_contentPanel.Controls.Add(this.m_buttonCancel);
            this.m_contentPanel.Controls.Add(this.m_buttonContinue);
            this.m_contentPanel.Controls.Add(this.m_buttonActivateNow);
            this.m_contentPanel.Controls.Add(this.m_groupBoxActivate);
            this.m_contentPanel.Controls.Add(this.m_panelHowTo);
            this.m_contentPanel.Controls.Add(this.m_labelDescription);
            this.m_contentPanel.Controls.Add(this.m_labelHeading);
            this.m_contentPanel.Location = new System.Drawing.Point(0, 58);
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.Size = new System.Drawing.Size(562, 334);
            this.m_contentPanel.TabIndex = 1;
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonHelp.CausesValidation = false;
            this.m_buttonHelp.Location = new System.Drawing.Point(381, 302);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(87, 23);
            this.m_buttonHelp.TabIndex = 7;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(286, 302);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(87, 23);
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Ca&ncel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonContinue
            // 
            this.m_buttonContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonContinue.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.m_buttonContinue.Location = new System.Drawing.Point(191, 302);
            this.m_buttonContinue.Name = "m_buttonContinue";
            this.m_buttonContinue.Size = new System.Drawing.Size(87, 23);
            this.m_buttonContinue.TabIndex = 5;
            this.m_buttonContinue.Text = "&Continue";
            this.m_buttonContinue.UseVisualStyleBackColor = true;
            this.m_buttonContinue.Click += new System.EventHandler(this.m_buttonContinue_Click);
            // 
            // m_buttonActivateNow
            // 
            this.m_buttonActivateNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonActivateNow.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonActivateNow.Enabled = false;
            this.m_buttonActivateNow.Location = new System.Drawing.Point(95, 302);
            this.m_buttonActivateNow.Name = "m_buttonActivateNow";
            this.m_buttonActivateNow.Size = new System.Drawing.Size(89, 23);
            this.m_buttonActivateNow.TabIndex = 4;
            this.m_buttonActivateNow.Text = "Acti&vate Now";
            this.m_buttonActivateNow.UseVisualStyleBackColor = true;
            // 
            // m_groupBoxActivate
            // 
            this.m_groupBoxActivate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxActivate.Controls.Add(this.m_textBoxKeyCode);
            this.m_groupBoxActivate.Controls.Add(this.m_labelKeyCode);
            this.m_groupBoxActivate.Location = new System.Drawing.Point(12, 225);
            this.m_groupBoxActivate.Name = "m_groupBoxActivate";
            this.m_groupBoxActivate.Size = new System.Drawing.Size(538, 65);
            this.m_groupBoxActivate.TabIndex = 3;
            this.m_groupBoxActivate.TabStop = false;
            this.m_groupBoxActivate.Text = "Activate Sage 50 Intelligence Reporting";
            // 
            // m_textBoxKeyCode
            // 
            this.m_textBoxKeyCode.Location = new System.Drawing.Point(96, 27);
            this.m_textBoxKeyCode.Name = "m_textBoxKeyCode";
            this.m_textBoxKeyCode.Size = new System.Drawing.Size(171, 21);
            this.m_textBoxKeyCode.TabIndex = 3;
            this.m_textBoxKeyCode.TextChanged += new System.EventHandler(this.ValidateOnChange);
            // 
            // m_labelKeyCode
            // 
            this.m_labelKeyCode.AutoSize = true;
            this.m_labelKeyCode.Location = new System.Drawing.Point(6, 30);
            this.m_labelKeyCode.Name = "m_labelKeyCode";
            this.m_labelKeyCode.Size = new System.Drawing.Size(87, 13);
            this.m_labelKeyCode.TabIndex = 2;
            this.m_labelKeyCode.Text = "&Activation Code:";
            this.m_labelKeyCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panelHowTo
            // 
            this.m_panelHowTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelHowTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            stackedBorderPanelBorderDef1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
            stackedBorderPanelBorderDef1.Width = 1;
            this.m_panelHowTo.BorderDefs = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef[] {
        stackedBorderPanelBorderDef1};
            this.m_panelHowTo.Controls.Add(this.m_labelHowToNote);
            this.m_panelHowTo.Controls.Add(this.m_labelHowToLine1);
            this.m_panelHowTo.Controls.Add(this.m_labelHowToLine2);
            this.m_panelHowTo.Controls.Add(this.m_labelHowToHeading);
            this.m_panelHowTo.Location = new System.Drawing.Point(12, 97);
            this.m_panelHowTo.Name = "m_panelHowTo";
            this.m_panelHowTo.Padding = new System.Windows.Forms.Padding(1);
            this.m_panelHowTo.Size = new System.Drawing.Size(538, 120);
            this.m_panelHowTo.TabIndex = 2;
            this.m_panelHowTo.TabStop = false;
            // 
            // m_labelHowToNote
            // 
            this.m_labelHowToNote.Location = new System.Drawing.Point(16, 81);
            this.m_labelHowToNote.Name = "m_labelHowToNote";
            this.m_labelHowToNote.Size = new System.Drawing.Size(504, 36);
            this.m_labelHowToNote.TabIndex = 5;
            this.m_labelHowToNote.Text = "Note:  When you purchase Sage 50 Business Intelligenc, the Customer Service repre" +
                "sentative will provide you with a Serial Number and Key Code to activate your pro" +
                "duct.";
            // 
            // m_labelHowToLine1
            // 
            this.m_labelHowToLine1.AutoSize = true;
            this.m_labelHowToLine1.Location = new System.Drawing.Point(16, 34);
            this.m_labelHowToLine1.Name = "m_labelHowToLine1";
            this.m_labelHowToLine1.Size = new System.Drawing.Size(63, 13);
            this.m_labelHowToLine1.TabIndex = 3;
            this.m_labelHowToLine1.Text = "1.   Phone: ";
            // 
            // m_labelHowToLine2
            // 
            this.m_labelHowToLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelHowToLine2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "2.   Learn more online:  ";
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = "Link";
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo2.Value = Sage.Zenvato.Common.WebUtility.BuildProductPrimaryDomainURL(string.Empty, true);
            this.m_labelHowToLine2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2};
            this.m_labelHowToLine2.Location = new System.Drawing.Point(18, 57);
            this.m_labelHowToLine2.Name = "m_labelHowToLine2";
            this.m_labelHowToLine2.Size = new System.Drawing.Size(510, 13);
            this.m_labelHowToLine2.StatusString = null;
            this.m_labelHowToLine2.TabIndex = 8;
            this.m_labelHowToLine2.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.OnHowToLinkClicked);
            // 
            // m_labelHowToHeading
            // 
            this.m_labelHowToHeading.AutoSize = true;
            this.m_labelHowToHeading.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelHowToHeading.Location = new System.Drawing.Point(16, 9);
            this.m_labelHowToHeading.Name = "m_labelHowToHeading";
            this.m_labelHowToHeading.Size = new System.Drawing.Size(251, 13);
            this.m_labelHowToHeading.TabIndex = 3;
            this.m_labelHowToHeading.Text = "How to get Sage 50 Intelligence Reporting";
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelDescription.Location = new System.Drawing.Point(12, 36);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(538, 72);
            this.m_labelDescription.TabIndex = 1;
            this.m_labelDescription.Text = resources.GetString("m_labelDescription.Text");
            // 
            // m_labelHeading
            // 
            this.m_labelHeading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelHeading.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelHeading.Location = new System.Drawing.Point(12, 10);
            this.m_labelHeading.Name = "m_labelHeading";
            this.m_labelHeading.Size = new System.Drawing.Size(538, 23);
            this.m_labelHeading.TabIndex = 0;
            this.m_labelHeading.Text = "Your Sage 50 Intelligence Reporting XX-day trial expires in [x] days";
            this.m_labelHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RegistrationDialog
            // 
            this.AcceptButton = this.m_buttonActivateNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(562, 392);
            this.Controls.Add(this.m_contentPanel);
            this.Controls.Add(this.m_pictureBoxHeading);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RegistrationDialog";
            this.ShowIcon = false;
            this.Text = "Activate Sage 50 Intelligence Reporting";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHeading)).EndInit();
            this.m_contentPanel.ResumeLayout(false);
            this.m_groupBoxActivate.ResumeLayout(false);
            this.m_groupBoxActivate.PerformLayout();
            this.m_panelHowTo.ResumeLayout(false);
            this.m_panelHowTo.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox m_pictureBoxHeading;
        private System.Windows.Forms.Panel m_contentPanel;
        private System.Windows.Forms.Label m_labelHeading;
        private System.Windows.Forms.Label m_labelDescription;
        private Sage.Zenvato.UI.Controls.StackedBorderPanel m_panelHowTo;
        private System.Windows.Forms.Label m_labelHowToHeading;
        private System.Windows.Forms.Label m_labelHowToLine1;
        /// <summary>
        /// Hot spot 0 holds the lead-in text and hot spot 1 the link; SetupDialog rewrites both by
        /// index, so the array must keep this order and length.
        /// </summary>
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelHowToLine2;
        private System.Windows.Forms.Label m_labelHowToNote;
        private System.Windows.Forms.GroupBox m_groupBoxActivate;
        /// <summary>
        /// Its TextChanged event drives ValidateOnChange, and its Text is what Register receives.
        /// </summary>
        private System.Windows.Forms.TextBox m_textBoxKeyCode;
        private System.Windows.Forms.Label m_labelKeyCode;
        private System.Windows.Forms.Button m_buttonHelp;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Button m_buttonContinue;
        /// <summary>
        /// Starts disabled. Its OK result, also used as the AcceptButton result, is what makes
        /// OnFormClosing attempt registration.
        /// </summary>
        private System.Windows.Forms.Button m_buttonActivateNow;

        #endregion
    }
}
