/*
 * Runs the products-and-services check in two passes, one keyed on the program version and one on
 * the PnS data version. After each successful web-service sync, it downloads and installs matching
 * items from the shared OnlineUpdateCore update collection. DownloadAndInstallSilentUpdates
 * decides per item whether the stored version is out of date, downloads the item, unzips
 * internal-installer packages, records the new version and deletes the download.
 */
using System;
using System.IO;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;

namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{
    public class ProductAndServiceProcess
    {
        public ProductAndServiceProcess()
        {
        }

        /// <summary>
        /// Errors from either pass are logged, not rethrown, and the last-check date is stamped in
        /// finally, so a failed check still counts as a check; runFromManualCheck is only passed on
        /// to the sync.
        /// </summary>
        public void ProductAndServicesUpdate(bool runFromManualCheck)
        {
            try
            {
                LoggingOnlineUpdate.LogOutput(Properties.Resources.LogStartProductAndServices);

                //Call the web method to get a list of products and services updates.

                string autoUpdateVersion = OnlineUpdateSettings.GetProductAndServicesAutoUpdateVersion(false);

                // First pass: sync using the stored program version; only a true result leads to
                // downloading, and the returned install flag is not used here.
                if (
                    UpdateProgramInfoStorage.Instance.SyncOupawXMLWithWebService(
                        SerialNumberManager.Instance.CustomerID, SerialNumberManager.Instance.CurrentSerialNumber,
                        autoUpdateVersion, runFromManualCheck, UpdateProgramInfo.UpdateType.ProductAndServices,
                        OnlineUpdateCore.Instance.UpdateCollection))
                {
                    
                    this.DownloadAndInstallSilentUpdates();
                }

                //get the PnS Data version number 
                string pnsAutoUpdateVersion = OnlineUpdateSettings.GetProductAndServicesAutoUpdateVersion(true);
                
                // Second pass: the same sync with the PnS data version. The install routine again
                // walks the whole collection and compares each item with the stored version that
                // its IsPNSDataUpdate flag selects.
                if (
                    UpdateProgramInfoStorage.Instance.SyncOupawXMLWithWebService(
                        SerialNumberManager.Instance.CustomerID, SerialNumberManager.Instance.CurrentSerialNumber,
                        pnsAutoUpdateVersion, runFromManualCheck, UpdateProgramInfo.UpdateType.ProductAndServices,
                        OnlineUpdateCore.Instance.UpdateCollection))
                {
                    
                    this.DownloadAndInstallSilentUpdates();
                }
            }
            catch (Exception ex)
            {
                LoggingOnlineUpdate.LogOutput(
                    String.Format(Properties.Resources.LogSystemException, "ProductAndServicesUpdate DoPassiveCheck",
                                  ex.Message));
            }
            finally
            {
                OnlineUpdateSettings.ProductServicesLastCheckDate = DateTime.Now;
            }

            LoggingOnlineUpdate.LogOutput(Properties.Resources.LogEndProductAndServices);
        }

        /// <summary>
        /// Download Product and Services updates that don't have validation codes called before the dialogUI to display them.
        /// </summary>
        /// <returns>Returns whether or not to display the InstallationCompleteForm.</returns>
        public bool DownloadAndInstallSilentUpdates()
        {
            bool bDisplayInstallationCompleteForm = false;

            foreach (UpdateProgramInfo item in OnlineUpdateCore.Instance.UpdateCollection)
            {
                // Items of other update types in the shared collection are skipped.
                if (item.OnlineUpdateType == UpdateProgramInfo.UpdateType.ProductAndServices)
                {
                    string autoUpdateVersion = String.Empty;
                    bool isPnSDataUpdate = item.IsPNSDataUpdate;

                    // get version number
                    autoUpdateVersion = OnlineUpdateSettings.GetProductAndServicesAutoUpdateVersion(isPnSDataUpdate);

                    // An empty stored version always counts as out of date; otherwise the item is
                    // fetched only when VersionIsLess(stored, ServerVersion) returns true.
                    if (String.IsNullOrEmpty(autoUpdateVersion) ||
                        ProductVersionChecker.VersionIsLess(autoUpdateVersion, item.ServerVersion))
                    {
                        FileDownloader fileDownloader = new FileDownloader(SerialNumberManager.Instance.CustomerID,
                                                                           SerialNumberManager.Instance.CurrentSerialNumber,
                                                                           item.OnlineUpdateType, autoUpdateVersion);

                        // A failed download leaves the item untouched: no version is recorded and
                        // no file is deleted here.
                        if (fileDownloader.DownloadFile(item.OnlineUpdateID, item.URL, item.DownloadFileName))
                        {
                            // Only internal-installer items that unzip successfully move the
                            // stored version to ServerVersion; any other item is downloaded and
                            // deleted with its stored version unchanged, so the next check sees it
                            // as pending again.
                            if (item.InstallationType == UpdateProgramInfo.InstallerType.InternalInstaller &&
                                OnlineUpdateHelper.UnzipAutoUpdateFile(item) == true)
                            {
                                // update version number
                                OnlineUpdateSettings.SetProductAndServicesAutoUpdateVersion(isPnSDataUpdate,
                                                                                            item.ServerVersion);
                                bDisplayInstallationCompleteForm = true;
                            }

                            // The downloaded file is removed after every successful download,
                            // whether or not it was installed.
                            if (File.Exists(item.DownloadFileName))
                            {
                                File.Delete(item.DownloadFileName);
                            }
                        }
                    }
                }
            }

            // True once at least one item has been installed.
            return bDisplayInstallationCompleteForm;
        }
    }
}
