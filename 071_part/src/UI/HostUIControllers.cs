// Controllers of the main program's screens that its native side reaches through the host image's
// hand-offs (Module1) and that no other part uses.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.WebEmail;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.WebEmail
{
    /// <summary>The user's e-mail account as the program sends forms with it.</summary>
    public class WebEmailController
    {
        private static WebEmailController s_instance;
        private EmailAccount m_account;

        public static WebEmailController Instance
        {
            get { return s_instance ?? (s_instance = new WebEmailController()); }
        }

        /// <summary>Forgets the account read, so the next use reads the user's settings again.</summary>
        public static void ResetInstance()
        {
            s_instance = null;
        }

        private EmailAccount Account
        {
            get { return m_account ?? (m_account = new WebMailUserPrefs().GetUserEmailAccount()); }
        }

        /// <summary>True when e-mail goes through the machine's mail program (MAPI): no web-mail account is set up.</summary>
        public bool IsSelectedAccountMapi()
        {
            EmailAccount account = Account;
            return account == null || account.IsMapi;
        }
    }
}

namespace Sage.Zenvato.UI.Pendo
{
    /// <summary>The usage-tracking hooks of the program's windows: company opened and closed.</summary>
    public static class PendoUI
    {
        private static bool s_tracking;

        public static void InitializeEventHandlers()
        {
            if (s_tracking)
                return;
            CompanyContext.Instance.CompanyOpened += OnCompanyOpened;
            CompanyContext.Instance.CompanyClosed += OnCompanyClosed;
            s_tracking = true;
        }

        public static void StopPendoTracking()
        {
            CompanyContext.Instance.CompanyOpened -= OnCompanyOpened;
            CompanyContext.Instance.CompanyClosed -= OnCompanyClosed;
            s_tracking = false;
        }

        private static void OnCompanyOpened(object sender, CompanyOpenedEventArgs e)
        {
            Sage.Zenvato.BusinessLogic.Pendo.PendoTracking.Interact("CompanyOpen", "OpenCompany");
        }

        private static void OnCompanyClosed(object sender, EventArgs e)
        {
            Sage.Zenvato.BusinessLogic.Pendo.PendoTracking.Interact("CompanyClose", "MainCloseCompany");
        }
    }
}

namespace Sage.Zenvato.UI.SageDrive.CompanyOpenWizard
{
    /// <summary>Opening a shared (Sage Drive) company.</summary>
    public static class CompanyOpenWizard
    {
        /// <summary>
        /// Tells the user that the shared company's cloud copy can't be reached (without Internet,
        /// or with the service down) and asks whether to try again: Retry or Cancel.
        /// </summary>
        public static DialogResult ShowNoConnection(bool hasInternet)
        {
            string text = hasInternet
                ? "The shared company's cloud service can't be reached right now."
                : "This computer is not connected to the Internet, which the shared company needs.";
            return MessageBox.Show(ApplicationSession.MainWindow, text + " Try again?", "Sage Drive", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
        }
    }
}

namespace Sage.Zenvato.UI.Dashboard.Common
{
    /// <summary>The user's dashboard shortcuts, kept as environment settings of their own category per user.</summary>
    public static class Shortcuts
    {
        internal const string CATEGORY = "DashboardShortcuts";

        public static int GetNumberOfShortcuts()
        {
            return EnvironmentSetting.GetEnvironmentSettings(CATEGORY + ":" + CompanyContext.Instance.CurrentUser.UserID).Length;
        }
    }
}

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// This workstation against the server it runs from: the server's program (the installation the
    /// product INI's [Install] PROGRAMPATH names) newer than this workstation's means the workstation
    /// must update; the update is the installer in the server's program folder.
    /// </summary>
    public static class WorkstationUpdateController
    {
        private const string INSTALLER = "Setup.exe";

        /// <summary>True once the user chose to update when the program closes.</summary>
        public static bool InstallUpdateOnClose { get; private set; }

        private static string ServerProgramPath()
        {
            return new IniFile(FlavorManager.GetIniFileName()).ReadValue("Install", "PROGRAMPATH", "");
        }

        private static Version ProgramVersion(string folder)
        {
            System.Reflection.Assembly program = System.Reflection.Assembly.GetEntryAssembly();
            if (program == null)
                return null;
            string file = Path.Combine(folder, Path.GetFileName(program.Location));
            if (!File.Exists(file))
                return null;
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(file);
            return new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
        }

        /// <summary>True when the server's program is a later version than this workstation's.</summary>
        public static bool HasServerBeenUpgraded()
        {
            string server = ServerProgramPath();
            if (server.Length == 0 || !Directory.Exists(server))
                return false;
            Version serverVersion = ProgramVersion(server);
            Version local = ProgramVersion(AppDomain.CurrentDomain.BaseDirectory);
            return serverVersion != null && local != null && serverVersion > local;
        }

        /// <summary>Starts the server's installer to update this workstation; marks the update for the close.</summary>
        public static void LaunchUpdateInstaller()
        {
            string installer = Path.Combine(ServerProgramPath(), INSTALLER);
            if (!File.Exists(installer))
            {
                MessageBox.Show(ApplicationSession.MainWindow, "The update installer " + installer + " can't be found.", "Workstation update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Process.Start(installer);
            InstallUpdateOnClose = true;
        }
    }
}
