/*
 * Wraps an AutoUpdateClient web client for update checks. The constructor picks the service URL
 * and configures timeouts. It also fills an AppInstall record with OS, locale, customer ID and
 * serial number, logging each value with the serial masked. The client's own log messages are
 * forwarded to the online-update log until Dispose unhooks them. FindUpdateByID asks
 * CheckForUpdates for the available updates and returns the one whose ID matches.
 */
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Ssdp.Security.Client;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using System;
using System.Threading;

namespace Sage.Zenvato.OnlineUpdate.Web
{
    /// <summary>
    /// Wrapper around the web service class.
    /// 
    /// This class implements the dispose pattern but it may not be used that way. It is also fine if this object is
    /// not disposed properly. The dispose pattern makes sure the web service connection and resources are
    /// cleaned up.
    /// </summary>
    public partial class SageAutoUpdate : IDisposable
    {
        #region private constants
        private const string MAIN_PROGRAM_PRODUCT_ID = "Sage.US.SBS.Zenvato.Zenvato";
        private const string TAX_UPDATE_PRODUCT_ID = "Sage.US.SBS.Zenvato.TaxUpdates";
        private const string PRODUCT_AND_SERVICE_PRODUCT_ID = "Sage.US.SBS.Zenvato.ProductAndServices";
        private const string MANUAL_INVOKE_KEY = "SSDPinvoke";
        private const string MANUAL_INVOKE_VALUE = "manual";
        /// <summary>
        /// The same value is applied to the check, connect and download-activity timeouts.
        /// </summary>
        private const int AUTO_UPDATE_TIMEOUT = 5000; // in ms
        #endregion

        #region private fields
        /// <summary>
        /// Stays empty unless the staging server is in use and the test group setting is above 1.
        /// </summary>
        private string m_productGroupTest = String.Empty;
        /// <summary>
        /// Filled in by the constructor and describes this installation to the service.
        /// </summary>
        private AppInstall m_oApplicationInstallation = new AppInstall();
        #endregion

