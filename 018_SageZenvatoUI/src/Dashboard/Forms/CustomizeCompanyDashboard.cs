/*
 * Lets the user choose which sections a company dashboard shows, working on a DashboardSettings
 * object supplied by the caller. The constructor enables a top-level box only for each module type
 * found in AvailableItems, then checks boxes and restores sub-options from CurrentItems. Three
 * CheckedChanged handlers keep the nested options in step with their parent: a parent drives its
 * children's Enabled and Checked state, and clearing all three system-check options clears the
 * parent. On OK, CurrentItems is emptied and refilled through CloneAsNew on the available module
 * for each checked box; Cancel leaves the settings untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Dashboard.Forms
{
    public class CustomizeCompanyDashboard : ZenvatoDialog
    {
        /// <summary>
        /// Settings held by reference for the dialog's lifetime; read in the constructor and
        /// rewritten in place by the OK handler, so the caller sees the new selection through its
        /// own object.
        /// </summary>
        private DashboardSettings m_settings;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.GroupBox m_sectionsGroupBox;
        private System.Windows.Forms.CheckBox m_checkBoxSystemHardwareCheck;
        private System.Windows.Forms.CheckBox m_checkBoxCompanyInformation;
        private System.Windows.Forms.CheckBox m_checkBoxBackupAndRestore;
        private System.Windows.Forms.CheckBox m_checkBoxMemoryCheck;
        private System.Windows.Forms.CheckBox m_checkBoxDiskSpaceCheck;
        private System.Windows.Forms.CheckBox m_checkBoxInternalAccReview;
        private System.Windows.Forms.CheckBox m_checkBoxDataVerification;
        private System.Windows.Forms.CheckBox m_checkBoxDataIntegrity;
        private System.Windows.Forms.CheckBox m_checkBoxDataMaintenance;
        private System.Windows.Forms.CheckBox m_checkBoxZenvatoUpdates;
        private System.Windows.Forms.CheckBox m_checkBoxLicensingInformation;
        private System.Windows.Forms.CheckBox m_checkBoxConnectedServices;

        /// <summary>
        /// The designer leaves every section box disabled, so after this runs a top-level box is
        /// usable only if its module type appeared in AvailableItems; sub-options stay disabled
        /// until their parent is checked.
        /// </summary>
        public CustomizeCompanyDashboard(DashboardSettings settings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Data Monitor section must not be visible if Data Monitor feature is not enabled
            this.m_checkBoxInternalAccReview.Visible = FlavorManager.FeatureEnabled("Data Monitor");

            m_settings = settings;

            // Each available item must be a DashboardSettingsModuleInfo or the cast throws; module
            // types with no case below enable nothing.
            foreach (ICustomizationItem item in m_settings.AvailableItems)
            {
                switch ((DashboardModuleType)((DashboardSettingsModuleInfo)item).ModuleType)
                {
                    case DashboardModuleType.CompanyInformation:
                        m_checkBoxCompanyInformation.Enabled = true;
                        break;
                    case DashboardModuleType.BackupAndRestore:
                        m_checkBoxBackupAndRestore.Enabled = true;
                        break;
                    case DashboardModuleType.SystemHardwareCheck:
                        m_checkBoxSystemHardwareCheck.Enabled = true;
                        break;
                    case DashboardModuleType.DataIntegrity:
                        m_checkBoxDataIntegrity.Enabled = true;
                        break;
                    case DashboardModuleType.DataMaintenance:
                        m_checkBoxDataMaintenance.Enabled = true;
                        break;
                    case DashboardModuleType.LicensingInformation:
                        m_checkBoxLicensingInformation.Enabled = true;
                        break;
                    case DashboardModuleType.ConnectedServices:
                        m_checkBoxConnectedServices.Enabled = true;
                        break;
                }
            }            

            // Setting Checked here raises the CheckedChanged handlers, so the order inside each
            // branch matters. A current module whose type was absent from AvailableItems still
            // gets its box checked, but that box stays disabled.
            foreach (DashboardSettingsModuleInfo item in m_settings.CurrentItems)
            {
                if(item.ModuleType == (int)DashboardModuleType.CompanyInformation)
                {
                    m_checkBoxCompanyInformation.Checked = true;
                }

                if (item.ModuleType == (int)DashboardModuleType.BackupAndRestore)
                {
                    m_checkBoxBackupAndRestore.Checked = true;
                }

                if (item.ModuleType == (int)DashboardModuleType.SystemHardwareCheck)
                {
                    // Checking the parent first runs its handler, which enables and checks all
                    // three sub-options; the stored flags below then overwrite that default. If
                    // all three flags are false, Memory and Disk Space clear while Updates is
                    // still set, and clearing Updates trips OnSystemCheckSectionCheckedChanged,
                    // which unchecks the parent again and disables the sub-options.
                    m_checkBoxSystemHardwareCheck.Checked = true;

                    SystemCheckDashboardSettingsModuleInfo systemCheck = item as SystemCheckDashboardSettingsModuleInfo;

                    if(systemCheck!=null)
                    {
                        m_checkBoxMemoryCheck.Checked= systemCheck.ShowMemoryCheck;
                        m_checkBoxDiskSpaceCheck.Checked = systemCheck.ShowDiskSpaceCheck;
                        m_checkBoxZenvatoUpdates.Checked = systemCheck.ShowZenvatoUpdatesCheck;
                    }
                }

                if (item.ModuleType == (int)DashboardModuleType.DataIntegrity)
                {
                    // As with System Check, the parent handler enables and checks both sub-options
                    // before the stored flags replace them; nothing here unchecks Data Integrity
                    // when both flags are false.
                    m_checkBoxDataIntegrity.Checked = true;

                    DataIntegrityDashboardSettingsModuleInfo dataIntegrity = item as DataIntegrityDashboardSettingsModuleInfo;

                    if (dataIntegrity != null)
                    {
                        m_checkBoxDataVerification.Checked = dataIntegrity.ShowDataVerification;
                        m_checkBoxInternalAccReview.Checked = dataIntegrity.ShowInternalAccountingReview;
                    }
                }

                if (item.ModuleType == (int)DashboardModuleType.DataMaintenance)
                {
                    m_checkBoxDataMaintenance.Checked = true;
                }

                if (item.ModuleType == (int)DashboardModuleType.LicensingInformation)
                {
                    m_checkBoxLicensingInformation.Checked = true;
                }

                if (item.ModuleType == (int)DashboardModuleType.ConnectedServices)
                {
                    m_checkBoxConnectedServices.Checked = true;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The resource lookup runs after the base load, replacing the Connected Services
            // caption set by the designer.
            base.OnLoad(e);

            LoadTextResources();
        }

        private void LoadTextResources()
        {
            this.m_checkBoxConnectedServices.Text = ResourceManager.Instance.GetString("Company.NavAid.ConnectedServicesModule.Checkbox");
        }

        /// <summary>
        /// CurrentItems is rebuilt from scratch, so its final order follows the blocks below
        /// (Backup and Restore, Data Maintenance, Licensing, System Check, Company Information,
        /// Data Integrity, Connected Services), not the on-screen order or what the list held
        /// before.
        /// </summary>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
			DashboardSettingsModuleInfo moduleInfo = null;
			m_settings.CurrentItems.Clear();

            if (m_checkBoxBackupAndRestore.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.BackupAndRestore);

                m_settings.CurrentItems.Add((ICustomizationItem)moduleInfo.CloneAsNew());
            }

            if (m_checkBoxDataMaintenance.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.DataMaintenance);

                // Data Maintenance is added only when the available module has this concrete type;
                // otherwise the checked box is dropped without notice.
                if (moduleInfo is DataMaintenanceDashboardSettingsModuleInfo)
                {
                    m_settings.CurrentItems.Add((ICustomizationItem)moduleInfo.CloneAsNew());
                }
            }

            if (m_checkBoxLicensingInformation.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.LicensingInformation);

                m_settings.CurrentItems.Add((ICustomizationItem)moduleInfo.CloneAsNew());
            }

            if (m_checkBoxSystemHardwareCheck.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.SystemHardwareCheck);

                SystemCheckDashboardSettingsModuleInfo systemCheckInfo = moduleInfo as SystemCheckDashboardSettingsModuleInfo;

                // The sub-option flags are written onto the module returned by
                // GetModuleFromAvailable before CloneAsNew is called on it. If that module is not
                // a SystemCheckDashboardSettingsModuleInfo, nothing is added for this box.
                if (systemCheckInfo != null)
                {
                    systemCheckInfo.ShowMemoryCheck = m_checkBoxMemoryCheck.Checked;
                    systemCheckInfo.ShowDiskSpaceCheck = m_checkBoxDiskSpaceCheck.Checked;
                    systemCheckInfo.ShowZenvatoUpdatesCheck = m_checkBoxZenvatoUpdates.Checked;

                    m_settings.CurrentItems.Add((ICustomizationItem)systemCheckInfo.CloneAsNew());
                }
            }

            if (m_checkBoxCompanyInformation.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.CompanyInformation);

                m_settings.CurrentItems.Add((ICustomizationItem)moduleInfo.CloneAsNew());
            }

            if (m_checkBoxDataIntegrity.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.DataIntegrity);

                DataIntegrityDashboardSettingsModuleInfo dataIntegrityInfo = moduleInfo as DataIntegrityDashboardSettingsModuleInfo;

                if (dataIntegrityInfo != null)
                {
                    dataIntegrityInfo.ShowDataVerification = m_checkBoxDataVerification.Checked;
                    dataIntegrityInfo.ShowInternalAccountingReview = m_checkBoxInternalAccReview.Checked;

                    // moduleInfo and dataIntegrityInfo refer to the same object, so the flags set
                    // just above are on the instance passed to CloneAsNew.
                    m_settings.CurrentItems.Add((ICustomizationItem)moduleInfo.CloneAsNew());
                }
            }

            if (m_checkBoxConnectedServices.Checked)
            {
                moduleInfo = m_settings.GetModuleFromAvailable(DashboardModuleType.ConnectedServices);

                m_settings.CurrentItems.Add((ICustomizationItem)moduleInfo.CloneAsNew());
            }
            
            DialogResult = DialogResult.OK;
            Close();
		}


		private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
			// CurrentItems is left as it was; the designer also assigns DialogResult.Cancel to
			// this button.
			DialogResult = DialogResult.Cancel;
			Close();
		}

        /// <summary>
        /// Copies the parent's state into both Enabled and Checked of the three sub-options, so
        /// unchecking System Check clears them and checking it again turns all three on, discarding
        /// earlier per-option choices.
        /// </summary>
        private void m_checkBoxSystemHardwareCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_checkBoxMemoryCheck.Enabled = m_checkBoxSystemHardwareCheck.Checked;
            m_checkBoxMemoryCheck.Checked = m_checkBoxSystemHardwareCheck.Checked;
            m_checkBoxDiskSpaceCheck.Enabled = m_checkBoxSystemHardwareCheck.Checked;
            m_checkBoxDiskSpaceCheck.Checked = m_checkBoxSystemHardwareCheck.Checked;
            m_checkBoxZenvatoUpdates.Enabled = m_checkBoxSystemHardwareCheck.Checked;
            m_checkBoxZenvatoUpdates.Checked = m_checkBoxSystemHardwareCheck.Checked;
        }

        /// <summary>
        /// Same parent-to-child mirroring for the two Data Integrity sub-options.
        /// </summary>
        private void m_checkBoxDataIntegrity_CheckedChanged(object sender, EventArgs e)
        {
            m_checkBoxDataVerification.Enabled = m_checkBoxDataIntegrity.Checked;
            m_checkBoxDataVerification.Checked = m_checkBoxDataIntegrity.Checked;
            m_checkBoxInternalAccReview.Enabled = m_checkBoxDataIntegrity.Checked;
            m_checkBoxInternalAccReview.Checked = m_checkBoxDataIntegrity.Checked;
        }

        /// <summary>
        /// Wired to the Memory, Disk Space and Updates boxes. Clearing the last checked one
        /// unchecks System Check, whose handler then disables all three; that handler's own
        /// unchecking re-enters here, but setting the parent to false again raises no further
        /// event. This handler never checks the parent.
        /// </summary>
        private void OnSystemCheckSectionCheckedChanged(object sender, EventArgs e)
        {
            if (!m_checkBoxZenvatoUpdates.Checked && !m_checkBoxDiskSpaceCheck.Checked && !m_checkBoxMemoryCheck.Checked)
            {
                m_checkBoxSystemHardwareCheck.Checked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every section box starts disabled; only System Check, Data Integrity
        /// and the three system-check options have CheckedChanged handlers attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_sectionsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_checkBoxZenvatoUpdates = new System.Windows.Forms.CheckBox();
            this.m_checkBoxDataMaintenance = new System.Windows.Forms.CheckBox();
            this.m_checkBoxInternalAccReview = new System.Windows.Forms.CheckBox();
            this.m_checkBoxDataVerification = new System.Windows.Forms.CheckBox();
            this.m_checkBoxDataIntegrity = new System.Windows.Forms.CheckBox();
            this.m_checkBoxDiskSpaceCheck = new System.Windows.Forms.CheckBox();
            this.m_checkBoxMemoryCheck = new System.Windows.Forms.CheckBox();
            this.m_checkBoxSystemHardwareCheck = new System.Windows.Forms.CheckBox();
            this.m_checkBoxCompanyInformation = new System.Windows.Forms.CheckBox();
            this.m_checkBoxBackupAndRestore = new System.Windows.Forms.CheckBox();
            this.m_checkBoxLicensingInformation = new System.Windows.Forms.CheckBox();
            this.m_checkBoxConnectedServices = new System.Windows.Forms.CheckBox();
            this.m_sectionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(92, 31);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(80, 340);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 6;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(172, 340);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 7;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_sectionsGroupBox
            // 
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxLicensingInformation);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxZenvatoUpdates);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxDataMaintenance);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxInternalAccReview);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxDataVerification);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxDataIntegrity);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxDiskSpaceCheck);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxMemoryCheck);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxSystemHardwareCheck);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxCompanyInformation);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxBackupAndRestore);
            this.m_sectionsGroupBox.Controls.Add(this.m_checkBoxConnectedServices);
            this.m_sectionsGroupBox.Location = new System.Drawing.Point(11, 13);
            this.m_sectionsGroupBox.Name = "m_sectionsGroupBox";
            this.m_sectionsGroupBox.Size = new System.Drawing.Size(303, 320);
            this.m_sectionsGroupBox.TabIndex = 8;
            this.m_sectionsGroupBox.TabStop = false;
            this.m_sectionsGroupBox.Text = "Show Sections";
            // 
            // m_checkBoxZenvatoUpdates
            // 
            this.m_checkBoxZenvatoUpdates.AutoSize = true;
            this.m_checkBoxZenvatoUpdates.Enabled = false;
            this.m_checkBoxZenvatoUpdates.Location = new System.Drawing.Point(31, 121);
            this.m_checkBoxZenvatoUpdates.Name = "m_checkBoxZenvatoUpdates";
            this.m_checkBoxZenvatoUpdates.Size = new System.Drawing.Size(66, 17);
            this.m_checkBoxZenvatoUpdates.TabIndex = 9;
            this.m_checkBoxZenvatoUpdates.Text = "U&pdates";
            this.m_checkBoxZenvatoUpdates.UseVisualStyleBackColor = true;
            this.m_checkBoxZenvatoUpdates.CheckedChanged += new System.EventHandler(this.OnSystemCheckSectionCheckedChanged);
            // 
            // m_checkBoxDataMaintenance
            // 
            this.m_checkBoxDataMaintenance.AutoSize = true;
            this.m_checkBoxDataMaintenance.Enabled = false;
            this.m_checkBoxDataMaintenance.Location = new System.Drawing.Point(11, 215);
            this.m_checkBoxDataMaintenance.Name = "m_checkBoxDataMaintenance";
            this.m_checkBoxDataMaintenance.Size = new System.Drawing.Size(114, 17);
            this.m_checkBoxDataMaintenance.TabIndex = 8;
            this.m_checkBoxDataMaintenance.Text = "Data &Maintenance";
            this.m_checkBoxDataMaintenance.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxInternalAccReview
            // 
            this.m_checkBoxInternalAccReview.AutoSize = true;
            this.m_checkBoxInternalAccReview.Enabled = false;
            this.m_checkBoxInternalAccReview.Location = new System.Drawing.Point(31, 192);
            this.m_checkBoxInternalAccReview.Name = "m_checkBoxInternalAccReview";
            this.m_checkBoxInternalAccReview.Size = new System.Drawing.Size(157, 17);
            this.m_checkBoxInternalAccReview.TabIndex = 7;
            this.m_checkBoxInternalAccReview.Text = "Internal &Accounting Review";
            this.m_checkBoxInternalAccReview.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxDataVerification
            // 
            this.m_checkBoxDataVerification.AutoSize = true;
            this.m_checkBoxDataVerification.Enabled = false;
            this.m_checkBoxDataVerification.Location = new System.Drawing.Point(31, 167);
            this.m_checkBoxDataVerification.Name = "m_checkBoxDataVerification";
            this.m_checkBoxDataVerification.Size = new System.Drawing.Size(104, 17);
            this.m_checkBoxDataVerification.TabIndex = 6;
            this.m_checkBoxDataVerification.Text = "Data &Verification";
            this.m_checkBoxDataVerification.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxDataIntegrity
            // 
            this.m_checkBoxDataIntegrity.AutoSize = true;
            this.m_checkBoxDataIntegrity.Enabled = false;
            this.m_checkBoxDataIntegrity.Location = new System.Drawing.Point(11, 144);
            this.m_checkBoxDataIntegrity.Name = "m_checkBoxDataIntegrity";
            this.m_checkBoxDataIntegrity.Size = new System.Drawing.Size(89, 17);
            this.m_checkBoxDataIntegrity.TabIndex = 5;
            this.m_checkBoxDataIntegrity.Text = "Data &Integrity";
            this.m_checkBoxDataIntegrity.UseVisualStyleBackColor = true;
            this.m_checkBoxDataIntegrity.CheckedChanged += new System.EventHandler(this.m_checkBoxDataIntegrity_CheckedChanged);
            // 
            // m_checkBoxDiskSpaceCheck
            // 
            this.m_checkBoxDiskSpaceCheck.AutoSize = true;
            this.m_checkBoxDiskSpaceCheck.Enabled = false;
            this.m_checkBoxDiskSpaceCheck.Location = new System.Drawing.Point(31, 97);
            this.m_checkBoxDiskSpaceCheck.Name = "m_checkBoxDiskSpaceCheck";
            this.m_checkBoxDiskSpaceCheck.Size = new System.Drawing.Size(115, 17);
            this.m_checkBoxDiskSpaceCheck.TabIndex = 4;
            this.m_checkBoxDiskSpaceCheck.Text = "&Disk Space Check";
            this.m_checkBoxDiskSpaceCheck.UseVisualStyleBackColor = true;
            this.m_checkBoxDiskSpaceCheck.CheckedChanged += new System.EventHandler(this.OnSystemCheckSectionCheckedChanged);
            // 
            // m_checkBoxMemoryCheck
            // 
            this.m_checkBoxMemoryCheck.AutoSize = true;
            this.m_checkBoxMemoryCheck.Enabled = false;
            this.m_checkBoxMemoryCheck.Location = new System.Drawing.Point(31, 73);
            this.m_checkBoxMemoryCheck.Name = "m_checkBoxMemoryCheck";
            this.m_checkBoxMemoryCheck.Size = new System.Drawing.Size(97, 17);
            this.m_checkBoxMemoryCheck.TabIndex = 3;
            this.m_checkBoxMemoryCheck.Text = "&Memory Check";
            this.m_checkBoxMemoryCheck.UseVisualStyleBackColor = true;
            this.m_checkBoxMemoryCheck.CheckedChanged += new System.EventHandler(this.OnSystemCheckSectionCheckedChanged);
            // 
            // m_checkBoxSystemHardwareCheck
            // 
            this.m_checkBoxSystemHardwareCheck.AutoSize = true;
            this.m_checkBoxSystemHardwareCheck.Enabled = false;
            this.m_checkBoxSystemHardwareCheck.Location = new System.Drawing.Point(11, 49);
            this.m_checkBoxSystemHardwareCheck.Name = "m_checkBoxSystemHardwareCheck";
            this.m_checkBoxSystemHardwareCheck.Size = new System.Drawing.Size(94, 17);
            this.m_checkBoxSystemHardwareCheck.TabIndex = 2;
            this.m_checkBoxSystemHardwareCheck.Text = "&System Check";
            this.m_checkBoxSystemHardwareCheck.UseVisualStyleBackColor = true;
            this.m_checkBoxSystemHardwareCheck.CheckedChanged += new System.EventHandler(this.m_checkBoxSystemHardwareCheck_CheckedChanged);
            // 
            // m_checkBoxCompanyInformation
            // 
            this.m_checkBoxCompanyInformation.AutoSize = true;
            this.m_checkBoxCompanyInformation.Enabled = false;
            this.m_checkBoxCompanyInformation.Location = new System.Drawing.Point(11, 263);
            this.m_checkBoxCompanyInformation.Name = "m_checkBoxCompanyInformation";
            this.m_checkBoxCompanyInformation.Size = new System.Drawing.Size(135, 17);
            this.m_checkBoxCompanyInformation.TabIndex = 1;
            this.m_checkBoxCompanyInformation.Text = "&Company Maintenance";
            this.m_checkBoxCompanyInformation.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxBackupAndRestore
            // 
            this.m_checkBoxBackupAndRestore.AutoSize = true;
            this.m_checkBoxBackupAndRestore.Enabled = false;
            this.m_checkBoxBackupAndRestore.Location = new System.Drawing.Point(11, 25);
            this.m_checkBoxBackupAndRestore.Name = "m_checkBoxBackupAndRestore";
            this.m_checkBoxBackupAndRestore.Size = new System.Drawing.Size(155, 17);
            this.m_checkBoxBackupAndRestore.TabIndex = 0;
            this.m_checkBoxBackupAndRestore.Text = "&Back Up and Restore Data";
            this.m_checkBoxBackupAndRestore.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxLicensingInformation
            // 
            this.m_checkBoxLicensingInformation.AutoSize = true;
            this.m_checkBoxLicensingInformation.Enabled = false;
            this.m_checkBoxLicensingInformation.Location = new System.Drawing.Point(11, 239);
            this.m_checkBoxLicensingInformation.Name = "m_checkBoxLicensingInformation";
            this.m_checkBoxLicensingInformation.Size = new System.Drawing.Size(126, 17);
            this.m_checkBoxLicensingInformation.TabIndex = 10;
            this.m_checkBoxLicensingInformation.Text = "&Licensing Information";
            this.m_checkBoxLicensingInformation.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxConnectedServices
            // 
            this.m_checkBoxConnectedServices.AutoSize = true;
            this.m_checkBoxConnectedServices.Enabled = false;
            this.m_checkBoxConnectedServices.Location = new System.Drawing.Point(11, 287);
            this.m_checkBoxConnectedServices.Name = "m_checkBoxConnectedServices";
            this.m_checkBoxConnectedServices.Size = new System.Drawing.Size(155, 17);
            this.m_checkBoxConnectedServices.TabIndex = 11;
            this.m_checkBoxConnectedServices.Text = "Co&nnected Services";
            this.m_checkBoxConnectedServices.UseVisualStyleBackColor = true;
            // 
            // CustomizeCompanyDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 375);
            this.Controls.Add(this.m_sectionsGroupBox);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Name = "CustomizeCompanyDashboard";
            this.Text = "Settings for System Dashboard";
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_sectionsGroupBox, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.m_sectionsGroupBox.ResumeLayout(false);
            this.m_sectionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
