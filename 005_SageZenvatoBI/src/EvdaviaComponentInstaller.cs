using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.BI.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BI
{
    /// <summary>
    /// Puts the BI component (the reporting tools and the integration assembly the launcher loads)
    /// on this machine. Before a tool starts the component must be there; when it isn't, the user is
    /// offered to install it: its installer is downloaded from the address the setting
    /// EvdaviaInstallerUrl names and run, with the downloading dialog showing the steps (retry and
    /// cancel after a failure). Also copies the versioned seed report files of the installed
    /// component into the report repository.
    /// </summary>
    public class EvdaviaComponentInstaller
    {
        public const string InstallerAddressSetting = "EvdaviaInstallerUrl";
        private const string IntegrationAssembly = "Sage.Zenvato.BI.Integration.dll";
        private static readonly EvdaviaComponentInstaller s_instance = new EvdaviaComponentInstaller();

        private EvdaviaComponentInstaller() { }

        public static EvdaviaComponentInstaller Instance
        {
            get { return s_instance; }
        }

        /// <summary>The folder the component is installed in, beside the program.</summary>
        public string EvdaviaInstallLocation
        {
            get { return Path.Combine(ZenvatoPaths.ProgramPath, "BI"); }
        }

        public bool IsInstalled
        {
            get { return File.Exists(Path.Combine(EvdaviaInstallLocation, IntegrationAssembly)); }
        }

        /// <summary>True when the component is installed (already, or by the user's choice now).</summary>
        public bool InstallOrUpgrade(Launcher.ProcessTypes requestedProcess, string reportID, int orginatingCommand)
        {
            if (IsInstalled)
                return true;
            using (InstallEvdaviaDialog offer = new InstallEvdaviaDialog())
            {
                if (offer.ShowDialog(IntegratorHelper.GetActiveWindow()) != DialogResult.Yes)
                    return false;
            }
            DialogResult result;
            do
            {
                using (EvdaviaDownloadingDialog progress = new EvdaviaDownloadingDialog())
                using (CancellationTokenSource cancel = new CancellationTokenSource())
                {
                    progress.CancelButtonPressed += (s, e) => cancel.Cancel();
                    progress.Shown += (s, e) => System.Threading.ThreadPool.QueueUserWorkItem(_ => DownloadAndInstall(progress, cancel.Token));
                    result = progress.ShowDialog(IntegratorHelper.GetActiveWindow());
                }
            }
            while (result == DialogResult.Retry);
            return result == DialogResult.OK && IsInstalled;
        }

        private void DownloadAndInstall(EvdaviaDownloadingDialog progress, CancellationToken cancel)
        {
            string address = ConfigurationManager.AppSettings[InstallerAddressSetting];
            string installer = Path.Combine(Path.GetTempPath(), "EvdaviaSetup" + Path.GetExtension(address ?? string.Empty));
            progress.ShowDialogProgressMessage(EvdaviaDownloadingDialog.ProgressMessage.DownloadInProgress);
            try
            {
                if (string.IsNullOrEmpty(address))
                    throw new WebException("No installer address is set (" + InstallerAddressSetting + ").");
                using (WebClient client = new WebClient())
                using (cancel.Register(client.CancelAsync))
                    client.DownloadFileTaskAsync(new Uri(address), installer).Wait();
            }
            catch (Exception e)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.LOG_ADMIN, "BI component download failed - " + e.Message);
                progress.ShowDialogProgressMessage(EvdaviaDownloadingDialog.ProgressMessage.DownloadFail);
                return;
            }

            progress.ShowDialogProgressMessage(EvdaviaDownloadingDialog.ProgressMessage.InstallInProgress);
            bool installed;
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(installer, "/quiet TARGETDIR=\"" + EvdaviaInstallLocation + "\"") { UseShellExecute = false };
                using (Process setup = Process.Start(start))
                {
                    setup.WaitForExit();
                    installed = setup.ExitCode == 0 && IsInstalled;
                }
            }
            catch (Win32Exception e)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.LOG_ADMIN, "BI component install failed - " + e.Message);
                installed = false;
            }
            progress.ShowDialogProgressMessage(installed ? EvdaviaDownloadingDialog.ProgressMessage.InstallSuccess : EvdaviaDownloadingDialog.ProgressMessage.InstallFail);
        }

        /// <summary>
        /// Copies the installed component's seed report files of this version into the report
        /// repository under their unversioned names, where the report update restores from them.
        /// </summary>
        public void UpdateVersionedSeedFiles()
        {
            string noVerMetaData, noVerTemplates, metaData, templates;
            if (!IsInstalled || !IntegratorHelper.GetSeedFileNames(out noVerMetaData, out noVerTemplates, out metaData, out templates))
                return;
            Directory.CreateDirectory(IntegratorHelper.RootRepositoryPath);
            CopySeed(metaData, noVerMetaData);
            CopySeed(templates, noVerTemplates);
        }

        private void CopySeed(string versioned, string unversioned)
        {
            string source = Path.Combine(EvdaviaInstallLocation, Path.GetFileName(versioned));
            if (File.Exists(source))
                File.Copy(source, Path.Combine(IntegratorHelper.RootRepositoryPath, Path.GetFileName(unversioned)), true);
        }
    }
}
