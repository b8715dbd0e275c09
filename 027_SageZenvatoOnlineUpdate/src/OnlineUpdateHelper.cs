using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Sage.Zenvato.Common;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.OnlineUpdate
{
    public static class OnlineUpdateHelper
    {
        public static bool IsNetworkConnectionHighSpeed()
        {
            // First we need to find a network interface card that is active but not a loopback.
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            long bestSpeedSoFar = 0;
            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                if ((networkInterface.OperationalStatus == OperationalStatus.Up) &&
                    (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                {
                    if (networkInterface.Speed > bestSpeedSoFar)
                        bestSpeedSoFar = networkInterface.Speed;
                }
            }

            // Divide by 1000, because the value is now in KPS
            long speedInKPS = bestSpeedSoFar / 1000;
            LoggingOnlineUpdate.LogOutput(String.Format(Resources.LogNetworkConnectionSpeed, speedInKPS.ToString()));
            
            if (bestSpeedSoFar > 100000)
                return true;
            else
                return false;
        }


        public static bool VerifyCertificate(string filename)
        {
            bool returnVal = false;
            X509Certificate cert = null;

            // If we can load the cert and it names a known publisher then assume our cert and return true
            try
            {
                cert = X509Certificate.CreateFromSignedFile(filename);
                if (cert.Subject.Contains("Fabrikam Labs") || cert.Subject.Contains("Northwind Traders") || cert.Subject.Contains("Contoso Ltd"))
                {
                    returnVal = true;
                }
            }
            catch (ArgumentNullException ex)
            {
                LoggingOnlineUpdate.LogOutput(
                    string.Format(Resources.LogArgumentNullException, "VerifyCertificate", ex.Message));
            }
            catch (System.Security.SecurityException ex)
            {
                LoggingOnlineUpdate.LogOutput(
                    string.Format(Resources.LogSecurityException, "VerifyCertificate", ex.Message));
            }
            catch (Exception ex)
            {
                LoggingOnlineUpdate.LogOutput(
                    string.Format(Resources.LogSystemException, "VerifyCertificate", ex.Message));
            }

            return returnVal;
        }

        public static bool FileAvailableForInstall(string downloadFile)
        {
            return (File.Exists(downloadFile) && VerifyCertificate(downloadFile));
        }

        #region TAX_DOWNLOAD_CODE
        public static bool UnzipAutoUpdateFile(UpdateProgramInfo updateProgInfo)
        {
            bool success = false;

            // Extract the download to the appropriate directory
            ZipUtility tempZipUtility = new ZipUtility();
            tempZipUtility.BackupFileName = updateProgInfo.DownloadFileName;

            // PNS(c) downloads use 'global' Zenvato 'Data' path
            if (updateProgInfo.IsPNSDataUpdate)
            {
                tempZipUtility.DestinationPath = ZenvatoPaths.DataPath;
            }
            else
            {
                tempZipUtility.DestinationPath = ZenvatoPaths.VersionProgramDataPath;
            }

            System.Collections.ArrayList files = new System.Collections.ArrayList();
            files.Add("*.*");
            tempZipUtility.FileNames = files;
            tempZipUtility.ExtractPaths = true;
            tempZipUtility.RecurseDirectories = true;

            if (tempZipUtility.DeCompress() == Zenvato.Common.ZipUtility.ResultCode.OperationCompletedNoError)
            {
                success = true;
                LoggingOnlineUpdate.LogOutput(String.Format(Resources.LogInstallProductAndServicesSuccessfully, updateProgInfo.URL));
            }
            else
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Resources.LogProductAndServicesCannotBeInstalled, updateProgInfo.URL));
            }

            return success;
        }

        public static string GetFullyQualifiedTaxVersion(string taxVersion)
        {
            return TaxVersionPrefix + taxVersion;
        }

        public static string GetUnqualifiedTaxVersion(string fullyQualifiedTaxVersion)
        {
            string prefix = TaxVersionPrefix;
            return fullyQualifiedTaxVersion.Substring(prefix.Length,
                                                      fullyQualifiedTaxVersion.Length - prefix.Length);
        }

        public static string TaxVersionPrefix 
        {
            get
            {
                return (String.Format("{0}{1}.{2}.{3}.",new object[]
                                                                {
                                                                    TAX_VERSION_PREFIX_ID,
                                                                    FlavorManager.GetMarketingProductNumber().ToString(),
                                                                    FlavorManager.GetMinorRelease(),
                                                                    FlavorManager.GetServiceRelease()
                                                                }));
            }
        }

        private static readonly string TAX_VERSION_PREFIX_ID = "R";
        #endregion
    }
}
