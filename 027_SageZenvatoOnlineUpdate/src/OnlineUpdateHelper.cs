/*
 * Static helpers used around update downloads: a network speed check, a check that a downloaded
 * file carries an accepted Authenticode signature, extraction of downloaded archives, and
 * conversion between plain and prefixed tax versions. FileAvailableForInstall combines file
 * existence with VerifyCertificate, which calls IsSignatureTrusted through the native
 * WinVerifyTrust API using the two interop structures declared here. Both tax version helpers rely
 * on TaxVersionPrefix, so adding and stripping stay consistent only while the flavor values it
 * reads are unchanged.
 */
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.OnlineUpdate
{
    public static class OnlineUpdateHelper
    {
        /// <summary>
        /// Takes the fastest interface that is up and not loopback, logs its speed divided by 1000,
        /// and returns true only above 100000 bits per second; a 1,000,000,000 interface logs
        /// 1000000 and returns true, while no active interface leaves 0 and returns false.
        /// </summary>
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


        /// <summary>
        /// Returns false, after logging, when the file has no embedded signature, cannot be read,
        /// or any exception occurs; true needs a WinVerifyTrust success and a subject containing
        /// one of the listed names.
        /// </summary>
        public static bool VerifyCertificate(string filename)
        {
            bool returnVal = false;
            X509Certificate cert = null;

            // Return true only if the file's signature is trusted and its certificate names a known publisher
            try
            {
                cert = X509Certificate.CreateFromSignedFile(filename);
                // IsSignatureTrusted runs first, so the subject is examined only for files the
                // policy accepts; Contains is a case-sensitive substring match on the whole
                // subject.
                if (IsSignatureTrusted(filename) &&
                    (cert.Subject.Contains("Fabrikam Labs") || cert.Subject.Contains("Northwind Traders") || cert.Subject.Contains("Contoso Ltd")))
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

        /// <summary>
        /// Field order and Unicode marshaling must match the native WINTRUST_FILE_INFO layout,
        /// because the struct is copied to unmanaged memory and read by wintrust.dll.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Mirrors the native WINTRUST_DATA layout; only size, UI choice, revocation choice, union
        /// choice and file pointer are set, the rest stay zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WinTrustData pWVTData);

        // Verifies the file's Authenticode signature, certificate chain and validity
        private static bool IsSignatureTrusted(string filename)
        {
            WinTrustFileInfo fileInfo = new WinTrustFileInfo();
            fileInfo.cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            fileInfo.pcwszFilePath = filename;
            // Copied to unmanaged memory because pFile must be a raw pointer; the finally block
            // destroys the structure to release the marshaled path string before freeing the
            // block.
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            Marshal.StructureToPtr(fileInfo, pFile, false);
            try
            {
                // WinVerifyTrust returns 0 when the signature verifies under the generic verify
                // action; any other code, including for an unsigned file, yields false.
                WinTrustData data = new WinTrustData();
                data.cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));
                data.dwUIChoice = 2;           // WTD_UI_NONE
                data.fdwRevocationChecks = 0;  // WTD_REVOKE_NONE
                data.dwUnionChoice = 1;        // WTD_CHOICE_FILE
                data.pFile = pFile;
                // WINTRUST_ACTION_GENERIC_VERIFY_V2
                return WinVerifyTrust(IntPtr.Zero, new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"), ref data) == 0;
            }
            finally
            {
                Marshal.DestroyStructure(pFile, typeof(WinTrustFileInfo));
                Marshal.FreeHGlobal(pFile);
            }
        }

        /// <summary>
        /// Short-circuits, so certificate checks and their logging run only for existing files.
        /// </summary>
        public static bool FileAvailableForInstall(string downloadFile)
        {
            return (File.Exists(downloadFile) && VerifyCertificate(downloadFile));
        }

        #region TAX_DOWNLOAD_CODE
        /// <summary>
        /// Extracts every archive entry with its folders into the global data path for PNS data
        /// updates, or the versioned program data path otherwise; true only when DeCompress reports
        /// no error, and either outcome is logged with the URL.
        /// </summary>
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

        /// <summary>
        /// If the flavor values were 20, 1 and 2, tax version 5 would become R20.1.2.5.
        /// </summary>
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

        /// <summary>
        /// Rebuilt on each read as the letter constant, product number, minor and service release
        /// joined by dots, ending with a dot.
        /// </summary>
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
