/*
 * Checks the local database engine and starts the product's Windows services during trial
 * conversion. PervasiveNetWorkTest opens TCP connections to this machine on two engine ports and
 * succeeds only if both connect. StartZenvatoServices reads installed service names from HKLM
 * through GetZenvatoServicesNames, skips the smart posting services for all but two flavors, and
 * starts each remaining service that exists and is stopped. ServiceExists supports both
 * StartZenvatoServices and ServiceStatus by scanning the installed services by name.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;
using static Sage.Zenvato.Common.FlavorManager;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.TrialConversion
{
    internal class Pervasive10Install
    {
        private string m_sInstallStr = string.Empty;           // Build command line
        private string m_sStartupPath = string.Empty;
        private const string m_sW3dbsmgrExe = "w3dbsmgr.exe";
        private const string m_sPervasiveShortcut = "Pervasive.SQL Workgroup Engine.lnk";
        private const string m_sPervasive10ServiceName = "psqlWGE";
        private const string m_sPervasive9ServiceName = "Pervasive.SQL Workgroup Engine";
        private const string m_sArgument = "-SRDE";
        private const int CSIDL_COMMON_STARTUP = 0x0018;
        
        [System.Runtime.InteropServices.DllImport("shfolder.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int
        SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken,
        int dwFlags, StringBuilder lpszPath);

        public Pervasive10Install()
        {
        }

        /// <summary>
        /// Walks every installed service and compares ServiceName with case-sensitive equality,
        /// stopping at the first match, so a display name or a name that differs only in case
        /// counts as missing.
        /// </summary>
        private bool ServiceExists(string ServiceName)
        {
            bool serviceExists = false;
            ServiceController myTestedServiceController = new ServiceController(ServiceName);

            foreach (ServiceController myServiceController in ServiceController.GetServices())
            {
                if (myServiceController.ServiceName == ServiceName)
                {
                    serviceExists = true;
                    break;
                }
            }
            return serviceExists;
        }

        /// <summary>
        /// Throws ArgumentException when ServiceExists finds no service with exactly this name, so
        /// callers must handle the absent case rather than expect a status.
        /// </summary>
        private ServiceControllerStatus ServiceStatus(string serviceName)
        {
            if (ServiceExists(serviceName))
            {
                ServiceController sc = new ServiceController(serviceName);
                return sc.Status;
            }
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// This function tests the ability to make both an ODBC
        /// and a Btrieve connection to Pervasive
        /// </summary>
        /// <returns>True if can be made, false otherwise</returns>
        public bool PervasiveNetWorkTest()
        {
            bool bRet = false;
            
            // Both connections target this machine's own host name, so the test checks that the
            // local engine is listening on port 1583 and port 3351, which the summary describes as
            // the ODBC and Btrieve connections.
            string hostName = Dns.GetHostName();
            
            TcpClient opendbClient = null;
            TcpClient btrieveClient = null;
            // Only SocketException is caught. If the first connection fails, the second is never
            // tried and btrieveClient stays null, which forces false below. If only the second
            // fails, the first client is still closed.
            try
            {
                opendbClient = new TcpClient(hostName, 1583);
                btrieveClient = new TcpClient(hostName, 3351);
            }
            catch (SocketException se)
            {
                Console.WriteLine("Failure occurs when trying to connect to Actian Zen engine" + se.Message);
            }
            // The result is true only when both clients were created and report Connected. Each
            // client is closed after it is checked.
            if (opendbClient != null)
            {
                bRet = opendbClient.Connected;
                opendbClient.Close();

            }
            if (btrieveClient != null)
            {
                bRet &= btrieveClient.Connected;
                btrieveClient.Close();
            }
            else
                bRet = false;
            return bRet;
        }

        internal void StartZenvatoServices(WelvivioProductTypeCode targetFlavor)
        {
            // The registry list alone decides which services are considered; targetFlavor only
            // decides whether the smart posting entries are skipped.
            var servicesForThisFlavor = GetZenvatoServicesNames();
            foreach (var service in servicesForThisFlavor)
            {
                //we don't want to start the smart posting services if this is not Acct product or PSS product
                //The Smart posting services in this release are to work with hosting reporting extension.
                //that only works with Acct and PSS.
                if ((service.StartsWith(ZenvatoPaths.s_Smart_Posting_Base_Service_Name,
                     StringComparison.CurrentCultureIgnoreCase) ||
                     service.StartsWith("Zenvato SmartPosting",
                     StringComparison.CurrentCultureIgnoreCase)) &&
                     !(targetFlavor == WelvivioProductTypeCode.VERSION_ADVANTAGE_PLUS ||
                     targetFlavor == WelvivioProductTypeCode.VERSION_EMERALD))
                 continue;
                // Listed services that are not installed are skipped without error, and only
                // Stopped services are started. Start does not wait for the service to reach
                // Running, and a running, paused or pending service is left as it is.
                if (ServiceExists(service))
                {
                    ServiceController r = new ServiceController(service);
                    if (r.Status == ServiceControllerStatus.Stopped)
                    {
                        r.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Returns one name per subkey of the Services install key, using the name of that subkey's
        /// first value. Subkeys with no values are skipped, and the list is empty when the Services
        /// key is absent.
        /// </summary>
        private List<string> GetZenvatoServicesNames()
        {
            List<string> lis = new List<string>();
            using (RegistryKey key = Registry.LocalMachine)
            {
                RegistryKey regKey = null;
                regKey = key.OpenSubKey(@"SOFTWARE\Zenvato\Applications\Install\Services", false);
                if (regKey != null)
                {
                    string[] subkeyNames = regKey.GetSubKeyNames();
                    for (int i = 0; i < subkeyNames.Length; i++)
                    {
                        using (RegistryKey serviceKey = regKey.OpenSubKey(subkeyNames[i]))
                        {
                            string[] serviceNames = serviceKey.GetValueNames();
                            if (serviceNames.Length != 0)
                                lis.Add(serviceNames[0]);//the  service name is in the  default value of the key.Hence first value  must be the service name.
                        }
                    }
                    regKey.Close();
                }
                return lis;
            }
        }
        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined at the call site, so it
        /// writes to the console only in debug builds.
        /// </summary>
        [Conditional("DEBUG")]
        static void ConsoleWriteMsg(string msg)
        {
            Console.WriteLine(msg);
        }
    }
}
