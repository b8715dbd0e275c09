// Members of the program's own that the MFC/WinForms bridge image (010) hands off to and that no
// part held: the partial classes' members it calls and the small controllers and windows it opens.
using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI
{
    public partial class PEPDataCollector
    {
        /// <summary>
        /// A usage record the native side made: its text (zero-terminated, ANSI) names the window
        /// or command used, counted like a menu use.
        /// </summary>
        public void StoreData(IntPtr record)
        {
            if (record != IntPtr.Zero)
                TrackMenu(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(record));
        }
    }

    /// <summary>
    /// Locks the program after its idle time (the IdleLockoutMinutes setting; none: never): the
    /// native side asks whether the time is up (at its idle points); the idle-lockout dialog then
    /// asks for the user's password again.
    /// </summary>
    public class IdleLockoutMessageFilter : IMessageFilter
    {
        private static IdleLockoutMessageFilter s_instance;
        private DateTime m_lastInput = DateTime.Now;

        public static IdleLockoutMessageFilter Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new IdleLockoutMessageFilter();
                    Application.AddMessageFilter(s_instance);
                }
                return s_instance;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Keyboard (0x100-0x109) and mouse (0x200-0x20E) input restarts the idle time.
            if ((m.Msg >= 0x100 && m.Msg <= 0x109) || (m.Msg >= 0x200 && m.Msg <= 0x20E))
                m_lastInput = DateTime.Now;
            return false;
        }

        /// <summary>Locks the session when the company's idle minutes have passed since the last input.</summary>
        public void CheckForIdleLockout()
        {
            if (!CompanyContext.Instance.CompanyIsOpen)
                return;
            // The idle minutes are the company's password option (0 or absent: no lockout).
            int minutes = 0;
            if (SystemPreference.DoesSystemPreferenceExist(PasswordOptionsKeys.USER_IDLE_LOCKOUT_TIME_KEY))
            {
                SystemPreference lockoutTime = new SystemPreference();
                lockoutTime.Load(PasswordOptionsKeys.USER_IDLE_LOCKOUT_TIME_KEY);
                minutes = lockoutTime.Number;
            }
            if (minutes > 0 && DateTime.Now - m_lastInput >= TimeSpan.FromMinutes(minutes))
            {
                m_lastInput = DateTime.Now;
                ZenvatoWindowManager.LaunchWindowModal(DialogID.IdleLockoutDialog).Dispose();
            }
        }
    }

    /// <summary>
    /// The download of the accounting program's fixed-asset add-on: whether its server can be
    /// reached, and the phone number to call when it can't.
    /// </summary>
    public class FASDownloadWindow : ZenvatoDialog
    {
        public bool connectionAvailable;
        public string contactPhone;
        private readonly string m_url;

        public FASDownloadWindow(string url)
        {
            m_url = url;
            connectionAvailable = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            Text = "Fixed Assets";
            ClientSize = new System.Drawing.Size(360, 90);
            var label = new Label { Bounds = new System.Drawing.Rectangle(12, 12, 336, 40) };
            Controls.Add(label);
            Shown += (s, e) => label.Text = "The download server can't be reached. Call " + contactPhone + ".";
        }
    }

    /// <summary>Offers the newer fixed-asset add-on: UserWantsToUpgrade when the user says Yes.</summary>
    public class FASUpdateMessage : ZenvatoDialog
    {
        public bool UserWantsToUpgrade { get; private set; }

        public FASUpdateMessage()
        {
            Text = "Fixed Assets";
            ClientSize = new System.Drawing.Size(360, 90);
            Controls.Add(new Label { Text = "A newer version of Fixed Assets is available. Upgrade now?", Bounds = new System.Drawing.Rectangle(12, 12, 336, 30) });
            var yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Bounds = new System.Drawing.Rectangle(192, 55, 75, 25) };
            var no = new Button { Text = "No", DialogResult = DialogResult.No, Bounds = new System.Drawing.Rectangle(273, 55, 75, 25) };
            Controls.Add(yes);
            Controls.Add(no);
            AcceptButton = yes;
            CancelButton = no;
            FormClosed += (s, e) => UserWantsToUpgrade = DialogResult == DialogResult.Yes;
        }
    }
}

namespace Sage.Zenvato.UI.Users.Forms
{
    public partial class ChangePassword
    {
        /// <summary>The user changes their own password (it ran out or was reset by the administrator).</summary>
        public ChangePassword(string userID, bool modal)
            : this(userID, false, true)
        {
        }

        /// <summary>The new password entered (once the dialog was accepted).</summary>
        public string NewPassword
        {
            get { return m_password.Text; }
        }

        /// <summary>True when the user's password, typed right, has run out and must be changed now.</summary>
        public static bool CheckExpiredPassword(string userID, string passwordTypedByUser)
        {
            User user = new User();
            if (!user.LoadUserBasedOnCredentials(userID, passwordTypedByUser))
                return false;
            return user.IsPasswordExpired;
        }
    }
}

namespace Sage.Zenvato.UI.SageOverDrive
{
    public static partial class OverDriveInterface
    {
        public static void Office365Sync() { Launch(ProcessOperation.INITIAL_OFFICE365_SYNC_START); }
        public static void Office365Settings() { Launch(ProcessOperation.OFFICE365_ONBOARD); }
        public static void OnDemandOffice365Sync() { Launch(ProcessOperation.RUN_ON_DEMAND_OFFICE365_SYNC); }
        public static void DisconnectOffice365Sync() { Launch(ProcessOperation.DISCONNECT_OFFICE365_SYNC); }
        public static void LogOffice365Sync() { Launch(ProcessOperation.OPEN_OFFICE365_LOG); }
        public static void ConfigureCloudBackup() { Launch(ProcessOperation.CONFIGURE_BACKUP_SCHEDULED_TASK); }
        public static void RunOnDemandBackup() { Launch(ProcessOperation.RUN_BACKUP_SCHEDULED_TASK); }
    }

    public partial class OverDriveController
    {
        /// <summary>True (the user told why) when the Office 365 connect wizard can't run here.</summary>
        public static bool CheckErrorOffice365ConnectWizard()
        {
            return !VerifyInstallation() || !VerifyOnServerShowErrorMessage();
        }

        /// <summary>True (the user told why) when a manual Office 365 sync can't run here.</summary>
        public static bool CheckErrorOffice365ManualSync()
        {
            return !VerifyInstallation();
        }

        /// <summary>A shared (Sage Drive) company's data sync runs on the owner's computer only.</summary>
        public static void ShowDataSyncWarningForSageDrive()
        {
            MessageBox.Show(ApplicationSession.MainWindow,
                "Office 365 data sync for a shared company runs on the computer of the company's owner.",
                "Office 365", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}

namespace Sage.Zenvato.UI.Activation
{
    public static partial class TrialController
    {
        /// <summary>Shows the trial's start screen for a trial copy: true when it was shown.</summary>
        public static bool ShowTrialStartupScreen()
        {
            if (!SerialNumberManager.Instance.IsProductOnlineTrial())
                return false;
            new TrialManager().LaunchTrialDialog();
            return true;
        }
    }
}
