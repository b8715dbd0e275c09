/*
 * Computes a machine identifier once per process and caches it in a static field. It tries the WMI
 * computer-system product UUID first, then the MAC address of the first IP-enabled network
 * adapter, and finally a random GUID. A separate helper reads an optional "AsOf" entry from a
 * step-argument dictionary.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Sage.BusinessMonitor.Shared.Logging;

namespace Sage.BusinessMonitor.Shared
{
    public class MachineSettings
    {
        private static string s_machineID = string.Empty;

        /// <summary>
        /// Returns an empty string when the key is absent. Because of the as cast, it returns null
        /// when the value exists but is not a string.
        /// </summary>
        public static string GetAsofString(System.Collections.Generic.Dictionary<string, object> stepArgs)
        {
            string asOf = "";
            if (stepArgs.ContainsKey("AsOf"))
            {
                asOf = stepArgs["AsOf"] as string;
            }
            return asOf;
        }

        /// <summary>
        /// After the first call the cached value is returned unchanged, even when it was the
        /// random-GUID fallback.
        /// </summary>
        public static string GetMachineID()
        {
            if (!string.IsNullOrEmpty(s_machineID))
                return s_machineID;

            string SystemProductUUID = string.Empty;
            try
            {
                SelectQuery query = new SelectQuery("Win32_ComputerSystemProduct");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        SystemProductUUID = (String)mo["uuid"];
                        break;
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // WMI failures are swallowed above, so an empty UUID falls through to these fallbacks
            // instead of failing.
            if (string.IsNullOrEmpty(SystemProductUUID))
            {
                string MacAddress = GetMACAddress();
                if (string.IsNullOrEmpty(MacAddress))
                {
                    SystemProductUUID = Guid.NewGuid().ToString();
                }
                else
                {
                    // A MAC address with its colons removed has twelve hex digits, the same length
                    // as a GUID's last group, so the result keeps the GUID shape.
                    SystemProductUUID = "00000000-0000-0000-0000-" + MacAddress;
                }                
            }

            s_machineID = SystemProductUUID;
            return s_machineID;
        }

        private static string GetMACAddress()
        {
            string MacAddress = string.Empty;
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher
                ("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'True'"))
                {
                    // Get first MAC address found
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        // If the adapter's MacAddress is null, ToString throws here. That is
                        // caught, logged and turned into an empty result.
                        MacAddress = mo["MacAddress"].ToString();
                        MacAddress = MacAddress.Replace(":", "");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessMonitorTraceSource.Instance.TraceError("AdvisorSystem: Could not obtain MAC Address: " + ex.Message);
            }
            return MacAddress;
        }
    }


}
