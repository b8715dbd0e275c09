/*
 * A dialog that shows the current entitlement state and lets a tester pick replacement values,
 * which Save writes as named test values into the machine/user preference store. OnLoad reads the
 * entitlement and payroll services to fill the "As of Today" labels and seed the editable
 * controls, then runs the Disable/Toggle helpers that keep dependent controls consistent. The same
 * helpers run again from the change handlers whenever a service type, level or checkbox changes.
 * Save writes the same set of names that Reset removes, and they end the dialog with OK and Cancel
 * respectively.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.Activation;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BusinessLogic.AIDocCapture;

namespace Sage.Zenvato.UI.EntitlementsTestHarness
{
    /// <summary>
    /// Modal test dialog built on the shared dialog base; all state lives in its controls plus the
    /// single level captured at load.
    /// </summary>
    public class EntitlementsTestHarness : ZenvatoDialog
    {
        #region Internal Enumerations
        /// <summary>
        /// The Description strings must match the items added to m_ServiceTypePanelComboBox
        /// character for character, because every type check compares SelectedItem.ToString() with
        /// EnumDescriptions.GetDescription of a member. Renaming one side without the other makes
        /// those comparisons fail silently.
        /// </summary>
        public enum ServiceType
        {
            [Description("None")]
            None = 0,
            [Description("Business Care")]
            BusinessCare = 1,
            [Description("Monthly Subscription")]
            MonthlySubscription,
            [Description("Unbundled Business Care")]
            UnbundledBizCare,
            [Description("Unbundled Monthly Subscription")]
            UnbundledSubscription
        }

        #endregion

        #region Constant Data Members
        /// <summary>
        /// Lowercase flag text used by most setters; PayPerUse_ToRegistry writes "TRUE"/"FALSE" in
        /// uppercase instead.
        /// </summary>
        private const string TRUE = "true";
        private const string FALSE = "false";
        /// <summary>
        /// Default EIN count text, and the text the credits box is reset to when AI document
        /// capture is unchecked.
        /// </summary>
        private const string ZERO = "0";
        /// <summary>
        /// Written as the tax registration value when Add On Payroll is checked; an empty string is
        /// written otherwise.
        /// </summary>
        private const string STAND_ALONE_PAYROLL = "SPR";
        /// <summary>
        /// Upper bound applied to the saved EIN count; the "( 0 - 255 )" hint label shows the same
        /// range.
        /// </summary>
        private const Int32 EIN_MAX = 255;
        /// <summary>
        /// Compared with the tax service subscription level at load to decide "Unlimited Metering:
        /// Yes", and returned as the payroll tier limit when unlimited metering is checked.
        /// </summary>
        private const Int32 UNLIMITED_PAYROLL = 999;
        /// <summary>
        /// A company tier limit equal to this is shown as "Unlimited" at load, and it is saved in
        /// place of the text box value when the Unlimited option is selected.
        /// </summary>
        private const Int32 UNLIMITED_COMPANY_TIERING = 9999;
        /// <summary>
        /// Floor for the saved monthly credits; parsed values below it are raised to it.
        /// </summary>
        private const Int32 MIN_AIDC_CREDITS_INPUT = 0;
        #endregion

        #region Internal Data Members

        /// <summary>
        /// Level text captured once in OnLoad from the entitlement in force when the dialog opened.
        /// Save writes it unchanged, whatever the tester selects afterwards. In the None case it
        /// holds the BusinessCareLevel.None name rather than the "NA" shown on screen.
        /// </summary>
        private string m_TestPreviousServiceLevel;

        #endregion

        #region Designer Data Members

        private System.ComponentModel.IContainer components = null;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_TitleLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_ServiceLevelLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_CurrentServiceLevel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_ServiceEndDateLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_CurrentServiceLevelEndDate;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_EFileLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_EFile;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_NumOfEINsLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_NumOfEINs;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_SaveButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_CancelButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTabControl m_TabPage;
        private System.Windows.Forms.TabPage m_BizCareSubscriptionTab;
        private Sage.Zenvato.UI.Controls.ZenvatoPanel m_Panel1;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox m_EFilePanelCheckBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox m_ServiceLevelPanelComboBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_NumOfEINsPanelLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_ServiceLevelPanelLabel;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_NumOfEINsPanelTextBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_StartDatePanelLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_EndDatePanelLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar m_StartDateMonthCalendar;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar m_EndDateMonthCalendar;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageRadioButton m_UpgradesDowngradesRadioButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageRadioButton m_RenewalRadioButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageRadioButton m_CancellationsRadioButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_CurrentServiceTypeLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_CurrentServiceType;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox m_ServiceTypePanelComboBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_ServiceTypePanelLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_EINLimitLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_UnlimitedPayroll;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_UnlimitedPayrollLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_ResetButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox m_UnlimitedPayrollCheckBox;
        /// <summary>
        /// Starts disabled in the designer; only DisablePayrollCheckBox enables it, and only for
        /// the two unbundled service types.
        /// </summary>
        private System.Windows.Forms.CheckBox AddPayrollCheckBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_Payroll;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel PayrollLabel;
        private System.Windows.Forms.TabPage m_PayPerUsePayrollTab;
        /// <summary>
        /// Gates only the enabled state of the pay-per-use calendars; its value and both calendar
        /// dates are saved whether it is checked or not.
        /// </summary>
        private System.Windows.Forms.CheckBox enablePayPerUse;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_PayPerUseStartDatePanelLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_PayPerUseEndDatePanelLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar m_payPerUseStartDateCalendar;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar m_payPerUseEndDateCalendar;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel sageLabel1;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_PayPerUsePayrollAsOfToday;
        /// <summary>
        /// Items have the form "Payroll Tier a-b"; GetPayrollTierUpperLimit relies on that shape to
        /// pull out b.
        /// </summary>
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox m_PayrollTieringLevels;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_currCompLimitLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_currCompLimit;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_compLimitLabel;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_compLimit;
        /// <summary>
        /// Checking this disables m_compLimit through its CheckedChanged handler; m_compLimitOpt
        /// has no handler of its own and re-enables the box only by unchecking this one.
        /// </summary>
        private System.Windows.Forms.RadioButton m_compUnlimitedOpt;
        private System.Windows.Forms.RadioButton m_compLimitOpt;
        private System.Windows.Forms.TabPage m_tabPageSageDrive;
        /// <summary>
        /// Seeded from the current multi-user setting; Save writes only when the tester changes it.
        /// </summary>
        private System.Windows.Forms.CheckBox m_checkBoxSageDriveMultiUser;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox m_1099PanelCheckBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox m_CloudHostedCheckBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox m_AIDCCheckBox;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_AIDCMonthlyCreditsTextBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_AIDCMonthlyCreditsLabel;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls only; no entitlement data is read until OnLoad.
        /// </summary>
        public EntitlementsTestHarness()
        {
            InitializeComponent();
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Runs base loading first, then fills labels and seeds controls in an order the later
        /// helpers depend on: checkbox states are set before DisableCloudHosted and Disable1099 may
        /// clear them, and the type and level selections are made before the dependency helpers
        /// read them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The EIN range label is only a hint and stays greyed out.
            m_EINLimitLabel.Enabled = false;
            if (Sage.Zenvato.BusinessLogic.PayrollService.HasEFileSubscription())
            {
                m_EFile.Text = ResourceManager.Instance.GetString("Yes");
                m_NumOfEINs.Text = Sage.Zenvato.BusinessLogic.PayrollService.GetCachedEFileNumEINsCurrOrExp().ToString();
                m_EFilePanelCheckBox.Checked = true;
                // SelectedText inserts at the caret, and the box is empty at this point, so the
                // inserted count becomes the whole text.
                m_NumOfEINsPanelTextBox.SelectedText = m_NumOfEINs.Text;
            }
            else
            {
                m_EFile.Text = ResourceManager.Instance.GetString("No");
                m_EFilePanelCheckBox.Checked = false;
                m_NumOfEINsPanelTextBox.SelectedText = ZERO;
                // Without e-file the read-only EIN count row is hidden; ResetEINTextBoxNumber
                // later relies on m_EFile holding the localized "No".
                m_NumOfEINsLabel.Hide();
                m_NumOfEINs.Hide();
            }

            // An empty employee-limits string counts as having no payroll subscription and leaves
            // the label blank. Otherwise "Yes" is shown only when the tax service level for the
            // company working date equals UNLIMITED_PAYROLL.
            if (Sage.Zenvato.BusinessLogic.PayrollService.GetCurrentSubscriptionEmployeeLimits() != String.Empty)
            {
                if (GeneralInterop.GetTaxServiceSubscriptionLevel(Sage.Zenvato.BusinessLogic.Company.WorkingDate) == UNLIMITED_PAYROLL)
                {
                    m_UnlimitedPayroll.Text = ResourceManager.Instance.GetString("Yes");
                    m_UnlimitedPayrollCheckBox.Checked = true;
                }
                else
                {
                    m_UnlimitedPayroll.Text = ResourceManager.Instance.GetString("No");
                    m_UnlimitedPayrollCheckBox.Checked = false;
                }
            }
            else
            {
                m_UnlimitedPayroll.Text = String.Empty;
                m_UnlimitedPayrollCheckBox.Checked = false;
            }

            // Set before DisableCloudHosted runs below, which unchecks it unless the selected type
            // is Unbundled Monthly Subscription.
            m_CloudHostedCheckBox.Checked = CompanyContext.Instance.Services.Entitlement.GetIsCloudHosted();

            // Also fires the AI document capture CheckedChanged handler while the checkbox is
            // being set.
            InitAIDCElements();

            ServiceType currServiceType = GetServiceType();

            m_CurrentServiceType.Text = EnumDescriptions.GetDescription(currServiceType);

            // Subscription types take their level and end date from the software subscription, and
            // BusinessCare types from the BusinessCare level. None shows "NA", falls back to the
            // payroll end date, and locks the level combo.
            switch (currServiceType)
            {
                case ServiceType.MonthlySubscription:
                case ServiceType.UnbundledSubscription:
                    m_CurrentServiceLevelEndDate.Text = GetServiceEndDateText(CompanyContext.Instance.Services.Entitlement.GetSoftwareSubscriptionEndDate());
                    m_CurrentServiceLevel.Text = CompanyContext.Instance.Services.Entitlement.CurrentSoftwareSubscriptionLevel.ToString();
                    m_TestPreviousServiceLevel = m_CurrentServiceLevel.Text;
                    break;

                case ServiceType.BusinessCare:
                case ServiceType.UnbundledBizCare:
                    m_CurrentServiceLevelEndDate.Text = GetServiceEndDateText(CompanyContext.Instance.Services.Entitlement.GetBusinessCareSubscriptionEndDate());
                    m_CurrentServiceLevel.Text = CompanyContext.Instance.Services.Entitlement.CurrentBusinessCareLevel.ToString();
                    m_TestPreviousServiceLevel = m_CurrentServiceLevel.Text;
                    break;

                default:
                    m_CurrentServiceLevel.Text = ResourceManager.Instance.GetString("NA");
                    m_TestPreviousServiceLevel = Sage.Zenvato.DataTypes.BusinessCareLevel.None.ToString();
                    m_CurrentServiceLevelEndDate.Text = GetServiceEndDateText(CompanyContext.Instance.Services.Entitlement.GetPayrollSubscriptionEndDate());
                    m_ServiceLevelPanelLabel.Enabled = false;
                    m_ServiceLevelPanelComboBox.Enabled = false;
                    break;
            }

            // Assigning SelectedItem raises the type combo handler, which rewrites the level
            // selection (None for BusinessCare or MonthlySubscription, ProOnly for the unbundled
            // types). The next line therefore restores the current level afterwards; for example,
            // BusinessCare at Gold goes None, then Gold.
            m_ServiceTypePanelComboBox.SelectedItem = m_CurrentServiceType.Text;
            m_ServiceLevelPanelComboBox.SelectedItem = m_CurrentServiceLevel.Text;

            // These helpers run after both selections so that enabled and checked states match the
            // loaded entitlement before the dialog is shown.
            TogglePayrollTierComboBox();
            DisableMtrCheckBox();
            DisableCloudHosted();
            Disable1099();
            // Called only here, so the label shows the Add On Payroll state produced during load,
            // which the type selection above derives from whether a payroll end date is set.
            UpdatePayrollLabel();
            if (Sage.Zenvato.BusinessLogic.PayrollService.HasCurrentPPUSubscription())
            {
                m_PayPerUsePayrollAsOfToday.Text = ResourceManager.Instance.GetString("Yes");
            }
            else
            {
                m_PayPerUsePayrollAsOfToday.Text = ResourceManager.Instance.GetString("No");
            }

            // Fills the current company tier display and seeds the Limit/Unlimited options.
            LoadCompanyTieringInfo();
            
            // Save compares the checkbox against this same service call to decide whether to write
            // anything.
            m_checkBoxSageDriveMultiUser.Checked = CompanyContext.Instance.Services.Entitlement.GetSageDriveMultiUserEnabled();
            
        }

        /// <summary>
        /// The checkbox is assigned before the credits text, so its CheckedChanged handler cannot
        /// be relied on for the final state. UpdateAIDCMonthelyCreditsUI runs again at the end,
        /// which also resets the text to "0" when capture is off.
        /// </summary>
        private void InitAIDCElements()
        {
            m_AIDCCheckBox.Checked = AIDocCaptureModel.HasAIDC();
            m_AIDCMonthlyCreditsTextBox.Text = AIDocCaptureModel.GetAIDCMonthlyCredits().ToString();
            UpdateAIDCMonthelyCreditsUI();
        }

        /// <summary>
        /// Parses the credits box for Save. TryParse writes 0 to the out value on failure, so "abc"
        /// or an overflowing "99999999999" gives 0, "-5" is raised to 0 by the Max, and "40" stays
        /// 40. The initial assignment is always overwritten by TryParse.
        /// </summary>
        private static int ParseAIDCMonthlyCredits(string monthlyCreditsStr)
        {
            int monthlyCredits = MIN_AIDC_CREDITS_INPUT;
            if (Int32.TryParse(monthlyCreditsStr, out monthlyCredits)) // no need to print error message, allow them to have limited number of free test.
            {
                monthlyCredits = Math.Max(monthlyCredits, MIN_AIDC_CREDITS_INPUT);
            }

            return monthlyCredits;
        }

        /// <summary>
        /// Shared writer: opens a preference session for the group and mode, selects the root key,
        /// writes one value, and disposes the session through using. Its defaults (LocalMachine,
        /// User, Write) match the dedicated setters below.
        /// </summary>
        private static void SetKeyToRegistry(string key, string value, RegistryRootEnum root = RegistryRootEnum.LocalMachine, PreferenceGroup group = PreferenceGroup.User, RegistryOpenMode openMode = RegistryOpenMode.Write)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(group, openMode))
            {
                prefs.SetCurrentKey(root, group, openMode);
                
                prefs.SetValue(key, value);
            }
        }

        /// <summary>
        /// Saves the start calendar's SelectionEnd as DateTime.ToString text, so the stored format
        /// follows the current culture.
        /// </summary>
        private static void SetStartTestDate_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testBizCareDate", value); 
            }
        }

        /// <summary>
        /// Saves the end calendar's SelectionEnd in the same culture-dependent text form as the
        /// start date.
        /// </summary>
        private static void SetEndTestDate_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testServiceEndDate", value);
            }
        }

        /// <summary>
        /// Receives the level combo's selected item text, for example "Gold" or "ProOnly".
        /// </summary>
        private static void SetTestServiceLevel_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testBizCareLevel", value);
            }
        }

        /// <summary>
        /// Despite its name, it writes any value name passed in; Save uses it for the stand-alone
        /// flag, the tax registration value and the multi-user override.
        /// </summary>
        private static void SetTestServiceType_ToRegistry(String serviceType, String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue(serviceType, value);
            }
        }

        /// <summary>
        /// Holds the level captured at load, not the one selected in the dialog.
        /// </summary>
        private static void SetTestPreviousServiceLevel_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testPreviousServiceLevel", value);
            }
        }

        private static void SetTestTaxEFile_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testHasEfile", value);
            }
        }

        /// <summary>
        /// Receives TRUE only when unlimited metering is checked and the level is not Platinum; see
        /// Save.
        /// </summary>
        private static void SetTestUnlimitedPayrollMeteringAddOn_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testHasMtrAddOn", value);
            }
        }

        /// <summary>
        /// Uses the shared writer with its default root, group and mode.
        /// </summary>
        private static void SetTestHasAIDC_ToRegistry(String value)
        {
            SetKeyToRegistry("sage.testHasAIDC", value);
        }

        private static void SetTestAIDCCredits_ToRegistry(String value)
        {
            SetKeyToRegistry("sage.testAIDCMonthlyCredits", value);
        }

        private static void SetCloudHosted_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testIsCloudHosted", value);
            }
        }

        /// <summary>
        /// Flags that only 1099s are e-filed; Disable1099 keeps it from being checked together with
        /// e-file.
        /// </summary>
        private static void SetTest1099s_ToRegistry(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue("sage.testEfile1099sOnly", value);
            }
        }

        /// <summary>
        /// Save passes true when neither e-file nor 1099s is checked, which stores "0" regardless
        /// of the text box.
        /// </summary>
        private void SetEINs_ToRegistry(Boolean useDefault)
        {
            if (useDefault)
            {
                SetTestStringValue_ToRegistry("sage.testEfileNumEINs", ZERO);
            }
            else
            {
                // Counts above EIN_MAX are stored as 255. For example, 300 stores "255" and 12
                // stores "12". Text that is not a number stores "0", and negatives are raised to 0.
                int numEINs;
                // On unparsable text TryParse leaves numEINs at 0, which the else branch stores.
                Int32.TryParse(m_NumOfEINsPanelTextBox.Text, out numEINs);
                if (numEINs > EIN_MAX)
                {
                    SetTestStringValue_ToRegistry("sage.testEfileNumEINs", EIN_MAX.ToString());
                }
                else
                {
                    SetTestStringValue_ToRegistry("sage.testEfileNumEINs", Math.Max(numEINs, 0).ToString());
                }
            }
        }

        /// <summary>
        /// Writes false under the name and then removes that name, in that order, within one
        /// preference session.
        /// </summary>
        private static void RemoveRegValue(String value)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue(value, false);
                prefs.RemoveValue(value);
            }
        }

        /// <summary>
        /// Public so other code can classify the current entitlement. For a stand-alone product, a
        /// ProOnly BusinessCare level gives UnbundledBizCare, None gives None, and anything else
        /// gives BusinessCare. Otherwise the PaywSub6 software level wins first
        /// (UnbundledSubscription), then a None BusinessCare level gives MonthlySubscription, else
        /// BusinessCare. MonthlySubscription and UnbundledSubscription therefore only arise for
        /// non-stand-alone products, and None only for stand-alone ones.
        /// </summary>
        public static ServiceType GetServiceType()
        {
            ServiceType currServiceType;

            if (SoftwareSubscriptionService.Instance.IsStandAloneProduct)
            {
                if (CompanyContext.Instance.Services.Entitlement.CurrentBusinessCareLevel == BusinessCareLevel.ProOnly)
                {
                    currServiceType = ServiceType.UnbundledBizCare;
                }
                else if (CompanyContext.Instance.Services.Entitlement.CurrentBusinessCareLevel == BusinessCareLevel.None)
                {
                    currServiceType = ServiceType.None;
                }
                else
                {
                    currServiceType = ServiceType.BusinessCare;
                }
            }
            else
            {
                if (CompanyContext.Instance.Services.Entitlement.CurrentSoftwareSubscriptionLevel == SoftwareSubscriptionLevel.PaywSub6)
                {
                    currServiceType = ServiceType.UnbundledSubscription;
                }
                else if (CompanyContext.Instance.Services.Entitlement.CurrentBusinessCareLevel == BusinessCareLevel.None)
                {
                    currServiceType = ServiceType.MonthlySubscription;
                }
                else
                {
                    currServiceType = ServiceType.BusinessCare;
                }
            }

            return currServiceType;
        }

        /// <summary>
        /// Clears the box and reinserts the loaded count, choosing by comparing m_EFile's text with
        /// the localized "Yes" that OnLoad wrote; without e-file it inserts "0".
        /// </summary>
        private void ResetEINTextBoxNumber()
        {
            m_NumOfEINsPanelTextBox.Clear();
            if (m_EFile.Text == ResourceManager.Instance.GetString("Yes"))
            {
                m_NumOfEINsPanelTextBox.SelectedText = m_NumOfEINs.Text;
            }
            else
            {
                m_NumOfEINsPanelTextBox.SelectedText = ZERO;
            }
        }

        /// <summary>
        /// Compares dates only, so an end date of today still shows as a date. Yesterday shows the
        /// localized expired text, or an empty string when GetServiceType returns None. This calls
        /// GetServiceType again instead of using the type OnLoad computed.
        /// </summary>
        private String GetServiceEndDateText(DateTime date)
        {
            String text = String.Empty; 
            if (date.Date < DateTime.Now.Date)
            {
                if (GetServiceType() != ServiceType.None)
                {
                    text = ResourceManager.Instance.GetString("Subscription.Expired");
                }
            }
            else
            {
                text = date.ToShortDateString();
            }
            return text;
        }

        /// <summary>
        /// With Add On Payroll checked, the unlimited box is enabled and keeps its state. Otherwise
        /// it is forced checked only when the level combo text is "Platinum" and then disabled. For
        /// example, Gold without payroll gives unchecked and disabled. Changing Checked here raises
        /// its handler, which re-runs TogglePayrollTierComboBox.
        /// </summary>
        private void DisableMtrCheckBox()
        {
            if (AddPayrollCheckBox.Checked)
            {
                m_UnlimitedPayrollCheckBox.Enabled = true;
            }
            else
            {
                if (m_ServiceLevelPanelComboBox.Text == DataTypes.BusinessCareLevel.Platinum.ToString())
                {
                    m_UnlimitedPayrollCheckBox.Checked = true;
                }
                else
                {
                    m_UnlimitedPayrollCheckBox.Checked = false;
                }

                m_UnlimitedPayrollCheckBox.Enabled = false;
            }
        }

        private void UpdatePayrollLabel()
        {
            if (AddPayrollCheckBox.Checked)
            {
                m_Payroll.Text = ResourceManager.Instance.GetString("Yes");
            }
            else
            {
                m_Payroll.Text = ResourceManager.Instance.GetString("No");
            }
        }

        /// <summary>
        /// Unbundled types enable Add On Payroll and check it when the payroll end date is anything
        /// but DateTime.MinValue. All other types disable and uncheck it, so a manual check is
        /// overwritten each time the type or level changes.
        /// </summary>
        private void DisablePayrollCheckBox()
        {
            if (((m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.UnbundledBizCare)) || (m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.UnbundledSubscription))))
            {
                AddPayrollCheckBox.Enabled = true;

                if (CompanyContext.Instance.Services.Entitlement.GetPayrollSubscriptionEndDate() != DateTime.MinValue)
                {
                    AddPayrollCheckBox.Checked = true;
                }
                else
                {
                    AddPayrollCheckBox.Checked = false;
                }
            }
            else
            {
                AddPayrollCheckBox.Enabled = false;
                AddPayrollCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Unchecking writes "0" into the credits box, so re-checking starts from 0 rather than the
        /// loaded credits.
        /// </summary>
        private void UpdateAIDCMonthelyCreditsUI()
        {
            m_AIDCMonthlyCreditsTextBox.Enabled = m_AIDCCheckBox.Checked;
            m_AIDCMonthlyCreditsLabel.Enabled = m_AIDCCheckBox.Checked;

            if (!m_AIDCCheckBox.Checked)
            {
                m_AIDCMonthlyCreditsTextBox.Text = ZERO;
            }
        }

        /// <summary>
        /// Cloud hosting can only be set for Unbundled Monthly Subscription; any other type
        /// unchecks it, including a cloud-hosted value loaded at open.
        /// </summary>
        private void DisableCloudHosted()
        {
            if (m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.UnbundledSubscription))
            {
                m_CloudHostedCheckBox.Enabled = true;
            }
            else
            {
                m_CloudHostedCheckBox.Enabled = false;
                m_CloudHostedCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Checking e-file disables and clears the 1099-only option, so Save never sees both
        /// checked.
        /// </summary>
        private void Disable1099()
        {
            if (!m_EFilePanelCheckBox.Checked)
            {
                m_1099PanelCheckBox.Enabled = true;
            }
            else
            {
                m_1099PanelCheckBox.Enabled = false;
                m_1099PanelCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// The four start/end date controls are disabled only when the level is None and Add On
        /// Payroll is checked. With no level selected they stay enabled. Save still writes both
        /// calendar dates when they are disabled.
        /// </summary>
        private void DisableCalendar()
        {
            bool disableBasicAddOnPayroll = false;

            if (m_ServiceLevelPanelComboBox.SelectedItem != null)
            {
                disableBasicAddOnPayroll = ((m_ServiceLevelPanelComboBox.SelectedItem.ToString() == DataTypes.BusinessCareLevel.None.ToString()) && (this.AddPayrollCheckBox.Checked));
            }

            m_StartDateMonthCalendar.Enabled = !disableBasicAddOnPayroll;
            m_StartDatePanelLabel.Enabled = !disableBasicAddOnPayroll;
            m_EndDateMonthCalendar.Enabled = !disableBasicAddOnPayroll;
            m_EndDatePanelLabel.Enabled = !disableBasicAddOnPayroll;
        }

        /// <summary>
        /// Generic single-value writer used for EIN counts, pay-per-use values and tier limits.
        /// </summary>
        private static void SetTestStringValue_ToRegistry(String regName, String regValue)
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences(PreferenceGroup.User, RegistryOpenMode.Write))
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.User, RegistryOpenMode.Write);
                prefs.SetValue(regName, regValue);
            }
        }

        /// <summary>
        /// Loads a value which represents the number of users who are allowed to open a company at the same time.
        /// </summary>
        private void LoadCompanyTieringInfo()
        {
            // After the call below, the code reads CompanyTieringLimit and
            // CompanyTieringAccessible from these args.
            DisplayCompanyTieringEventArgs e = new DisplayCompanyTieringEventArgs();

            // Check for the Company Access Tiering access permission.
            CompanyTieringDetails.OnDisplayCompanyTiering(this, e);
            // The current-limit display needs the feature enabled, not retired and not obsolete.
            // For example, a limit of 9999 shows "Unlimited" and checks the Unlimited option,
            // which disables the text box; 25 shows "25", checks the Limit option and copies "25"
            // into the box.
            if (Zenvato.Common.FlavorManager.FeatureEnabled("Company Access Tiering") &&
                !Zenvato.Common.ObsoleteService.IsFeatureRetired("Company Access Tiering") &&
                !Zenvato.Common.ObsoleteService.IsFeatureObsolete("Company Access Tiering", false))
                {
                    int result = e.CompanyTieringLimit;
                    if (UNLIMITED_COMPANY_TIERING == result)
                    {
                        m_currCompLimit.Text = "Unlimited";
                        m_compUnlimitedOpt.Checked = true;
                    }
                    else
                    {
                        m_currCompLimit.Text = e.CompanyTieringLimit.ToString();
                        m_compLimitOpt.Checked = true;
                        m_compLimit.Text = m_currCompLimit.Text;
                    }
                }
                else
                {
                    m_currCompLimitLabel.Visible = false;
                    m_currCompLimit.Visible = false;
                }

            // Accessibility governs the editing controls independently. When the feature check
            // fails but access is allowed, they stay visible with neither option checked and an
            // empty box, and Save then writes that empty text.
            if (!e.CompanyTieringAccessible)
            {
                m_compLimitLabel.Visible = false;
                m_compLimit.Visible = false;
                m_compLimitOpt.Visible = false;
                m_compUnlimitedOpt.Visible = false;
            }
        }

        #endregion

        #region Button Click Events

        /// <summary>
        /// Writes every test value in a fixed sequence and then returns OK. Values are taken from
        /// control state as it stands, including disabled controls and the pay-per-use calendars,
        /// and most flags are written even when unchanged.
        /// </summary>
        private void m_SaveButton_Click(object sender, EventArgs e)
        {
            SetTestPreviousServiceLevel_ToRegistry(m_TestPreviousServiceLevel);     //this is needed for the end user subscription transactions
            SetStartTestDate_ToRegistry(m_StartDateMonthCalendar.SelectionEnd.ToString());
            SetEndTestDate_ToRegistry(m_EndDateMonthCalendar.SelectionEnd.ToString());
            // The stand-alone flag is true for both BusinessCare and Unbundled Business Care, and
            // false for None and both subscription types.
            if ((m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.BusinessCare)) || (m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.UnbundledBizCare)))
            {
                SetTestServiceType_ToRegistry("sage.testHasStandAloneBizCare", TRUE);
            }
            else
            {
                SetTestServiceType_ToRegistry("sage.testHasStandAloneBizCare", FALSE);
            }

            if (AddPayrollCheckBox.Checked)
            {
                SetTestServiceType_ToRegistry("sage.taxRegNum", STAND_ALONE_PAYROLL);
            }
            else
            {
                SetTestServiceType_ToRegistry("sage.taxRegNum", String.Empty);
            }

            //Unlimited Payroll Checker
            if (m_UnlimitedPayrollCheckBox.Checked)
            {
                // Uses the combo's Text rather than SelectedItem. A Platinum level stores FALSE
                // even when the box is checked, which DisableMtrCheckBox forces whenever payroll
                // is off.
                if (m_ServiceLevelPanelComboBox.Text != BusinessCareLevel.Platinum.ToString())
                {
                    SetTestUnlimitedPayrollMeteringAddOn_ToRegistry(TRUE);
                }
                else
                {
                    SetTestUnlimitedPayrollMeteringAddOn_ToRegistry(FALSE);
                }
            }
            else
            {
                SetTestUnlimitedPayrollMeteringAddOn_ToRegistry(FALSE);
            }

            // Stores the selected level name, such as "ProOnly" for the unbundled types.
            SetTestServiceLevel_ToRegistry(m_ServiceLevelPanelComboBox.SelectedItem.ToString());

            if (m_EFilePanelCheckBox.Checked)
            {
                SetTestTaxEFile_ToRegistry(TRUE);
            }
            else
            {
                SetTestTaxEFile_ToRegistry(FALSE);
            }

            if (m_1099PanelCheckBox.Checked)
            {
                SetTest1099s_ToRegistry(TRUE);
            }
            else
            {
                SetTest1099s_ToRegistry(FALSE);
            }

            // The EIN count from the text box is used when either e-file option is on; with both
            // off "0" is stored.
            if (m_EFilePanelCheckBox.Checked || m_1099PanelCheckBox.Checked)
            {
                SetEINs_ToRegistry(false);
            }
            else
            {
                SetEINs_ToRegistry(true);
            }

            if (m_CloudHostedCheckBox.Checked)
            {
                SetCloudHosted_ToRegistry(TRUE);
            }
            else
            {
                SetCloudHosted_ToRegistry(FALSE);
            }

            // When capture is off, the credits value is removed rather than written as 0.
            if (m_AIDCCheckBox.Checked)
            {
                SetTestHasAIDC_ToRegistry(TRUE);

                int monthlyCredits = ParseAIDCMonthlyCredits(m_AIDCMonthlyCreditsTextBox.Text);
                SetTestAIDCCredits_ToRegistry(monthlyCredits.ToString());
            }
            else
            {
                SetTestHasAIDC_ToRegistry(FALSE);

                RemoveRegValue("sage.testAIDCMonthlyCredits");
            }

            // Writes only when the checkbox differs from the current setting, and inverts it into
            // a single-user flag: unchecking multi-user stores TRUE. When unchanged, nothing is
            // written and any earlier value stays.
            if (m_checkBoxSageDriveMultiUser.Checked != CompanyContext.Instance.Services.Entitlement.GetSageDriveMultiUserEnabled())
            {
                if (m_checkBoxSageDriveMultiUser.Checked == false)
                {       
                    SetTestServiceType_ToRegistry("sage.testSageDriveSingleUser", TRUE);
                }
                else
                {
                    SetTestServiceType_ToRegistry("sage.testSageDriveSingleUser", FALSE);
                }
            }

            PayPerUse_ToRegistry();
            PayrollTiering_ToRegistry();
            // The Limit option saves the box text as typed, with no numeric check; the Unlimited
            // option substitutes UNLIMITED_COMPANY_TIERING.
            String compTieringVal = m_compLimit.Text;
            if (m_compUnlimitedOpt.Checked)
            {
                compTieringVal = UNLIMITED_COMPANY_TIERING.ToString();
            }
            SetTestStringValue_ToRegistry("sage.testCompanyTieringMeteredLimit", compTieringVal);
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion
        #region RadioButon Selection Changed Events

        /// <summary>
        /// Does not test Checked, so it runs on both the check and the uncheck of this button. It
        /// unlocks the type combo, unlocks the level combo unless the type is None, and restores
        /// the level, EIN box and unlimited state to their loaded values.
        /// </summary>
        private void m_UpgradesDowngradesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.None))
            {
                m_ServiceLevelPanelLabel.Enabled = false;
                m_ServiceLevelPanelComboBox.Enabled = false;
            }
            else
            {
                m_ServiceLevelPanelLabel.Enabled = true;
                m_ServiceLevelPanelComboBox.Enabled = true;
            }

            m_ServiceTypePanelLabel.Enabled = true;
            m_ServiceTypePanelComboBox.Enabled = true;
            m_ServiceLevelPanelComboBox.SelectedItem = m_CurrentServiceLevel.Text;
            ResetEINTextBoxNumber();
            DisableMtrCheckBox();
        }

        /// <summary>
        /// Renewal keeps the loaded type and level and locks both combos, so only dates and add-on
        /// options remain editable.
        /// </summary>
        private void m_RenewalRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            m_ServiceTypePanelLabel.Enabled = false;
            m_ServiceTypePanelComboBox.Enabled = false;
            m_ServiceTypePanelComboBox.SelectedItem= m_CurrentServiceType.Text;
            m_ServiceLevelPanelComboBox.SelectedItem = m_CurrentServiceLevel.Text;
            m_ServiceLevelPanelLabel.Enabled = false;
            m_ServiceLevelPanelComboBox.Enabled = false;
            ResetEINTextBoxNumber();
            DisableMtrCheckBox();
        }

        /// <summary>
        /// ProOnly is removed first so it exists in the level list only while an unbundled type is
        /// selected. For example, choosing Unbundled Business Care appends and selects ProOnly and
        /// locks the level; switching to Business Care removes it, selects None and unlocks. The
        /// level assignment also raises the level combo handler before the three helpers run here.
        /// </summary>
        private void m_ServicePanelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ServiceLevelPanelComboBox.Items.Contains(BusinessCareLevel.ProOnly.ToString()))
            {
                m_ServiceLevelPanelComboBox.Items.Remove(BusinessCareLevel.ProOnly.ToString());
            }
            if (m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.None))
            {
                m_ServiceLevelPanelComboBox.SelectedItem = BusinessCareLevel.None.ToString();
                m_ServiceLevelPanelLabel.Enabled = false;
                m_ServiceLevelPanelComboBox.Enabled = false;
            }
            else if (m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.UnbundledBizCare) || m_ServiceTypePanelComboBox.SelectedItem.ToString() == EnumDescriptions.GetDescription(ServiceType.UnbundledSubscription))
            {
                m_ServiceLevelPanelComboBox.Items.Add(BusinessCareLevel.ProOnly.ToString());
                m_ServiceLevelPanelComboBox.SelectedItem = BusinessCareLevel.ProOnly.ToString();
                m_ServiceLevelPanelLabel.Enabled = false;
                m_ServiceLevelPanelComboBox.Enabled = false;
            }
            else
            {
                m_ServiceLevelPanelComboBox.SelectedItem = BusinessCareLevel.None.ToString();
                m_ServiceLevelPanelLabel.Enabled = true;
                m_ServiceLevelPanelComboBox.Enabled = true;
            }

            DisablePayrollCheckBox();
            DisableCalendar();
            DisableMtrCheckBox();
        }

        /// <summary>
        /// Cancellation forces level None and locks type, level and unlimited metering. Unchecking
        /// Add On Payroll raises its handler, which re-runs DisableMtrCheckBox and so clears
        /// unlimited metering.
        /// </summary>
        private void m_CancellationsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            m_ServiceTypePanelComboBox.SelectedItem = m_CurrentServiceType.Text;
            m_ServiceLevelPanelComboBox.SelectedItem= BusinessCareLevel.None.ToString();
            m_ServiceTypePanelLabel.Enabled = false;
            m_ServiceTypePanelComboBox.Enabled = false;
            m_ServiceLevelPanelLabel.Enabled = false;
            m_ServiceLevelPanelComboBox.Enabled = false;
            m_UnlimitedPayrollCheckBox.Enabled = false;
            AddPayrollCheckBox.Checked = false;
            AddPayrollCheckBox.Enabled = false;
        }

        #endregion
        #region Delete Registry Value Events

        /// <summary>
        /// Removes each value Save can write, then closes with Cancel; the controls are not
        /// reloaded.
        /// </summary>
        private void m_ResetButton_Click(object sender, EventArgs e)
        {
            RemoveRegValue("sage.testPreviousServiceLevel");
            RemoveRegValue("sage.testHasEfile");
            RemoveRegValue("sage.testEfileNumEINs");
            RemoveRegValue("sage.testHasMtrAddOn");
            RemoveRegValue("sage.testHasStandAloneBizCare");
            RemoveRegValue("sage.testServiceEndDate");
            RemoveRegValue("sage.testBizCareLevel");
            RemoveRegValue("sage.testBizCareDate");
            RemoveRegValue("sage.taxRegNum");          //Needed if we want bizcare stand alone scenario+Payroll 
            RemoveRegValue("sage.testHasPayPerUse");
            RemoveRegValue("sage.testPayPerUseStartDate");
            RemoveRegValue("sage.testPayPerUseEndDate");
            RemoveRegValue("sage.testPayrollTieringMeteredLimit");
            RemoveRegValue("sage.testCompanyTieringMeteredLimit");
            RemoveRegValue("sage.testSageDriveSingleUser");
            RemoveRegValue("sage.testIsCloudHosted");
            RemoveRegValue("sage.testEfile1099sOnly");
            RemoveRegValue("sage.testHasAIDC");
            RemoveRegValue("sage.testAIDCMonthlyCredits");

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion

        #region Control Change Events

        /// <summary>
        /// Level changes can alter the Platinum rule and cloud hosting, and they re-derive the Add
        /// On Payroll state.
        /// </summary>
        private void m_ServiceLevelPanelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisablePayrollCheckBox();
            DisableMtrCheckBox();
            DisableCloudHosted();
        }


        /// <summary>
        /// Payroll affects the tier combo, the date calendars when the level is None, and whether
        /// unlimited metering is editable.
        /// </summary>
        private void AddPayrollCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            TogglePayrollTierComboBox();
            DisableCalendar();
            DisableMtrCheckBox();
        }

        private void m_UnlimitedPayrollCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            TogglePayrollTierComboBox();
        }

        /// <summary>
        /// The limit box is editable only while the Unlimited option is not selected.
        /// </summary>
        private void m_compUnlimitedOpt_CheckedChanged(object sender, EventArgs e)
        {
            m_compLimit.Enabled = !m_compUnlimitedOpt.Checked;
        }

        private void m_EFilePanelCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Disable1099();
        }

        private void m_AIDCCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAIDCMonthelyCreditsUI();
        }

        private void EnablePayPerUseCalendars()
        {
            m_payPerUseStartDateCalendar.Enabled = true;
            m_payPerUseEndDateCalendar.Enabled = true;
            m_PayPerUseStartDatePanelLabel.Enabled = true;
            m_PayPerUseEndDatePanelLabel.Enabled = true;
        }

        private void DisablePayPerUseCalendars()
        {
            m_payPerUseStartDateCalendar.Enabled = false;
            m_payPerUseEndDateCalendar.Enabled = false;
            m_PayPerUseStartDatePanelLabel.Enabled = false;
            m_PayPerUseEndDatePanelLabel.Enabled = false;
        }

        /// <summary>
        /// Writes the flag in uppercase and both calendar dates every time, even when pay-per-use
        /// is unchecked and its calendars are disabled.
        /// </summary>
        private void PayPerUse_ToRegistry()
        {
            SetTestStringValue_ToRegistry("sage.testHasPayPerUse", enablePayPerUse.Checked ? "TRUE" : "FALSE");
            SetTestStringValue_ToRegistry("sage.testPayPerUseStartDate", m_payPerUseStartDateCalendar.SelectionEnd.ToString());
            SetTestStringValue_ToRegistry("sage.testPayPerUseEndDate", m_payPerUseEndDateCalendar.SelectionEnd.ToString());
        }

        private void enablePayPerUse_CheckedChanged(object sender, EventArgs e)
        {
            if (enablePayPerUse.Checked)
            {
                EnablePayPerUseCalendars();
            }
            else
            {
                DisablePayPerUseCalendars();
            }
        }

        /// <summary>
        /// Wired to the tab control's Selected event despite its name; the transaction-type radio
        /// buttons are disabled while the pay-per-use tab is shown.
        /// </summary>
        private void Tab_SelectedIndexChanged(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == m_PayPerUsePayrollTab)
            {
                DisableSubscriptionRadioButtons();
            }
            else
            {
                EnableSubscriptionRadioButtons();
            }
        }

        private void EnableSubscriptionRadioButtons()
        {
            m_UpgradesDowngradesRadioButton.Enabled = true;
            m_RenewalRadioButton.Enabled = true;
            m_CancellationsRadioButton.Enabled = true;
        }

        private void DisableSubscriptionRadioButtons()
        {
            m_UpgradesDowngradesRadioButton.Enabled = false;
            m_RenewalRadioButton.Enabled = false;
            m_CancellationsRadioButton.Enabled = false;
        }

        /// <summary>
        /// The tier combo is shown only for ProOnly with Add On Payroll and without unlimited
        /// metering. On showing, it selects the first tier if nothing is selected, so a later parse
        /// has an item. With no level selected, visibility is left unchanged.
        /// </summary>
        private void TogglePayrollTierComboBox()
        {
            if (this.m_ServiceLevelPanelComboBox.SelectedItem != null)
            {
                if ((this.m_ServiceLevelPanelComboBox.SelectedItem.ToString() == DataTypes.BusinessCareLevel.ProOnly.ToString()) && (this.AddPayrollCheckBox.Checked) && (!this.m_UnlimitedPayrollCheckBox.Checked))
                {
                    this.m_PayrollTieringLevels.SelectedIndex = this.m_PayrollTieringLevels.SelectedIndex == -1 ? 0 : this.m_PayrollTieringLevels.SelectedIndex;
                    this.m_PayrollTieringLevels.Visible = true;
                }
                else
                {
                    this.m_PayrollTieringLevels.Visible = false;
                }
            }
        }
        /// <summary>
        /// ProOnly with payroll stores the tier upper bound, or UNLIMITED_PAYROLL when unlimited
        /// metering is checked; every other combination stores an empty string.
        /// </summary>
        private void PayrollTiering_ToRegistry()
        {
            if ((this.m_ServiceLevelPanelComboBox.SelectedItem.ToString() == DataTypes.BusinessCareLevel.ProOnly.ToString()) && (this.AddPayrollCheckBox.Checked))
            {
                SetTestStringValue_ToRegistry("sage.testPayrollTieringMeteredLimit", GetPayrollTierUpperLimit());
            }
            else
            {
                SetTestStringValue_ToRegistry("sage.testPayrollTieringMeteredLimit", String.Empty);
            }
        }

        /// <summary>
        /// Takes the text from the '-' onward and returns the first run of digits. For "Payroll
        /// Tier 11-15", IndexOf gives 15, Substring gives "-15", and the match is "15".
        /// </summary>
        private string GetPayrollTierUpperLimit()
        {
            if (!this.m_UnlimitedPayrollCheckBox.Checked)
            {
                char searchChar = '-';
                int location = this.m_PayrollTieringLevels.SelectedItem.ToString().IndexOf(searchChar);
                Regex rx = new Regex(@"[\d]+");
                return rx.Match(this.m_PayrollTieringLevels.SelectedItem.ToString().Substring(location)).Value;
            }
            else
            {
                return UNLIMITED_PAYROLL.ToString();
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container when present, then lets the base class dispose the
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
        /// Builds a hot spot whose only set member is Value; the designer gives each label and
        /// checkbox its caption string this way.
        /// </summary>
        private static Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo CreateHotSpot(string value)
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpot = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            hotSpot.Color = null;
            hotSpot.HelpId = null;
            hotSpot.HoverColor = null;
            hotSpot.ID = null;
            hotSpot.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
            hotSpot.Value = value;
            return hotSpot;
        }

        /// <summary>
        /// 8.25-point Microsoft Sans Serif in the given style for most controls; the title label
        /// builds its own 14.25-point bold font.
        /// </summary>
        private static System.Drawing.Font CreateDialogFont(System.Drawing.FontStyle style)
        {
            return new System.Drawing.Font("Microsoft Sans Serif", 8.25F, style, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Creates the controls, suspends layout, sets properties and wires handlers, then resumes
        /// layout. The Upgrade/Downgrade radio is checked before its handler is attached, so that
        /// handler does not run here. The Cancel button closes through its DialogResult without
        /// writing anything. m_advisorNotificationIcon is positioned here but comes from the base
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TitleLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_ServiceLevelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_CurrentServiceLevel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_ServiceEndDateLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_CurrentServiceLevelEndDate = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_EFileLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_EFile = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_NumOfEINsLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_NumOfEINs = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_SaveButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.m_CancelButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.m_TabPage = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTabControl();
            this.m_BizCareSubscriptionTab = new System.Windows.Forms.TabPage();
            this.m_Panel1 = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
            this.m_AIDCMonthlyCreditsTextBox = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_AIDCMonthlyCreditsLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_AIDCCheckBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.m_CloudHostedCheckBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.m_1099PanelCheckBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.m_compUnlimitedOpt = new System.Windows.Forms.RadioButton();
            this.m_compLimitOpt = new System.Windows.Forms.RadioButton();
            this.m_compLimitLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_compLimit = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_PayrollTieringLevels = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox();
            this.m_UnlimitedPayrollCheckBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.AddPayrollCheckBox = new System.Windows.Forms.CheckBox();
            this.m_EINLimitLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_ServiceTypePanelComboBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox();
            this.m_ServiceTypePanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_ServiceLevelPanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_ServiceLevelPanelComboBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox();
            this.m_EFilePanelCheckBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.m_NumOfEINsPanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_NumOfEINsPanelTextBox = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_StartDatePanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_EndDatePanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_StartDateMonthCalendar = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar();
            this.m_EndDateMonthCalendar = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar();
            this.m_PayPerUsePayrollTab = new System.Windows.Forms.TabPage();
            this.enablePayPerUse = new System.Windows.Forms.CheckBox();
            this.m_PayPerUseStartDatePanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_PayPerUseEndDatePanelLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_payPerUseStartDateCalendar = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar();
            this.m_payPerUseEndDateCalendar = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMonthCalendar();
            this.m_tabPageSageDrive = new System.Windows.Forms.TabPage();
            this.m_checkBoxSageDriveMultiUser = new System.Windows.Forms.CheckBox();
            this.m_UpgradesDowngradesRadioButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageRadioButton();
            this.m_RenewalRadioButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageRadioButton();
            this.m_CancellationsRadioButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageRadioButton();
            this.m_CurrentServiceTypeLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_CurrentServiceType = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_currCompLimitLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_currCompLimit = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.sageLabel1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_PayPerUsePayrollAsOfToday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_UnlimitedPayroll = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_UnlimitedPayrollLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_Payroll = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.PayrollLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_ResetButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.m_TabPage.SuspendLayout();
            this.m_BizCareSubscriptionTab.SuspendLayout();
            this.m_Panel1.SuspendLayout();
            this.m_PayPerUsePayrollTab.SuspendLayout();
            this.m_tabPageSageDrive.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(385, 31);
            // 
            // m_TitleLabel
            // 
            this.m_TitleLabel.AutoSize = true;
            this.m_TitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TitleLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Entitlements Test Harness") };
            this.m_TitleLabel.Location = new System.Drawing.Point(161, 9);
            this.m_TitleLabel.Name = "m_TitleLabel";
            this.m_TitleLabel.Size = new System.Drawing.Size(253, 24);
            this.m_TitleLabel.StatusString = null;
            this.m_TitleLabel.TabIndex = 0;
            // 
            // m_ServiceLevelLabel
            // 
            this.m_ServiceLevelLabel.AutoSize = true;
            this.m_ServiceLevelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ServiceLevelLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_ServiceLevelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Current Service Level:  ") };
            this.m_ServiceLevelLabel.Location = new System.Drawing.Point(18, 38);
            this.m_ServiceLevelLabel.Name = "m_ServiceLevelLabel";
            this.m_ServiceLevelLabel.Size = new System.Drawing.Size(142, 13);
            this.m_ServiceLevelLabel.StatusString = null;
            this.m_ServiceLevelLabel.TabIndex = 1;
            // 
            // m_CurrentServiceLevel
            // 
            this.m_CurrentServiceLevel.AutoSize = true;
            this.m_CurrentServiceLevel.BackColor = System.Drawing.Color.Transparent;
            this.m_CurrentServiceLevel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Service Level") };
            this.m_CurrentServiceLevel.Location = new System.Drawing.Point(162, 38);
            this.m_CurrentServiceLevel.Name = "m_CurrentServiceLevel";
            this.m_CurrentServiceLevel.Size = new System.Drawing.Size(72, 13);
            this.m_CurrentServiceLevel.StatusString = null;
            this.m_CurrentServiceLevel.TabIndex = 2;
            // 
            // m_ServiceEndDateLabel
            // 
            this.m_ServiceEndDateLabel.AutoSize = true;
            this.m_ServiceEndDateLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ServiceEndDateLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_ServiceEndDateLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Current Level End Date:  ") };
            this.m_ServiceEndDateLabel.Location = new System.Drawing.Point(8, 59);
            this.m_ServiceEndDateLabel.Name = "m_ServiceEndDateLabel";
            this.m_ServiceEndDateLabel.Size = new System.Drawing.Size(152, 13);
            this.m_ServiceEndDateLabel.StatusString = null;
            this.m_ServiceEndDateLabel.TabIndex = 3;
            // 
            // m_CurrentServiceLevelEndDate
            // 
            this.m_CurrentServiceLevelEndDate.AutoSize = true;
            this.m_CurrentServiceLevelEndDate.BackColor = System.Drawing.Color.Transparent;
            this.m_CurrentServiceLevelEndDate.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("mm/dd/yyyy Current End Date") };
            this.m_CurrentServiceLevelEndDate.Location = new System.Drawing.Point(158, 59);
            this.m_CurrentServiceLevelEndDate.Name = "m_CurrentServiceLevelEndDate";
            this.m_CurrentServiceLevelEndDate.Size = new System.Drawing.Size(150, 13);
            this.m_CurrentServiceLevelEndDate.StatusString = null;
            this.m_CurrentServiceLevelEndDate.TabIndex = 4;
            // 
            // m_EFileLabel
            // 
            this.m_EFileLabel.AutoSize = true;
            this.m_EFileLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_EFileLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_EFileLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("e-File: ") };
            this.m_EFileLabel.Location = new System.Drawing.Point(462, 87);
            this.m_EFileLabel.Name = "m_EFileLabel";
            this.m_EFileLabel.Size = new System.Drawing.Size(46, 13);
            this.m_EFileLabel.StatusString = null;
            this.m_EFileLabel.TabIndex = 5;
            // 
            // m_EFile
            // 
            this.m_EFile.AutoSize = true;
            this.m_EFile.BackColor = System.Drawing.Color.Transparent;
            this.m_EFile.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("YES/NO") };
            this.m_EFile.Location = new System.Drawing.Point(508, 87);
            this.m_EFile.Name = "m_EFile";
            this.m_EFile.Size = new System.Drawing.Size(49, 13);
            this.m_EFile.StatusString = null;
            this.m_EFile.TabIndex = 6;
            // 
            // m_NumOfEINsLabel
            // 
            this.m_NumOfEINsLabel.AutoSize = true;
            this.m_NumOfEINsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_NumOfEINsLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_NumOfEINsLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Number of EIN's: ") };
            this.m_NumOfEINsLabel.Location = new System.Drawing.Point(401, 107);
            this.m_NumOfEINsLabel.Name = "m_NumOfEINsLabel";
            this.m_NumOfEINsLabel.Size = new System.Drawing.Size(107, 13);
            this.m_NumOfEINsLabel.StatusString = null;
            this.m_NumOfEINsLabel.TabIndex = 7;
            // 
            // m_NumOfEINs
            // 
            this.m_NumOfEINs.AutoSize = true;
            this.m_NumOfEINs.BackColor = System.Drawing.Color.Transparent;
            this.m_NumOfEINs.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("####") };
            this.m_NumOfEINs.Location = new System.Drawing.Point(508, 107);
            this.m_NumOfEINs.Name = "m_NumOfEINs";
            this.m_NumOfEINs.Size = new System.Drawing.Size(35, 13);
            this.m_NumOfEINs.StatusString = null;
            this.m_NumOfEINs.TabIndex = 8;
            // 
            // m_SaveButton
            // 
            this.m_SaveButton.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_SaveButton.Location = new System.Drawing.Point(217, 607);
            this.m_SaveButton.Name = "m_SaveButton";
            this.m_SaveButton.OverridesAutomationID = null;
            this.m_SaveButton.OverridesAutomationName = null;
            this.m_SaveButton.Size = new System.Drawing.Size(67, 23);
            this.m_SaveButton.TabIndex = 12;
            this.m_SaveButton.Text = "Save";
            this.m_SaveButton.UseVisualStyleBackColor = true;
            this.m_SaveButton.Click += new System.EventHandler(this.m_SaveButton_Click);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_CancelButton.Location = new System.Drawing.Point(316, 607);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.OverridesAutomationID = null;
            this.m_CancelButton.OverridesAutomationName = null;
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 13;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_TabPage
            // 
            this.m_TabPage.Controls.Add(this.m_BizCareSubscriptionTab);
            this.m_TabPage.Controls.Add(this.m_PayPerUsePayrollTab);
            this.m_TabPage.Controls.Add(this.m_tabPageSageDrive);
            this.m_TabPage.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_TabPage.Location = new System.Drawing.Point(28, 201);
            this.m_TabPage.Name = "m_TabPage";
            this.m_TabPage.SelectedIndex = 0;
            this.m_TabPage.Size = new System.Drawing.Size(546, 400);
            this.m_TabPage.TabIndex = 11;
            this.m_TabPage.Selected += new System.Windows.Forms.TabControlEventHandler(this.Tab_SelectedIndexChanged);
            // 
            // m_BizCareSubscriptionTab
            // 
            this.m_BizCareSubscriptionTab.Controls.Add(this.m_Panel1);
            this.m_BizCareSubscriptionTab.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_BizCareSubscriptionTab.Location = new System.Drawing.Point(4, 22);
            this.m_BizCareSubscriptionTab.Name = "m_BizCareSubscriptionTab";
            this.m_BizCareSubscriptionTab.Padding = new System.Windows.Forms.Padding(3);
            this.m_BizCareSubscriptionTab.Size = new System.Drawing.Size(538, 374);
            this.m_BizCareSubscriptionTab.TabIndex = 0;
            this.m_BizCareSubscriptionTab.Text = "BusinessCare/Subscription";
            this.m_BizCareSubscriptionTab.UseVisualStyleBackColor = true;
            // 
            // m_Panel1
            // 
            this.m_Panel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(175)))), ((int)(((byte)(146)))));
            this.m_Panel1.Controls.Add(this.m_AIDCMonthlyCreditsTextBox);
            this.m_Panel1.Controls.Add(this.m_AIDCMonthlyCreditsLabel);
            this.m_Panel1.Controls.Add(this.m_AIDCCheckBox);
            this.m_Panel1.Controls.Add(this.m_CloudHostedCheckBox);
            this.m_Panel1.Controls.Add(this.m_1099PanelCheckBox);
            this.m_Panel1.Controls.Add(this.m_compUnlimitedOpt);
            this.m_Panel1.Controls.Add(this.m_compLimitOpt);
            this.m_Panel1.Controls.Add(this.m_compLimitLabel);
            this.m_Panel1.Controls.Add(this.m_compLimit);
            this.m_Panel1.Controls.Add(this.m_PayrollTieringLevels);
            this.m_Panel1.Controls.Add(this.m_UnlimitedPayrollCheckBox);
            this.m_Panel1.Controls.Add(this.AddPayrollCheckBox);
            this.m_Panel1.Controls.Add(this.m_EINLimitLabel);
            this.m_Panel1.Controls.Add(this.m_ServiceTypePanelComboBox);
            this.m_Panel1.Controls.Add(this.m_ServiceTypePanelLabel);
            this.m_Panel1.Controls.Add(this.m_ServiceLevelPanelLabel);
            this.m_Panel1.Controls.Add(this.m_ServiceLevelPanelComboBox);
            this.m_Panel1.Controls.Add(this.m_EFilePanelCheckBox);
            this.m_Panel1.Controls.Add(this.m_NumOfEINsPanelLabel);
            this.m_Panel1.Controls.Add(this.m_NumOfEINsPanelTextBox);
            this.m_Panel1.Controls.Add(this.m_StartDatePanelLabel);
            this.m_Panel1.Controls.Add(this.m_EndDatePanelLabel);
            this.m_Panel1.Controls.Add(this.m_StartDateMonthCalendar);
            this.m_Panel1.Controls.Add(this.m_EndDateMonthCalendar);
            this.m_Panel1.Location = new System.Drawing.Point(3, 3);
            this.m_Panel1.Name = "m_Panel1";
            this.m_Panel1.Size = new System.Drawing.Size(532, 368);
            this.m_Panel1.TabIndex = 13;
            // 
            // m_AIDCMonthlyCreditsTextBox
            // 
            this.m_AIDCMonthlyCreditsTextBox.IsHostModal = false;
            this.m_AIDCMonthlyCreditsTextBox.Location = new System.Drawing.Point(403, 119);
            this.m_AIDCMonthlyCreditsTextBox.Name = "m_AIDCMonthlyCreditsTextBox";
            this.m_AIDCMonthlyCreditsTextBox.OverridesAutomationID = "zenvatoTextBox1";
            this.m_AIDCMonthlyCreditsTextBox.OverridesAutomationName = null;
            this.m_AIDCMonthlyCreditsTextBox.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_AIDCMonthlyCreditsTextBox.Size = new System.Drawing.Size(55, 20);
            this.m_AIDCMonthlyCreditsTextBox.TabIndex = 32;
            // 
            // m_AIDCMonthlyCreditsLabel
            // 
            this.m_AIDCMonthlyCreditsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_AIDCMonthlyCreditsLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_AIDCMonthlyCreditsLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Monthly Credits:") };
            this.m_AIDCMonthlyCreditsLabel.Location = new System.Drawing.Point(290, 119);
            this.m_AIDCMonthlyCreditsLabel.Name = "m_AIDCMonthlyCreditsLabel";
            this.m_AIDCMonthlyCreditsLabel.Size = new System.Drawing.Size(107, 17);
            this.m_AIDCMonthlyCreditsLabel.StatusString = null;
            this.m_AIDCMonthlyCreditsLabel.TabIndex = 31;
            // 
            // m_AIDCCheckBox
            // 
            this.m_AIDCCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.m_AIDCCheckBox.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("AI Document Capture") };
            this.m_AIDCCheckBox.Location = new System.Drawing.Point(293, 99);
            this.m_AIDCCheckBox.Name = "m_AIDCCheckBox";
            this.m_AIDCCheckBox.Size = new System.Drawing.Size(151, 17);
            this.m_AIDCCheckBox.StatusString = null;
            this.m_AIDCCheckBox.TabIndex = 30;
            this.m_AIDCCheckBox.UseVisualStyleBackColor = false;
            this.m_AIDCCheckBox.CheckedChanged += new System.EventHandler(this.m_AIDCCheckBox_CheckedChanged);
            // 
            // m_CloudHostedCheckBox
            // 
            this.m_CloudHostedCheckBox.AutoSize = true;
            this.m_CloudHostedCheckBox.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Cloud Hosted     ") };
            this.m_CloudHostedCheckBox.Location = new System.Drawing.Point(24, 87);
            this.m_CloudHostedCheckBox.Name = "m_CloudHostedCheckBox";
            this.m_CloudHostedCheckBox.Size = new System.Drawing.Size(122, 17);
            this.m_CloudHostedCheckBox.StatusString = null;
            this.m_CloudHostedCheckBox.TabIndex = 29;
            this.m_CloudHostedCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_1099PanelCheckBox
            // 
            this.m_1099PanelCheckBox.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("e-File 1099s only  ") };
            this.m_1099PanelCheckBox.Location = new System.Drawing.Point(385, 38);
            this.m_1099PanelCheckBox.Name = "m_1099PanelCheckBox";
            this.m_1099PanelCheckBox.Size = new System.Drawing.Size(135, 17);
            this.m_1099PanelCheckBox.StatusString = null;
            this.m_1099PanelCheckBox.TabIndex = 28;
            this.m_1099PanelCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_compUnlimitedOpt
            // 
            this.m_compUnlimitedOpt.AutoSize = true;
            this.m_compUnlimitedOpt.Location = new System.Drawing.Point(243, 146);
            this.m_compUnlimitedOpt.Name = "m_compUnlimitedOpt";
            this.m_compUnlimitedOpt.Size = new System.Drawing.Size(77, 17);
            this.m_compUnlimitedOpt.TabIndex = 27;
            this.m_compUnlimitedOpt.TabStop = true;
            this.m_compUnlimitedOpt.Text = "Unlimited";
            this.m_compUnlimitedOpt.UseVisualStyleBackColor = true;
            this.m_compUnlimitedOpt.CheckedChanged += new System.EventHandler(this.m_compUnlimitedOpt_CheckedChanged);
            // 
            // m_compLimitOpt
            // 
            this.m_compLimitOpt.AutoSize = true;
            this.m_compLimitOpt.Location = new System.Drawing.Point(153, 148);
            this.m_compLimitOpt.Name = "m_compLimitOpt";
            this.m_compLimitOpt.Size = new System.Drawing.Size(14, 13);
            this.m_compLimitOpt.TabIndex = 26;
            this.m_compLimitOpt.TabStop = true;
            this.m_compLimitOpt.UseVisualStyleBackColor = true;
            // 
            // m_compLimitLabel
            // 
            this.m_compLimitLabel.AutoSize = true;
            this.m_compLimitLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_compLimitLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_compLimitLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Company Tier Limit:") };
            this.m_compLimitLabel.Location = new System.Drawing.Point(21, 148);
            this.m_compLimitLabel.Name = "m_compLimitLabel";
            this.m_compLimitLabel.Size = new System.Drawing.Size(118, 13);
            this.m_compLimitLabel.StatusString = null;
            this.m_compLimitLabel.TabIndex = 24;
            // 
            // m_compLimit
            // 
            this.m_compLimit.IsHostModal = false;
            this.m_compLimit.Location = new System.Drawing.Point(172, 145);
            this.m_compLimit.Name = "m_compLimit";
            this.m_compLimit.OverridesAutomationID = "zenvatoTextBox1";
            this.m_compLimit.OverridesAutomationName = null;
            this.m_compLimit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_compLimit.Size = new System.Drawing.Size(55, 20);
            this.m_compLimit.TabIndex = 25;
            // 
            // m_PayrollTieringLevels
            // 
            this.m_PayrollTieringLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PayrollTieringLevels.Font = CreateDialogFont(System.Drawing.FontStyle.Regular);
            this.m_PayrollTieringLevels.FormattingEnabled = true;
            this.m_PayrollTieringLevels.Items.AddRange(new object[] {
            "Payroll Tier 1-10",
            "Payroll Tier 11-15",
            "Payroll Tier 16-30",
            "Payroll Tier 31-50",
            "Payroll Tier 51-100"});
            this.m_PayrollTieringLevels.Location = new System.Drawing.Point(140, 40);
            this.m_PayrollTieringLevels.Name = "m_PayrollTieringLevels";
            this.m_PayrollTieringLevels.Prompt = null;
            this.m_PayrollTieringLevels.Size = new System.Drawing.Size(135, 21);
            this.m_PayrollTieringLevels.TabIndex = 23;
            this.m_PayrollTieringLevels.Visible = false;
            // 
            // m_UnlimitedPayrollCheckBox
            // 
            this.m_UnlimitedPayrollCheckBox.AutoSize = true;
            this.m_UnlimitedPayrollCheckBox.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Unlimited Metering     ") };
            this.m_UnlimitedPayrollCheckBox.Location = new System.Drawing.Point(24, 66);
            this.m_UnlimitedPayrollCheckBox.Name = "m_UnlimitedPayrollCheckBox";
            this.m_UnlimitedPayrollCheckBox.Size = new System.Drawing.Size(151, 17);
            this.m_UnlimitedPayrollCheckBox.StatusString = null;
            this.m_UnlimitedPayrollCheckBox.TabIndex = 21;
            this.m_UnlimitedPayrollCheckBox.UseVisualStyleBackColor = true;
            this.m_UnlimitedPayrollCheckBox.CheckedChanged += new System.EventHandler(this.m_UnlimitedPayrollCheckBox_CheckedChanged);
            // 
            // AddPayrollCheckBox
            // 
            this.AddPayrollCheckBox.AutoSize = true;
            this.AddPayrollCheckBox.Enabled = false;
            this.AddPayrollCheckBox.Location = new System.Drawing.Point(24, 44);
            this.AddPayrollCheckBox.Name = "AddPayrollCheckBox";
            this.AddPayrollCheckBox.Size = new System.Drawing.Size(110, 17);
            this.AddPayrollCheckBox.TabIndex = 22;
            this.AddPayrollCheckBox.Text = "Add On Payroll";
            this.AddPayrollCheckBox.UseVisualStyleBackColor = true;
            this.AddPayrollCheckBox.CheckedChanged += new System.EventHandler(this.AddPayrollCheckBox_CheckedChanged);
            // 
            // m_EINLimitLabel
            // 
            this.m_EINLimitLabel.AutoSize = true;
            this.m_EINLimitLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_EINLimitLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("( 0 - 255 ) ") };
            this.m_EINLimitLabel.Location = new System.Drawing.Point(303, 74);
            this.m_EINLimitLabel.Name = "m_EINLimitLabel";
            this.m_EINLimitLabel.Size = new System.Drawing.Size(67, 13);
            this.m_EINLimitLabel.StatusString = null;
            this.m_EINLimitLabel.TabIndex = 19;
            // 
            // m_ServiceTypePanelComboBox
            // 
            this.m_ServiceTypePanelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ServiceTypePanelComboBox.Font = CreateDialogFont(System.Drawing.FontStyle.Regular);
            this.m_ServiceTypePanelComboBox.FormattingEnabled = true;
            this.m_ServiceTypePanelComboBox.Items.AddRange(new object[] {
            "None",
            "Business Care",
            "Monthly Subscription",
            "Unbundled Business Care",
            "Unbundled Monthly Subscription"});
            this.m_ServiceTypePanelComboBox.Location = new System.Drawing.Point(78, 9);
            this.m_ServiceTypePanelComboBox.Name = "m_ServiceTypePanelComboBox";
            this.m_ServiceTypePanelComboBox.Prompt = null;
            this.m_ServiceTypePanelComboBox.Size = new System.Drawing.Size(197, 21);
            this.m_ServiceTypePanelComboBox.TabIndex = 20;
            this.m_ServiceTypePanelComboBox.SelectedIndexChanged += new System.EventHandler(this.m_ServicePanelComboBox_SelectedIndexChanged);
            // 
            // m_ServiceTypePanelLabel
            // 
            this.m_ServiceTypePanelLabel.AutoSize = true;
            this.m_ServiceTypePanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ServiceTypePanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Service: ") };
            this.m_ServiceTypePanelLabel.Location = new System.Drawing.Point(21, 9);
            this.m_ServiceTypePanelLabel.Name = "m_ServiceTypePanelLabel";
            this.m_ServiceTypePanelLabel.Size = new System.Drawing.Size(58, 13);
            this.m_ServiceTypePanelLabel.StatusString = null;
            this.m_ServiceTypePanelLabel.TabIndex = 19;
            // 
            // m_ServiceLevelPanelLabel
            // 
            this.m_ServiceLevelPanelLabel.AutoSize = true;
            this.m_ServiceLevelPanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ServiceLevelPanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Service Level: ") };
            this.m_ServiceLevelPanelLabel.Location = new System.Drawing.Point(290, 9);
            this.m_ServiceLevelPanelLabel.Name = "m_ServiceLevelPanelLabel";
            this.m_ServiceLevelPanelLabel.Size = new System.Drawing.Size(93, 13);
            this.m_ServiceLevelPanelLabel.StatusString = null;
            this.m_ServiceLevelPanelLabel.TabIndex = 0;
            // 
            // m_ServiceLevelPanelComboBox
            // 
            this.m_ServiceLevelPanelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ServiceLevelPanelComboBox.Font = CreateDialogFont(System.Drawing.FontStyle.Regular);
            this.m_ServiceLevelPanelComboBox.FormattingEnabled = true;
            this.m_ServiceLevelPanelComboBox.Items.AddRange(new object[] {
            "None",
            "Bronze",
            "Silver",
            "Gold",
            "Platinum"});
            this.m_ServiceLevelPanelComboBox.Location = new System.Drawing.Point(385, 9);
            this.m_ServiceLevelPanelComboBox.Name = "m_ServiceLevelPanelComboBox";
            this.m_ServiceLevelPanelComboBox.Prompt = null;
            this.m_ServiceLevelPanelComboBox.Size = new System.Drawing.Size(121, 21);
            this.m_ServiceLevelPanelComboBox.TabIndex = 1;
            this.m_ServiceLevelPanelComboBox.SelectedIndexChanged += new System.EventHandler(this.m_ServiceLevelPanelComboBox_SelectedIndexChanged);
            // 
            // m_EFilePanelCheckBox
            // 
            this.m_EFilePanelCheckBox.AutoSize = true;
            this.m_EFilePanelCheckBox.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("e-File  ") };
            this.m_EFilePanelCheckBox.Location = new System.Drawing.Point(293, 38);
            this.m_EFilePanelCheckBox.Name = "m_EFilePanelCheckBox";
            this.m_EFilePanelCheckBox.Size = new System.Drawing.Size(65, 17);
            this.m_EFilePanelCheckBox.StatusString = null;
            this.m_EFilePanelCheckBox.TabIndex = 2;
            this.m_EFilePanelCheckBox.UseVisualStyleBackColor = true;
            this.m_EFilePanelCheckBox.CheckedChanged += new System.EventHandler(this.m_EFilePanelCheckBox_CheckedChanged);
            // 
            // m_NumOfEINsPanelLabel
            // 
            this.m_NumOfEINsPanelLabel.AutoSize = true;
            this.m_NumOfEINsPanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_NumOfEINsPanelLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_NumOfEINsPanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Number of EIN's: ") };
            this.m_NumOfEINsPanelLabel.Location = new System.Drawing.Point(290, 61);
            this.m_NumOfEINsPanelLabel.Name = "m_NumOfEINsPanelLabel";
            this.m_NumOfEINsPanelLabel.Size = new System.Drawing.Size(107, 13);
            this.m_NumOfEINsPanelLabel.StatusString = null;
            this.m_NumOfEINsPanelLabel.TabIndex = 12;
            // 
            // m_NumOfEINsPanelTextBox
            // 
            this.m_NumOfEINsPanelTextBox.IsHostModal = false;
            this.m_NumOfEINsPanelTextBox.Location = new System.Drawing.Point(403, 61);
            this.m_NumOfEINsPanelTextBox.Name = "m_NumOfEINsPanelTextBox";
            this.m_NumOfEINsPanelTextBox.OverridesAutomationID = "zenvatoTextBox1";
            this.m_NumOfEINsPanelTextBox.OverridesAutomationName = null;
            this.m_NumOfEINsPanelTextBox.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_NumOfEINsPanelTextBox.Size = new System.Drawing.Size(55, 20);
            this.m_NumOfEINsPanelTextBox.TabIndex = 13;
            // 
            // m_StartDatePanelLabel
            // 
            this.m_StartDatePanelLabel.AutoSize = true;
            this.m_StartDatePanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_StartDatePanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Effective/Start Date:    ") };
            this.m_StartDatePanelLabel.Location = new System.Drawing.Point(6, 178);
            this.m_StartDatePanelLabel.Name = "m_StartDatePanelLabel";
            this.m_StartDatePanelLabel.Size = new System.Drawing.Size(142, 13);
            this.m_StartDatePanelLabel.StatusString = null;
            this.m_StartDatePanelLabel.TabIndex = 15;
            // 
            // m_EndDatePanelLabel
            // 
            this.m_EndDatePanelLabel.AutoSize = true;
            this.m_EndDatePanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_EndDatePanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("End Date:    ") };
            this.m_EndDatePanelLabel.Location = new System.Drawing.Point(290, 178);
            this.m_EndDatePanelLabel.Name = "m_EndDatePanelLabel";
            this.m_EndDatePanelLabel.Size = new System.Drawing.Size(80, 13);
            this.m_EndDatePanelLabel.StatusString = null;
            this.m_EndDatePanelLabel.TabIndex = 16;
            // 
            // m_StartDateMonthCalendar
            // 
            this.m_StartDateMonthCalendar.Location = new System.Drawing.Point(9, 194);
            this.m_StartDateMonthCalendar.Name = "m_StartDateMonthCalendar";
            this.m_StartDateMonthCalendar.TabIndex = 17;
            // 
            // m_EndDateMonthCalendar
            // 
            this.m_EndDateMonthCalendar.Location = new System.Drawing.Point(293, 194);
            this.m_EndDateMonthCalendar.Name = "m_EndDateMonthCalendar";
            this.m_EndDateMonthCalendar.TabIndex = 18;
            // 
            // m_PayPerUsePayrollTab
            // 
            this.m_PayPerUsePayrollTab.Controls.Add(this.enablePayPerUse);
            this.m_PayPerUsePayrollTab.Controls.Add(this.m_PayPerUseStartDatePanelLabel);
            this.m_PayPerUsePayrollTab.Controls.Add(this.m_PayPerUseEndDatePanelLabel);
            this.m_PayPerUsePayrollTab.Controls.Add(this.m_payPerUseStartDateCalendar);
            this.m_PayPerUsePayrollTab.Controls.Add(this.m_payPerUseEndDateCalendar);
            this.m_PayPerUsePayrollTab.Location = new System.Drawing.Point(4, 22);
            this.m_PayPerUsePayrollTab.Name = "m_PayPerUsePayrollTab";
            this.m_PayPerUsePayrollTab.Padding = new System.Windows.Forms.Padding(3);
            this.m_PayPerUsePayrollTab.Size = new System.Drawing.Size(538, 374);
            this.m_PayPerUsePayrollTab.TabIndex = 1;
            this.m_PayPerUsePayrollTab.Text = "Pay-Per-Use";
            this.m_PayPerUsePayrollTab.UseVisualStyleBackColor = true;
            // 
            // enablePayPerUse
            // 
            this.enablePayPerUse.AutoSize = true;
            this.enablePayPerUse.Location = new System.Drawing.Point(157, 49);
            this.enablePayPerUse.Name = "enablePayPerUse";
            this.enablePayPerUse.Size = new System.Drawing.Size(138, 17);
            this.enablePayPerUse.TabIndex = 23;
            this.enablePayPerUse.Text = "Pay-Per-Use Payroll";
            this.enablePayPerUse.UseVisualStyleBackColor = true;
            this.enablePayPerUse.CheckedChanged += new System.EventHandler(this.enablePayPerUse_CheckedChanged);
            // 
            // m_PayPerUseStartDatePanelLabel
            // 
            this.m_PayPerUseStartDatePanelLabel.AutoSize = true;
            this.m_PayPerUseStartDatePanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_PayPerUseStartDatePanelLabel.Enabled = false;
            this.m_PayPerUseStartDatePanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Effective/Start Date:    ") };
            this.m_PayPerUseStartDatePanelLabel.Location = new System.Drawing.Point(9, 128);
            this.m_PayPerUseStartDatePanelLabel.Name = "m_PayPerUseStartDatePanelLabel";
            this.m_PayPerUseStartDatePanelLabel.Size = new System.Drawing.Size(142, 13);
            this.m_PayPerUseStartDatePanelLabel.StatusString = null;
            this.m_PayPerUseStartDatePanelLabel.TabIndex = 19;
            // 
            // m_PayPerUseEndDatePanelLabel
            // 
            this.m_PayPerUseEndDatePanelLabel.AutoSize = true;
            this.m_PayPerUseEndDatePanelLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_PayPerUseEndDatePanelLabel.Enabled = false;
            this.m_PayPerUseEndDatePanelLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("End Date:    ") };
            this.m_PayPerUseEndDatePanelLabel.Location = new System.Drawing.Point(293, 128);
            this.m_PayPerUseEndDatePanelLabel.Name = "m_PayPerUseEndDatePanelLabel";
            this.m_PayPerUseEndDatePanelLabel.Size = new System.Drawing.Size(80, 13);
            this.m_PayPerUseEndDatePanelLabel.StatusString = null;
            this.m_PayPerUseEndDatePanelLabel.TabIndex = 20;
            // 
            // m_payPerUseStartDateCalendar
            // 
            this.m_payPerUseStartDateCalendar.Enabled = false;
            this.m_payPerUseStartDateCalendar.Location = new System.Drawing.Point(12, 150);
            this.m_payPerUseStartDateCalendar.Name = "m_payPerUseStartDateCalendar";
            this.m_payPerUseStartDateCalendar.TabIndex = 21;
            // 
            // m_payPerUseEndDateCalendar
            // 
            this.m_payPerUseEndDateCalendar.Enabled = false;
            this.m_payPerUseEndDateCalendar.Location = new System.Drawing.Point(296, 150);
            this.m_payPerUseEndDateCalendar.Name = "m_payPerUseEndDateCalendar";
            this.m_payPerUseEndDateCalendar.TabIndex = 22;
            // 
            // m_tabPageSageDrive
            // 
            this.m_tabPageSageDrive.Controls.Add(this.m_checkBoxSageDriveMultiUser);
            this.m_tabPageSageDrive.Location = new System.Drawing.Point(4, 22);
            this.m_tabPageSageDrive.Name = "m_tabPageSageDrive";
            this.m_tabPageSageDrive.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageSageDrive.Size = new System.Drawing.Size(538, 374);
            this.m_tabPageSageDrive.TabIndex = 2;
            this.m_tabPageSageDrive.Text = "Remote Data Access";
            this.m_tabPageSageDrive.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxSageDriveMultiUser
            // 
            this.m_checkBoxSageDriveMultiUser.AutoSize = true;
            this.m_checkBoxSageDriveMultiUser.Location = new System.Drawing.Point(7, 22);
            this.m_checkBoxSageDriveMultiUser.Name = "m_checkBoxSageDriveMultiUser";
            this.m_checkBoxSageDriveMultiUser.Size = new System.Drawing.Size(83, 17);
            this.m_checkBoxSageDriveMultiUser.TabIndex = 0;
            this.m_checkBoxSageDriveMultiUser.Text = "Multi User";
            this.m_checkBoxSageDriveMultiUser.UseVisualStyleBackColor = true;
            // 
            // m_UpgradesDowngradesRadioButton
            // 
            this.m_UpgradesDowngradesRadioButton.AutoSize = true;
            this.m_UpgradesDowngradesRadioButton.Checked = true;
            this.m_UpgradesDowngradesRadioButton.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_UpgradesDowngradesRadioButton.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Upgrade/Downgrade       \r\n") };
            this.m_UpgradesDowngradesRadioButton.Location = new System.Drawing.Point(35, 168);
            this.m_UpgradesDowngradesRadioButton.Name = "m_UpgradesDowngradesRadioButton";
            this.m_UpgradesDowngradesRadioButton.Size = new System.Drawing.Size(171, 17);
            this.m_UpgradesDowngradesRadioButton.StatusString = null;
            this.m_UpgradesDowngradesRadioButton.TabIndex = 14;
            this.m_UpgradesDowngradesRadioButton.TabStop = true;
            this.m_UpgradesDowngradesRadioButton.UseVisualStyleBackColor = true;
            this.m_UpgradesDowngradesRadioButton.CheckedChanged += new System.EventHandler(this.m_UpgradesDowngradesRadioButton_CheckedChanged);
            // 
            // m_RenewalRadioButton
            // 
            this.m_RenewalRadioButton.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_RenewalRadioButton.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Renewals") };
            this.m_RenewalRadioButton.Location = new System.Drawing.Point(250, 168);
            this.m_RenewalRadioButton.Name = "m_RenewalRadioButton";
            this.m_RenewalRadioButton.Size = new System.Drawing.Size(85, 17);
            this.m_RenewalRadioButton.StatusString = null;
            this.m_RenewalRadioButton.TabIndex = 15;
            this.m_RenewalRadioButton.UseVisualStyleBackColor = true;
            this.m_RenewalRadioButton.CheckedChanged += new System.EventHandler(this.m_RenewalRadioButton_CheckedChanged);
            // 
            // m_CancellationsRadioButton
            // 
            this.m_CancellationsRadioButton.AutoSize = true;
            this.m_CancellationsRadioButton.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_CancellationsRadioButton.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Cancellations    ") };
            this.m_CancellationsRadioButton.Location = new System.Drawing.Point(448, 168);
            this.m_CancellationsRadioButton.Name = "m_CancellationsRadioButton";
            this.m_CancellationsRadioButton.Size = new System.Drawing.Size(117, 17);
            this.m_CancellationsRadioButton.StatusString = null;
            this.m_CancellationsRadioButton.TabIndex = 16;
            this.m_CancellationsRadioButton.UseVisualStyleBackColor = true;
            this.m_CancellationsRadioButton.CheckedChanged += new System.EventHandler(this.m_CancellationsRadioButton_CheckedChanged);
            // 
            // m_CurrentServiceTypeLabel
            // 
            this.m_CurrentServiceTypeLabel.AutoSize = true;
            this.m_CurrentServiceTypeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_CurrentServiceTypeLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_CurrentServiceTypeLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Current Service: ") };
            this.m_CurrentServiceTypeLabel.Location = new System.Drawing.Point(52, 16);
            this.m_CurrentServiceTypeLabel.Name = "m_CurrentServiceTypeLabel";
            this.m_CurrentServiceTypeLabel.Size = new System.Drawing.Size(103, 13);
            this.m_CurrentServiceTypeLabel.StatusString = null;
            this.m_CurrentServiceTypeLabel.TabIndex = 17;
            // 
            // m_CurrentServiceType
            // 
            this.m_CurrentServiceType.AutoSize = true;
            this.m_CurrentServiceType.BackColor = System.Drawing.Color.Transparent;
            this.m_CurrentServiceType.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Current Service") };
            this.m_CurrentServiceType.Location = new System.Drawing.Point(162, 16);
            this.m_CurrentServiceType.Name = "m_CurrentServiceType";
            this.m_CurrentServiceType.Size = new System.Drawing.Size(80, 13);
            this.m_CurrentServiceType.StatusString = null;
            this.m_CurrentServiceType.TabIndex = 18;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.m_currCompLimitLabel);
            this.groupBox1.Controls.Add(this.m_currCompLimit);
            this.groupBox1.Controls.Add(this.sageLabel1);
            this.groupBox1.Controls.Add(this.m_PayPerUsePayrollAsOfToday);
            this.groupBox1.Controls.Add(this.m_UnlimitedPayroll);
            this.groupBox1.Controls.Add(this.m_UnlimitedPayrollLabel);
            this.groupBox1.Controls.Add(this.m_ServiceEndDateLabel);
            this.groupBox1.Controls.Add(this.m_ServiceLevelLabel);
            this.groupBox1.Controls.Add(this.m_CurrentServiceType);
            this.groupBox1.Controls.Add(this.m_CurrentServiceTypeLabel);
            this.groupBox1.Controls.Add(this.m_CurrentServiceLevelEndDate);
            this.groupBox1.Controls.Add(this.m_CurrentServiceLevel);
            this.groupBox1.Controls.Add(this.m_NumOfEINsLabel);
            this.groupBox1.Controls.Add(this.m_Payroll);
            this.groupBox1.Controls.Add(this.m_EFileLabel);
            this.groupBox1.Controls.Add(this.m_EFile);
            this.groupBox1.Controls.Add(this.m_NumOfEINs);
            this.groupBox1.Controls.Add(this.PayrollLabel);
            this.groupBox1.Font = CreateDialogFont(System.Drawing.FontStyle.Regular);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(28, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(556, 126);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "As of Today";
            // 
            // m_currCompLimitLabel
            // 
            this.m_currCompLimitLabel.AutoSize = true;
            this.m_currCompLimitLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_currCompLimitLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_currCompLimitLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Current Company Tier Limit:") };
            this.m_currCompLimitLabel.Location = new System.Drawing.Point(6, 107);
            this.m_currCompLimitLabel.MinimumSize = new System.Drawing.Size(165, 13);
            this.m_currCompLimitLabel.Name = "m_currCompLimitLabel";
            this.m_currCompLimitLabel.Size = new System.Drawing.Size(165, 13);
            this.m_currCompLimitLabel.StatusString = null;
            this.m_currCompLimitLabel.TabIndex = 23;
            // 
            // m_currCompLimit
            // 
            this.m_currCompLimit.AutoSize = true;
            this.m_currCompLimit.BackColor = System.Drawing.Color.Transparent;
            this.m_currCompLimit.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("####") };
            this.m_currCompLimit.Location = new System.Drawing.Point(178, 107);
            this.m_currCompLimit.Name = "m_currCompLimit";
            this.m_currCompLimit.Size = new System.Drawing.Size(35, 13);
            this.m_currCompLimit.StatusString = null;
            this.m_currCompLimit.TabIndex = 24;
            // 
            // sageLabel1
            // 
            this.sageLabel1.AutoSize = true;
            this.sageLabel1.BackColor = System.Drawing.Color.Transparent;
            this.sageLabel1.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.sageLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Pay-Per-Use Payroll:") };
            this.sageLabel1.Location = new System.Drawing.Point(381, 38);
            this.sageLabel1.Name = "sageLabel1";
            this.sageLabel1.Size = new System.Drawing.Size(123, 13);
            this.sageLabel1.StatusString = null;
            this.sageLabel1.TabIndex = 21;
            // 
            // m_PayPerUsePayrollAsOfToday
            // 
            this.m_PayPerUsePayrollAsOfToday.AutoSize = true;
            this.m_PayPerUsePayrollAsOfToday.BackColor = System.Drawing.Color.Transparent;
            this.m_PayPerUsePayrollAsOfToday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("YES/NO") };
            this.m_PayPerUsePayrollAsOfToday.Location = new System.Drawing.Point(508, 38);
            this.m_PayPerUsePayrollAsOfToday.Name = "m_PayPerUsePayrollAsOfToday";
            this.m_PayPerUsePayrollAsOfToday.Size = new System.Drawing.Size(49, 13);
            this.m_PayPerUsePayrollAsOfToday.StatusString = null;
            this.m_PayPerUsePayrollAsOfToday.TabIndex = 22;
            // 
            // m_UnlimitedPayroll
            // 
            this.m_UnlimitedPayroll.AutoSize = true;
            this.m_UnlimitedPayroll.BackColor = System.Drawing.Color.Transparent;
            this.m_UnlimitedPayroll.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("YES/NO") };
            this.m_UnlimitedPayroll.Location = new System.Drawing.Point(508, 59);
            this.m_UnlimitedPayroll.Name = "m_UnlimitedPayroll";
            this.m_UnlimitedPayroll.Size = new System.Drawing.Size(49, 13);
            this.m_UnlimitedPayroll.StatusString = null;
            this.m_UnlimitedPayroll.TabIndex = 20;
            // 
            // m_UnlimitedPayrollLabel
            // 
            this.m_UnlimitedPayrollLabel.AutoSize = true;
            this.m_UnlimitedPayrollLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_UnlimitedPayrollLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_UnlimitedPayrollLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("Unlimited Metering: ") };
            this.m_UnlimitedPayrollLabel.Location = new System.Drawing.Point(388, 59);
            this.m_UnlimitedPayrollLabel.Name = "m_UnlimitedPayrollLabel";
            this.m_UnlimitedPayrollLabel.Size = new System.Drawing.Size(120, 13);
            this.m_UnlimitedPayrollLabel.StatusString = null;
            this.m_UnlimitedPayrollLabel.TabIndex = 19;
            // 
            // m_Payroll
            // 
            this.m_Payroll.AutoSize = true;
            this.m_Payroll.BackColor = System.Drawing.Color.Transparent;
            this.m_Payroll.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot("YES/NO") };
            this.m_Payroll.Location = new System.Drawing.Point(508, 16);
            this.m_Payroll.Name = "m_Payroll";
            this.m_Payroll.Size = new System.Drawing.Size(49, 13);
            this.m_Payroll.StatusString = null;
            this.m_Payroll.TabIndex = 10;
            // 
            // PayrollLabel
            // 
            this.PayrollLabel.BackColor = System.Drawing.Color.Transparent;
            this.PayrollLabel.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.PayrollLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { CreateHotSpot(" Add On Payroll:") };
            this.PayrollLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PayrollLabel.Location = new System.Drawing.Point(335, 16);
            this.PayrollLabel.Name = "PayrollLabel";
            this.PayrollLabel.Size = new System.Drawing.Size(164, 13);
            this.PayrollLabel.StatusString = null;
            this.PayrollLabel.TabIndex = 9;
            this.PayrollLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_ResetButton
            // 
            this.m_ResetButton.Font = CreateDialogFont(System.Drawing.FontStyle.Bold);
            this.m_ResetButton.Location = new System.Drawing.Point(12, 638);
            this.m_ResetButton.Name = "m_ResetButton";
            this.m_ResetButton.OverridesAutomationID = null;
            this.m_ResetButton.OverridesAutomationName = null;
            this.m_ResetButton.Size = new System.Drawing.Size(102, 23);
            this.m_ResetButton.TabIndex = 20;
            this.m_ResetButton.Text = "Reset Registry  ";
            this.m_ResetButton.UseVisualStyleBackColor = true;
            this.m_ResetButton.Click += new System.EventHandler(this.m_ResetButton_Click);
            // 
            // EntitlementsTestHarness
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 675);
            this.Controls.Add(this.m_ResetButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_CancellationsRadioButton);
            this.Controls.Add(this.m_RenewalRadioButton);
            this.Controls.Add(this.m_UpgradesDowngradesRadioButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_SaveButton);
            this.Controls.Add(this.m_TitleLabel);
            this.Controls.Add(this.m_TabPage);
            this.Name = "EntitlementsTestHarness";
            this.Controls.SetChildIndex(this.m_TabPage, 0);
            this.Controls.SetChildIndex(this.m_TitleLabel, 0);
            this.Controls.SetChildIndex(this.m_SaveButton, 0);
            this.Controls.SetChildIndex(this.m_CancelButton, 0);
            this.Controls.SetChildIndex(this.m_UpgradesDowngradesRadioButton, 0);
            this.Controls.SetChildIndex(this.m_RenewalRadioButton, 0);
            this.Controls.SetChildIndex(this.m_CancellationsRadioButton, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.m_ResetButton, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.m_TabPage.ResumeLayout(false);
            this.m_BizCareSubscriptionTab.ResumeLayout(false);
            this.m_Panel1.ResumeLayout(false);
            this.m_Panel1.PerformLayout();
            this.m_PayPerUsePayrollTab.ResumeLayout(false);
            this.m_PayPerUsePayrollTab.PerformLayout();
            this.m_tabPageSageDrive.ResumeLayout(false);
            this.m_tabPageSageDrive.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
