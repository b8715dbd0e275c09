// The subscription checks of the main program's start, as its native side reaches them through the
// host image's hand-offs (Module1); 071 is their only user. They answer from the licence
// entitlements through the business layer's subscription services (no entitlements: no plan).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.BusinessLogic.TrialSubscription;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Subscription
{
    public static class SubscriptionController
    {
        /// <summary>Days since the software subscription ended; 0 while it runs or for a stand-alone product.</summary>
        public static int GetSoftwareSubscriptionDaysExpired()
        {
            SoftwareSubscriptionService service = SoftwareSubscriptionService.Instance;
            if (!service.IsSoftwareSubscriptionExpired(true))
                return 0;
            DateTime end = service.EndDate;
            return end == DateTime.MinValue ? int.MaxValue : Math.Max(1, (DateTime.Today - end.Date).Days);
        }

        /// <summary>
        /// True when the program is locked out for an expired subscription (the user is told so):
        /// any day past the end of the subscription locks it out.
        /// </summary>
        public static bool CheckSoftwareSubscriptionLockOut(int daysExpired)
        {
            if (daysExpired <= 0)
                return false;
            MessageBox.Show(ApplicationSession.MainWindow,
                "Your software subscription has expired. Renew it to go on using the program.",
                "Subscription", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return true;
        }

        /// <summary>True when the product is a trial subscription whose time is over (the user is told so).</summary>
        public static bool CheckTrialSubscriptionLockOut()
        {
            TrialSubscriptionManager trial = new TrialSubscriptionManager(SerialNumberManager.Instance, SoftwareSubscriptionService.Instance);
            if (!trial.IsTrial() || !trial.IsTrialExpired())
                return false;
            MessageBox.Show(ApplicationSession.MainWindow,
                "Your trial has ended. Buy the product to go on using it (" + trial.TrialContactPhoneNumber + ").",
                "Trial", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return true;
        }

        /// <summary>The description of the current subscription level.</summary>
        public static string GetCurrentSubscriptionLevelDescription()
        {
            SoftwareSubscriptionLevel level = CompanyContext.Instance.Services.Entitlement.CurrentSoftwareSubscriptionLevel;
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(
                typeof(SoftwareSubscriptionLevel).GetField(level.ToString()), typeof(DescriptionAttribute));
            return description != null ? description.Description : level.ToString();
        }

        /// <summary>The day the subscription renews (its end date), short date form; empty without one.</summary>
        public static string GetCurrentSubscriptionAutoRenewalDateAsString()
        {
            DateTime end = SoftwareSubscriptionService.Instance.EndDate;
            return end == DateTime.MinValue ? string.Empty : end.ToShortDateString();
        }
    }

    public static class SageDriveSubscriptionController
    {
        /// <summary>
        /// True when the shared company can't be used for an expired cloud plan (the user is told
        /// so): any day past the plan's end (its grace period included) locks it out.
        /// </summary>
        public static bool CheckSageDriveSubscriptionLockOut(int daysExpired)
        {
            if (daysExpired <= 0)
                return false;
            MessageBox.Show(ApplicationSession.MainWindow,
                "The cloud plan of this shared company has expired. Renew it to open the company.",
                "Sage Drive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return true;
        }
    }

    /// <summary>The messages about the Sage ID that the product's pay-per-use licence needs.</summary>
    public static class PPUController
    {
        private const string CATEGORY = "PPU";
        private const string INSTRUCTION_SHOWN = "SageIDInstructionShown";

        /// <summary>Explains, once per workstation user, that the pay-per-use licence signs in with a Sage ID.</summary>
        public static void ShowSageIDInstructionOneTimeMessage()
        {
            EnvironmentSetting shown = new EnvironmentSetting(CATEGORY, INSTRUCTION_SHOWN + ":" + Environment.UserName);
            if (shown.StoredSettingExists)
                return;
            MessageBox.Show(ApplicationSession.MainWindow,
                "This product is licensed per use: you sign in with your Sage ID to use it.",
                "Sage ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
            shown.TextValue = DateTime.Now.ToString("o");
            shown.Save();
        }

        /// <summary>Tells the user that a Sage ID sign-in is needed to go on.</summary>
        public static void ShowSageIdRequiredMessage()
        {
            MessageBox.Show(ApplicationSession.MainWindow,
                "A Sage ID sign-in is required to use this product.",
                "Sage ID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
