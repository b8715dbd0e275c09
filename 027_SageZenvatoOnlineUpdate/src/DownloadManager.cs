/*
 * Downloads pending update packages in the background without user interaction. The constructor
 * stores the given settings in the static InstallAndDownloadSettings.Instance, which both download
 * methods then read, so an instance must be constructed before downloading and a later
 * construction replaces the settings for every caller. DoSilentOnlineUpdateDownload builds the
 * list of available updates, filters it to silent-download items and hands it to
 * DownloadFilesSilently, which creates one FileDownloader per remaining item.
 */
using System.IO;
using Sage.Zenvato.Common;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.OnlineUpdate
{
    public class DownloadManager
    {
        /// <summary>
        /// Writes the process-wide settings instead of keeping a field, so two DownloadManager
        /// objects share whichever settings were passed last.
        /// </summary>
        public DownloadManager(InstallAndDownloadSettings OURegSettings)
        {
            InstallAndDownloadSettings.Instance = OURegSettings;
            return;
        }

        /// <summary>
        /// Returns true only when a non-empty filtered collection reached DownloadFilesSilently,
        /// whatever happened to the individual files; it returns false when a proxy needs
        /// authentication, the sync fails, or nothing is left after filtering.
        /// </summary>
        public bool DoSilentOnlineUpdateDownload()
        {
            // Use this to track if updates are found.
            bool updatesFinished = false;

            if (OnlineUpdateSettings.UsingAuthenticatedProxyServer)
            {
                LoggingOnlineUpdate.LogOutput(Resources.LogUsingAuthenticatedProxyServer);
                return updatesFinished;
            }

            UpdateProgramInfoCollection programDownloadCollection = new UpdateProgramInfoCollection();
            // Stays empty for a customer not registered for tax updates, so the sync then receives
            // an empty tax version.
            string fullyQualifiedTaxVersion = string.Empty;
            if (InstallAndDownloadSettings.Instance.RegisteredForTaxUpdates)
            {
                fullyQualifiedTaxVersion = OnlineUpdateHelper.GetFullyQualifiedTaxVersion(InstallAndDownloadSettings.Instance.TaxVersion);
            }

            if (UpdateProgramInfoStorage.Instance.SyncOupawXMLWithTaxAndSRUpdates(
                            InstallAndDownloadSettings.Instance.CustomerID,
                            InstallAndDownloadSettings.Instance.SerialNumber,
                            InstallAndDownloadSettings.Instance.RegisteredForTaxUpdates,
                            fullyQualifiedTaxVersion,
                            false,
                            programDownloadCollection))
            {
                programDownloadCollection = UpdateProgramInfoStorage.Instance.FilterSilentUpdatesCollection(programDownloadCollection, UpdateProgramInfoCollection.FilterExternalInstallerType.FilterForSilentDownload);
                // The filter can return null, so null is checked before Count is read.
                if (programDownloadCollection != null)
                {
                    if (programDownloadCollection.Count > 0)
                    {
                        DownloadFilesSilently(ref programDownloadCollection);
                        updatesFinished = true;
                    }
                }
            }

            return updatesFinished;
        }

        private void DownloadFilesSilently(ref UpdateProgramInfoCollection updateProgramCollection)
        {
            // Items are handled in collection order; a tax package is skipped for a customer
            // without tax registration, and any file already at the target path, whatever its
            // content, counts as downloaded and is skipped.
            foreach (UpdateProgramInfo progInfo in updateProgramCollection)
            {
                // Discard tax packages, if user is SR only
                if (((progInfo.OnlineUpdateType == UpdateProgramInfo.UpdateType.Tax)) && (!InstallAndDownloadSettings.Instance.RegisteredForTaxUpdates))
                {
                    continue;
                }

                // If the file already exists in the download location, skip this file
                if (File.Exists(progInfo.DownloadFileName))
                {
                    continue;
                }

                string downloadAutoUpdateVersion = string.Empty;

                // Chooses the version string handed to the downloader; product-and-services items
                // depend on IsPNSDataUpdate, and any other type gets an empty string.
                switch (progInfo.OnlineUpdateType)
                {
                    case UpdateProgramInfo.UpdateType.MainProgram:
                        downloadAutoUpdateVersion = OnlineUpdateSettings.MainProgramAutoUpdateVersion;
                        break;
                    case UpdateProgramInfo.UpdateType.Tax:
                        downloadAutoUpdateVersion = OnlineUpdateSettings.TaxAutoUpdateVersion;
                        break;
                    case UpdateProgramInfo.UpdateType.ProductAndServices:
                        downloadAutoUpdateVersion = OnlineUpdateSettings.GetProductAndServicesAutoUpdateVersion(progInfo.IsPNSDataUpdate);
                        break;
                    default:
                        // Skip version check
                        downloadAutoUpdateVersion = string.Empty;
                        break;
                }

                // A new downloader is built per file because update type and version are
                // constructor arguments.
                FileDownloader downloader = new FileDownloader(
                            InstallAndDownloadSettings.Instance.CustomerID,
                            InstallAndDownloadSettings.Instance.SerialNumber,
                            progInfo.OnlineUpdateType,
                            downloadAutoUpdateVersion);

                downloader.DownloadFile(progInfo.OnlineUpdateID, progInfo.URL, progInfo.DownloadFileName);
            }
        }
    }
}