        #region public class methods
        public SageAutoUpdate(string customerID, string serialNumber)
        {
            // Initialize the web service
            SageAutoUpdateWebService = new AutoUpdateClient();
            // Dispose removes this handler before disposing the client.
            SageAutoUpdateWebService.LogMessage += new AutoUpdateEvents.LogMessageEventTarget(SageAutoUpdateWebService_LogMessage);

            // A test group of 0 or 1 leaves m_productGroupTest empty.
            if (OnlineUpdateSettings.UseSageAutoUpdateStagingServer && OnlineUpdateSettings.SageAutoUpdateProductGroupTest > 1)
            {
                m_productGroupTest = OnlineUpdateSettings.SageAutoUpdateProductGroupTest.ToString();
            }

            //sets it to the website
            SageAutoUpdateWebService.UpdateServiceUri = WebServiceURL;

            // Log the current settings
            if (OnlineUpdateSettings.UseSageAutoUpdateStagingServer)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateUseStagingServer, SageAutoUpdateWebService.UpdateServiceUri));
            }
            else
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateUseProductionServer, SageAutoUpdateWebService.UpdateServiceUri));
            }

            //Set all properties before calling the webservice
            m_oApplicationInstallation.OS = WindowsVersionAutoUpdate;
            m_oApplicationInstallation.DetailedOS = WindowsVersion.DetailedOSVersion;
            // When the culture LCID is 1044, a fixed locale string is sent in place of the culture
            // name.
            m_oApplicationInstallation.Locale = (System.Threading.Thread.CurrentThread.CurrentCulture.LCID != 1044) ? System.Threading.Thread.CurrentThread.CurrentCulture.Name : "no-NO_B";
            m_oApplicationInstallation.ClientId = customerID;
            m_oApplicationInstallation.SerialNumber = serialNumber;
            LoggingOnlineUpdate.LogOutput(Properties.Resources.LogAutoUpdateStart);
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateOS, m_oApplicationInstallation.OS));
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateDetailedOS, m_oApplicationInstallation.DetailedOS));
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateLocale, m_oApplicationInstallation.Locale));
            // Only the last four characters of the serial number reach the log.
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateSerialNumber, MaskSerialNumber(m_oApplicationInstallation.SerialNumber)));
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateCustomerID, m_oApplicationInstallation.ClientId));

            // Log the timeouts
            SageAutoUpdateWebService.CheckTimeout = SageAutoUpdate.AUTO_UPDATE_TIMEOUT;
            SageAutoUpdateWebService.ConnectTimeout = SageAutoUpdate.AUTO_UPDATE_TIMEOUT;
            SageAutoUpdateWebService.DownloadActivityTimeout = SageAutoUpdate.AUTO_UPDATE_TIMEOUT;
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateCheckTimeout, SageAutoUpdateWebService.CheckTimeout));
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateConnectTimeout, SageAutoUpdateWebService.ConnectTimeout));
            LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogAutoUpdateDownloadActivityTimeout, SageAutoUpdateWebService.DownloadActivityTimeout));
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~SageAutoUpdate()
        {
            // The finalizer path releases nothing, because Dispose(bool) only acts when disposing
            // is true.
            Dispose(false);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Implementation of dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once disposed explicitly, the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }
        protected void Dispose(bool disposing)
        {
            // The null check and the reset to null make a second Dispose call do nothing.
            if (disposing && (SageAutoUpdateWebService != null))
            {
                SageAutoUpdateWebService.LogMessage -= new AutoUpdateEvents.LogMessageEventTarget(SageAutoUpdateWebService_LogMessage);
                SageAutoUpdateWebService.Dispose();
                SageAutoUpdateWebService = null;
            }
        }
        #endregion

        #region public properties

        /// <summary>
        /// URL to the web service. The appSetting SageAutoUpdateServiceURL points it elsewhere (a local
        /// update service).
        /// </summary>
        public static string WebServiceURL
        {
            get
            {
                // A non-empty SageAutoUpdateServiceURL app setting overrides both built-in
                // endpoints.
                string configuredURL = System.Configuration.ConfigurationManager.AppSettings["SageAutoUpdateServiceURL"];
                if (!String.IsNullOrEmpty(configuredURL))
                {
                    return configuredURL;
                }
                // Without an override, the staging flag chooses between the production and staging
                // endpoints.
                if (!OnlineUpdateSettings.UseSageAutoUpdateStagingServer)
                {
                    return "https://update.vendor.example/au/services/UpdateService";
                }
                else
                {
                    return "https://update.staging.vendor.example/au/services/UpdateService";
                }
            }
        }
        #endregion

        /// <summary>
        /// Find the ISoftwareUpdate for the given updateID
        /// </summary>
        /// <param name="updateID"></param>
        /// <returns>matching update or null</returns>
        public ISoftwareUpdate FindUpdateByID(string versionID, UpdateProgramInfo.UpdateType updateType, string updateID)
        {
            ISoftwareUpdate match = null;
            ISoftwareUpdate[] updates;

            // If CheckForUpdates returns false, the list is not searched and the method returns
            // null.
            if (CheckForUpdates(versionID, true, updateType, out updates))
            {
                foreach (ISoftwareUpdate update in updates)
                {
                    // The ID comparison ignores case, and the first match wins.
                    if (String.Compare(updateID, update.UpdateId, true) == 0)
                    {
                        match = update;
                        break;
                    }
                }
            }

            if (match == null)
            {
                // A missing match is logged with the version, type and ID that were searched for.
                LoggingOnlineUpdate.LogOutput(String.Format("Unable to locate server update for {0}, {1}, {2}", versionID, updateType.ToString(), updateID));
            }

            return match;
        }

        #region addtl events

        void SageAutoUpdateWebService_LogMessage(string logMessage)
        {
            LoggingOnlineUpdate.LogOutput(logMessage);
        }

        #endregion

        #region private properties

        private string WindowsVersionAutoUpdate
        {
            get
            {
                // Only the major and minor parts are sent. For example, version 10.0.19045 becomes
                // "Windows.10.0".
                return "Windows." + System.Environment.OSVersion.Version.ToString(2); // first two numbers MajorMinor
            }
        }

        private static string MaskSerialNumber(string serialNumber)
        {
            // Serials that are empty or four characters or shorter become "****". "ABCD1234"
            // becomes "****1234".
            if (String.IsNullOrEmpty(serialNumber) || serialNumber.Length <= 4)
                return "****";
            return new string('*', serialNumber.Length - 4) + serialNumber.Substring(serialNumber.Length - 4);
        }
        #endregion

        #region protected properties

        /// <summary>
        /// CheckForUpdatesEx Function delegate. CheckForUpdatesEx is an
        /// asynchronous implementation of WebMethod CheckForUpdates to
        /// provide progress and cancel capabilities.
        /// </summary>
        protected delegate ISoftwareUpdate[] CheckForUpdatesExDelegate(IApplicationInstall applicationInstall);

        /// <summary>
        /// This is null after Dispose.
        /// </summary>
        public AutoUpdateClient SageAutoUpdateWebService { get; private set; }
        #endregion
    }
}
