/*
 * Checks a remote server for updated transaction center transforms and stores any update found,
 * running as one sync step on the shared sync-wizard base. Syncronize_Internal drives the steps.
 * First InitConnection builds an HTTP-backed wire request aimed at ServiceDiscovery.asp and a
 * proxy over it. Then CheckForUpdate posts a logon XML with product id, version digits and the
 * last transform timestamp, keeping a matching response for the store adapter. The request, proxy
 * and response COM objects stay in fields until Release_Globals frees them. On a successful
 * connection, major progress steps through 0, 50, 75 and 100.
 */
using System;
using System.Runtime.InteropServices;
using Interop.PTWeb;
using Sage.Zenvato.InternetProducts.SyncUtils;
using PAWHELPLib;

namespace Sage.Zenvato.InternetProducts.Sync.TransactionCenterUpdater
{
    using TxSourceProxy = Interop.PTWeb.TxSourceProxy; // TxSourceProxyClass

    /// <summary>
    /// ClassInterfaceType.None keeps the other public members off the default dispatch interface.
    /// COM sees ISyncWizSync_Base and raises ISyncWizSync_Events.
    /// </summary>
    [ProgId("InternetProducts25.TransCenterSyncTool")]
    [GuidAttribute("1C70B7EA-4BAC-4A7E-9FC2-FA12B7616591")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(ISyncWizSync_Base))]
    [ComSourceInterfaces(typeof(ISyncWizSync_Events))]
    public class TransCenterSyncTool : SyncWizSyncBase, ISyncWizSync_Base, IObjectSafety
    {
        private const string c_ServiceID = "PTCU"; // Product Transaction Center

        /// <summary>
        /// Created in InitConnection and attached to m_oProxy. Kept here so Release_Globals can
        /// free it.
        /// </summary>
        private PIMWireTransfer m_oRequest = null;
        private TxSourceProxy m_oProxy = null;
        /// <summary>
        /// Set only when the response's Source annotation matched. It stays null otherwise.
        /// </summary>
        private TxSourceElement m_RequestResponse = null;

        private string LogFilePathName
        {
            get { return (ZenvatoApp.Instance.CompanyPath + "TransformUpdate.txt"); }
        }

        protected override void LogEvent(string sLine)
        {
            base.LogEvent(sLine);
        }

        protected override string c_ServiceName
        {
            get { return "Checking for Transaction Center Updates"; }
        }

        /// <summary>
        /// Returns true whenever the connection was set up, even if no update was found. Returns
        /// false if the connection check failed or any later step threw. Exceptions are logged, not
        /// rethrown.
        /// </summary>
        protected override bool Syncronize_Internal()
        {
            bool bRetval = false;
            try
            {
                LogEvent("Begin Update");
                UpdateMajorStatus(0); // normalize status

                if (InitConnection())
                {
                    UpdateMajorStatus(50); // set start status

                    if (CheckForUpdate())
                    {
                        LogEvent("Updating Transform Data");
                        // Reached only when CheckForUpdate returned true, the one path that
                        // assigns m_RequestResponse, so the response passed here is the one just
                        // received.
                        txStoreAdapter.Instance.UpdateTransformData(m_RequestResponse);
                    }

                    UpdateMajorStatus(100); // set "finished" status
                    bRetval = true;
                }
            }
            catch (Exception x)
            {
                LogEvent("Error Updating Transforms:");
                LogEvent(x.ToString());
            }

            LogEvent("End Update");
            return (bRetval);
        }

        protected override bool CanCancel()
        {
            return (false);
        }

        /// <summary>
        /// The base release runs first. Each COM field is then released and nulled so it no longer
        /// points at a freed object.
        /// </summary>
        protected override void Release_Globals()
        {
            base.Release_Globals();
            utils.SafeComRelease(m_oRequest);
            m_oRequest = null;
            utils.SafeComRelease(m_oProxy);
            m_oProxy = null;
            utils.SafeComRelease(m_RequestResponse);
            m_RequestResponse = null;
        }
  
        /// <summary>
        /// Returns false without building anything when the connection check fails. Otherwise it
        /// returns false only if creating the transfer, request or proxy throws, and that error is
        /// logged. Objects created before the throw remain in fields for Release_Globals.
        /// </summary>
        private bool InitConnection()
        {
            bool bRetval = InternetConnection.CheckForConnection();
            if (bRetval)
            {
                try
                {
                    UpdateMinorStatus("Connecting", -100);
                    CreateNewHttpTransfer();
                    m_oRequest = new Interop.PTWeb.PIMWireTransferClass();

                    m_oRequest.Transfer = m_oHttp;
                    m_oRequest.HttpMethod = "POST";
                    // Plain concatenation: no separator is inserted between the server URL and the
                    // page name.
                    m_oRequest.Open(ptTXServerInfo.getServerUrl() + "ServiceDiscovery.asp");
                    m_oProxy = m_TxApp.CreateTxSourceProxy();
                    // The proxy sends through this opened request. CheckForUpdate's Custom call
                    // relies on it.
                    m_oProxy.WireConnection = m_oRequest;
                    bRetval = true;
                }
                catch (Exception x)
                {
                    LogEvent("Error Connecting to ServiceDiscovery:" + x.ToString());
                    bRetval = false;
                }
            }
            return (bRetval);
        }

        /// <summary>
        /// Returns true only when the response's Source annotation equals GetTransCenterTransforms,
        /// ignoring case. A missing annotation or any exception gives false. Minor progress 100 and
        /// major 75 are set after the try, whatever the outcome.
        /// </summary>
        private bool CheckForUpdate()
        {
            bool bRetval = false;
            try
            {
                UpdateMinorStatus("Requesting Updates", 0);

                var sVersion = ZenvatoApp.Instance.ProductVersion;
                // The version needs at least three dot-separated parts, or sParts[2] throws and
                // the outer catch logs a failed check. For example, 3.1.0 splits to 3, 1 and 0,
                // and the parts are joined with no separator into VersionNumber 310.
                string[] sParts = sVersion.Split('.');
                string sInputListFormat = "<logon>\r\n"
                                          + "                            <Flavor>{0}</Flavor>\r\n"
                                          + "                            <VersionNumber>{1}{2}{3}</VersionNumber>\r\n"
                                          + "                            <LastTimeStamp>{4}</LastTimeStamp>\r\n"
                                          + "                        </logon>";
                
                // Placeholder 0 is the product id, 1 to 3 are the first three version parts, and 4
                // is the stored transform timestamp.
                var request = string.Format(sInputListFormat, m_oPAW.ProductID, sParts[0], sParts[1], sParts[2],
                    txStoreAdapter.Instance.GetTransformTimeStamp());

                LogEvent(request);

                TxSourceElement requestElement = m_TxApp.CreateTxSourceElement();
                // Sends the logon XML as a custom request named TranCenterUpdate, with an empty
                // third argument and a freshly created element.
                TxSourceElement responseElement = m_oProxy.Custom(request, "TranCenterUpdate", "", requestElement);
                // A failure while reading the annotation, such as no Source entry, is logged as no
                // update rather than as an error.
                try
                {
                    if (string.Compare(responseElement.Annotations.Item("Source").Value, "GetTransCenterTransforms", true) ==
                        0)
                    {
                        LogEvent("Got Valid GetTransCenterTransforms");
                        bRetval = true;
                        m_RequestResponse = responseElement;
                    }
                    else
                        LogEvent("No update received from GetTransCenterTransforms");
                }
                catch
                {
                    LogEvent("No update received from GetTransCenterTransforms");
                }
            }

            catch (Exception x)
            {
                LogEvent("Error Checking for Transforms Update:" + x.ToString());
                bRetval = false;
            }

            UpdateMinorStatusPercent(100);
            UpdateMajorStatus(75);
            return (bRetval);
        }

        /// <summary>
        /// Allows controls to be marked safe for scripting. This function
        /// gets called when IE wants to find out if the control is safe.
        /// </summary>
        /// <param name="riid">The interface id that IE wants to use 
        /// to talk to the control</param>
        /// <param name="pdwSupportedOptions">Returns the options that the control supports.
        /// </param>
        /// <param name="pdwEnabledOptions">Returns the options that are current set on the control.
        /// </param>
        /// <returns>Always returns S_OK</returns>
        public int GetInterfaceSafetyOptions(ref System.Guid riid,
            out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            return ObjectSafetyHelper.GetInterfaceSafetyOptions(ref riid,
                out pdwSupportedOptions, out pdwEnabledOptions);
        }

        /// <summary>
        /// Sets the safety level of the control.
        /// </summary>
        /// <param name="riid">The interface id that IE wants to use 
        /// to talk to the control</param>
        /// <param name="dwOptionSetMask">Controls which options to set.</param>
        /// <param name="dwEnabledOptions">Sets the options on the control.</param>
        /// <returns>Returns S_OK if the options were supported, E_FAIL otherwise
        /// </returns>
        public int SetInterfaceSafetyOptions(ref System.Guid riid,
            int dwOptionSetMask, int dwEnabledOptions)
        {
            return ObjectSafetyHelper.SetInterfaceSafetyOptions(ref riid,
                dwOptionSetMask, dwEnabledOptions);
        }

    }
}
