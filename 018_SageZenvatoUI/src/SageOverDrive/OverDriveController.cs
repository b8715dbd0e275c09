// The program's side of the cloud backup and Office 365 sync (the OverDrive engine, 065) as the main
// program's native side asks after it through the host image's hand-offs (071's Module1), and as 010
// and 018's dashboard ask. The configuration is the open company's, read from the engine's configuration store.
using System;
using System.Windows.Forms;
using Sage.OverDrive.Engine;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.SageOverDrive
{
    public partial class OverDriveController
    {
        private static OverDriveController s_instance;
        private readonly OverDriveAuthModel m_auth = new OverDriveAuthModel();

        private OverDriveController()
        {
            SetIsSyncedEnabledFromConfig();
        }

        public static OverDriveController Instance
        {
            get { return s_instance ?? (s_instance = new OverDriveController()); }
        }

        /// <summary>True when the cloud backup program is installed on this machine.</summary>
        public bool IsOverdriveInstalled
        {
            get { return OverDriveAuthModel.IsInstalled; }
        }

        /// <summary>True when the program runs where the company data is (its data path is local).</summary>
        public bool IsOnServer
        {
            get { return OverDriveAuthModel.HasLocalDataPath; }
        }

        /// <summary>Whether the open company's Office 365 sync is on (as last read from its configuration).</summary>
        public bool IsSyncEnabled { get; private set; }

        /// <summary>True when the cloud sign-in's token has run out.</summary>
        public bool HasTokenExpired
        {
            get { return m_auth.IsTokenExpired(); }
        }

        /// <summary>True when a cloud sign-in is kept for this user.</summary>
        public bool HasToken()
        {
            return m_auth.HasTokenCache();
        }

        /// <summary>Reads the open company's sync setting from its configuration again.</summary>
        public void SetIsSyncedEnabledFromConfig()
        {
            IsSyncEnabled = CompanyContext.Instance.CompanyIsOpen && CompanyConfiguration().DataSyncEnabled;
        }

        private static OverDriveConfiguration CompanyConfiguration()
        {
            Company company = Company.Instance;
            return new OverDriveConfiguration(company.Guid.ToString(), company.CompanyName, CompanyContext.Instance.CompanyDataPath, company.DBN, company.DBNServer);
        }

        /// <summary>
        /// True when the configuration was written by another version of the program: the user is
        /// asked to look the schedules over, which this version keeps up to date from now on.
        /// </summary>
        public bool PromptIfVersionChanged()
        {
            if (OverDriveConfiguration.IsLatestVersion)
                return false;
            MessageBox.Show(ApplicationSession.MainWindow,
                "The cloud backup and Office 365 settings were made with another version of the program. Check your schedules.",
                "Cloud backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>True when the cloud backup program is installed; else the user is told it is needed.</summary>
        public static bool VerifyInstallation()
        {
            if (OverDriveAuthModel.IsInstalled)
                return true;
            MessageBox.Show(ApplicationSession.MainWindow,
                "Cloud backup needs the Sage Drive cloud backup program, which is not installed on this computer.",
                "Cloud backup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>True on the computer that holds the company data; else the user is told to go there.</summary>
        public static bool VerifyOnServerShowErrorMessage()
        {
            if (OverDriveAuthModel.HasLocalDataPath)
                return true;
            MessageBox.Show(ApplicationSession.MainWindow,
                "Cloud backup can be set up only on the computer that holds the company data.",
                "Cloud backup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
    }
}
