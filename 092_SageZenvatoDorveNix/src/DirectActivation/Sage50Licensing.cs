using System;
using Sage.Zenvato.Common.Tools;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Licensing;

namespace Sage.Zenvato.BusinessLogic.Liscensing
{
    /// <summary>
    /// Applies the database-engine licence key that the licensing service issued for this
    /// installation (the temporary key recorded in the software installations file of the data
    /// folder, found by serial number, hardware signature and MAC address) to the engine on the
    /// given server. Without an issued key, or when the engine refuses the key, nothing is applied.
    /// </summary>
    public static class Sage50Licensing
    {
        public static bool DirectApplyPervasiveKey(string serialNumber, string serverName, ProfileLogger logger)
        {
            try
            {
                ClientSystemInformation sysInfo = new ClientSystemInformation();
                string hardwareSignature = Sage50ActivationService.GetHardwareSignatureForActivation(sysInfo);
                string key = PervasiveLicense.GetTempPervasiveKey(serialNumber, hardwareSignature, sysInfo.MACAddresses);
                if (string.IsNullOrEmpty(key))
                {
                    Log(logger, "DirectApplyPervasiveKey: no database engine key was issued for serial number " + serialNumber + ".");
                    return false;
                }

                using (PervasiveDTISession session = new PervasiveDTISession())
                {
                    string licenseInfo = session.GetPervasiveLicenseInfo(serverName);
                    if (session.GetPervasiveKeys(licenseInfo)?.Contains(key) == true)
                    {
                        Log(logger, "DirectApplyPervasiveKey: the key is already applied on " + serverName + ".");
                        return true;
                    }
                    session.AddPervasiveKey(key);
                }
                Log(logger, "DirectApplyPervasiveKey: the key was applied on " + serverName + ".");
                return true;
            }
            catch (Exception ex)
            {
                Log(logger, "DirectApplyPervasiveKey: " + ex.Message);
                return false;
            }
        }

        private static void Log(ProfileLogger logger, string text)
        {
            if (logger != null)
            {
                logger.Log(text);
            }
        }
    }
}
