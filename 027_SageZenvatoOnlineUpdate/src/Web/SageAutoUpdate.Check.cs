using System;
using Sage.Ssdp.Security.Client;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;

namespace Sage.Zenvato.OnlineUpdate.Web
{
    public partial class SageAutoUpdate
    {
        /// <summary>
        /// Asks the update service for the updates of the product the update type names (main program,
        /// tax updates, products and services) that are newer than versionID. The web method runs
        /// asynchronously (CheckForUpdatesExDelegate) and is given the client's check timeout. False when
        /// it fails or times out (logged); updates then holds none.
        /// </summary>
        public bool CheckForUpdates(string versionID, bool isInteractive, UpdateProgramInfo.UpdateType updateType, out ISoftwareUpdate[] updates)
        {
            updates = new ISoftwareUpdate[0];

            switch (updateType)
            {
                case UpdateProgramInfo.UpdateType.Tax:
                    m_oApplicationInstallation.ProductId = TAX_UPDATE_PRODUCT_ID;
                    break;
                case UpdateProgramInfo.UpdateType.ProductAndServices:
                    m_oApplicationInstallation.ProductId = PRODUCT_AND_SERVICE_PRODUCT_ID;
                    break;
                default:
                    m_oApplicationInstallation.ProductId = MAIN_PROGRAM_PRODUCT_ID;
                    break;
            }
            m_oApplicationInstallation.VersionId = versionID;
            m_oApplicationInstallation.ProductGroup = m_productGroupTest;
            if (isInteractive)
            {
                m_oApplicationInstallation.Properties[MANUAL_INVOKE_KEY] = MANUAL_INVOKE_VALUE;
            }
            else
            {
                m_oApplicationInstallation.Properties.Remove(MANUAL_INVOKE_KEY);
            }

            LoggingOnlineUpdate.LogOutput(String.Format("Checking {0} {1} at {2}", m_oApplicationInstallation.ProductId, versionID, SageAutoUpdateWebService.UpdateServiceUri));
            CheckForUpdatesExDelegate checkForUpdatesEx = SageAutoUpdateWebService.CheckForUpdates;
            IAsyncResult asyncResult = checkForUpdatesEx.BeginInvoke(m_oApplicationInstallation, null, null);
            if (!asyncResult.AsyncWaitHandle.WaitOne(SageAutoUpdateWebService.CheckTimeout))
            {
                LoggingOnlineUpdate.LogOutput(String.Format("The update check of {0} did not end within {1} ms", m_oApplicationInstallation.ProductId, SageAutoUpdateWebService.CheckTimeout));
                return false;
            }

            try
            {
                updates = checkForUpdatesEx.EndInvoke(asyncResult);
                return true;
            }
            catch (Exception e)
            {
                LoggingOnlineUpdate.LogOutput(String.Format("The update check of {0} failed: {1}", m_oApplicationInstallation.ProductId, e.Message));
                return false;
            }
        }
    }
}
