/*
 * Gathers identifying facts about the local machine for licensing: the hardware UUID and
 * Manufacturer/Model from WMI, the machine name from the environment, and MAC addresses from the
 * network interfaces. Most getters query the system again on every read, and only the MAC list is
 * cached per instance. ComputerUUID, MachineName and MACAddresses swallow exceptions and fall back
 * to fixed defaults, while Manufacturer and Model let WMI exceptions propagate. ToString joins
 * five of these values, so a single call runs several WMI queries.
 */
namespace Sage.Zenvato.Licensing
{
    using Zenvato.Common;
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Linq;

    /// <summary>
    ///  Common information gathered from the clients system.
    /// </summary>
    public class ClientSystemInformation
    {
        /// <summary>
        /// Fallback machine name, used when Environment.MachineName throws.
        /// </summary>
        static string UNKNOWN_INFO = "UNKNOWN";
        /// <summary>
        /// Matches the text that BitConverter.ToString produces for a six-byte all-zero address, so
        /// it also serves as the placeholder entry when no usable address is found.
        /// </summary>
        static string UNKNOWN_MAC = "00-00-00-00-00-00";
        /// <summary>
        /// Stays null until MACAddresses is first read, then holds that result for the life of the
        /// instance.
        /// </summary>
        private List<string> m_macAddressList;

        /// <summary>
        /// Unique UUID for computer.
        /// </summary>
        public string ComputerUUID
        {
            get
            {
                String computerUUID;

                System.Guid emptyGuid = Guid.Empty;
                // Starts as the all-zero GUID text, which is what callers get if the WMI query
                // fails or finds no instance.
                computerUUID = emptyGuid.ToString();
                
                try
                {
                    using (ManagementClass win32_ComputerSystemProduct = new ManagementClass("Win32_ComputerSystemProduct"))
                    {
                        ManagementObjectCollection.ManagementObjectEnumerator moEnumerator = win32_ComputerSystemProduct.GetInstances().GetEnumerator();
                        // Only the first product instance is read.
                        moEnumerator.MoveNext();

                        if (moEnumerator.Current != null)
                        {
                            computerUUID = (string)moEnumerator.Current["UUID"];
                        }
                    }
                }
                catch (Exception)
                {
                }
                return computerUUID;
            }
        }

        /// <summary>
        /// User friendly computer name.
        /// </summary>
        public string MachineName
        {
            get
            {
                string computername = UNKNOWN_INFO;

                try
                {
                    computername = Environment.MachineName;
                }
                catch (Exception)
                {
                }

                return computername;
            }
        }       

        public List<string> MACAddresses
        {
            get
            {
                if (m_macAddressList == null)
                {
                    // Built once per instance, so adapters that change after the first read are
                    // not reflected.
                    m_macAddressList = new List<string>();

                    try
                    {
                        NetworkInterface[] nwInterface = NetworkInterface.GetAllNetworkInterfaces();
                        if (nwInterface != null && nwInterface.Length >= 1)
                        {
                            string macAddress = string.Empty;

                            foreach (NetworkInterface anInterface in nwInterface)
                            {
                                // BitConverter renders the bytes as hyphen-separated hex pairs,
                                // for example "00-1A-2B-3C-4D-5E", and an interface with no
                                // address yields an empty string.
                                macAddress = BitConverter.ToString(anInterface.GetPhysicalAddress().GetAddressBytes());
                                // Skips empty addresses, any address starting with six zero bytes,
                                // and repeats, so each address appears once in discovery order.
                                if (!string.IsNullOrEmpty(macAddress.Trim()) && 
                                    !macAddress.StartsWith(UNKNOWN_MAC) &&
                                    !m_macAddressList.Contains(macAddress))
                                {
                                    m_macAddressList.Add(macAddress);
                                }
                            }
                        }                    
                    }
                    catch (Exception)
                    {
                    }

                    // Guarantees the list is never empty, which lets FirstMACAddress call First()
                    // without throwing.
                    if (m_macAddressList.Count == 0)
                    {
                        m_macAddressList.Add(UNKNOWN_MAC);
                    }
                }

                return m_macAddressList;
            }
        }

        public string FirstMACAddress
        {
            get
            {
                return MACAddresses.First();
            }
        }

        public string Manufacturer
        {
            get
            {
                String manufacturer = string.Empty;

                ManagementClass win32_computersystem = new ManagementClass("Win32_ComputerSystem");

                // Leaves an empty string when there are no instances; otherwise the value from the
                // first instance with a non-empty Manufacturer is kept.
                if (win32_computersystem.GetInstances().Count != 0)
                {
                    foreach (var item in win32_computersystem.GetInstances())
                    {
                        manufacturer = item["Manufacturer"].ToString();

                        if (!String.IsNullOrEmpty(manufacturer))
                        {
                            break;
                        }
                    }
                }

                return manufacturer;
            }
        }

        public string Model
        {
            get
            {
                String model = string.Empty;
                
                ManagementClass win32_computersystem = new ManagementClass("Win32_ComputerSystem");
                // Same lookup as Manufacturer, using the Model property instead.
                if (win32_computersystem.GetInstances().Count != 0)
                {
                    foreach (var item in win32_computersystem.GetInstances())
                    {
                        model = item["Model"].ToString();

                        if (!String.IsNullOrEmpty(model))
                        {
                            break;
                        }
                    }
                }

                return model;
            }
        }

        public static bool IsWorkstation
        {
            // True for any data path the path helper does not classify as a server path.
            get { return ZenvatoPaths.GetPathType(Zenvato.Common.ZenvatoPaths.DataPath) != ZenvatoPaths.PathType.Server; }
        }

        public override string ToString()
        {
            return this.ComputerUUID + "\r\n" + this.MachineName + "\r\n" + this.FirstMACAddress + "\r\n" + this.Manufacturer + "\r\n" + this.Model;
        }
    }
}
