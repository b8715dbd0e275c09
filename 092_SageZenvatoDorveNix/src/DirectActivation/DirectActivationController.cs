using System;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Licensing;

namespace Sage.Zenvato.UI.Activation
{
    /// <summary>
    /// Activates this workstation's installation with the licensing service: the pending activation
    /// that the installer recorded (DATAPATH= ... SERIALNUMBER=) for this machine and serial number is
    /// registered, the issued installations are fetched into the data folder, and the pending entry
    /// is then removed. Any refusal of the service leaves the entry pending.
    /// </summary>
    public class DirectActivationController
    {
        private readonly string m_serialNumber;
        private readonly string m_serverName;

        public DirectActivationController(string serialNumber, string serverName)
        {
            m_serialNumber = serialNumber;
            m_serverName = serverName;
        }

        public bool RemoteActivationHandler()
        {
            try
            {
                ClientInfoXml clientInfo = new ClientInfoXml(ZenvatoPaths.DataPath);
                PendingActivation pending = clientInfo.GetPendingActivation(Environment.MachineName, m_serialNumber);
                if (pending == null)
                {
                    DirectActivationModel.Logger.Log("RemoteActivationHandler: no pending activation for " + Environment.MachineName + " and serial number " + m_serialNumber + ".");
                    return false;
                }

                using (Sage50ActivationService service = new Sage50ActivationService())
                {
                    // The customer lookup opens the service session that the registration and the
                    // installations request then use.
                    LicensingServiceFaultCode fault = service.LookupCustomer(m_serialNumber);
                    if (fault == LicensingServiceFaultCode.None)
                    {
                        fault = service.RegisterSoftwareInstallation(pending);
                    }
                    if (fault != LicensingServiceFaultCode.None)
                    {
                        DirectActivationModel.Logger.Log("RemoteActivationHandler: the licensing service refused the activation on " + m_serverName + ": " + fault);
                        return false;
                    }
                    if (!service.GetSoftwareInstallations())
                    {
                        DirectActivationModel.Logger.Log("RemoteActivationHandler: the installations could not be fetched.");
                        return false;
                    }
                }
                clientInfo.RemovePendingActivation(pending);
                DirectActivationModel.Logger.Log("RemoteActivationHandler: activated " + m_serialNumber + " on " + m_serverName + ".");
                return true;
            }
            catch (Exception ex)
            {
                DirectActivationModel.Logger.Log("RemoteActivationHandler: " + ex.Message);
                return false;
            }
        }
    }
}
