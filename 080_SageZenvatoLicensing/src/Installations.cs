namespace Sage.Zenvato.Licensing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Xml;

    using Zenvato;
    using Zenvato.Common;
    using Sage.DALRONO.RALNONO.Framework.Common;

    /// <summary>
    /// Represents capabilities related to SoftwareInstallations.
    /// </summary>
    public class Installations : SignedDocument
    {
        /// <summary>
        /// Passed to RefreshUtility as the maximum wait between service refreshes.
        /// </summary>
        static readonly int ms_maxRefreshWaitTimeInSeconds = 65;    // 65 seconds
        /// <summary>
        /// Shared by every instance in the process, so the refresh throttle applies across all
        /// Installations objects.
        /// </summary>
        static Queue<DateTime> s_RefreshHistory = new Queue<DateTime>();
        public static readonly string XPathFindTempPervasiveKey = "//child::SoftwareInstallation[SoftwareSerialNumber='{0}' and HardwareSignature='{1}']//Property[Name = 'MACAddress' and Value = '{2}']/..//Property[ Name = 'TemporaryPervasiveActivationKey']/Value";
        public static readonly string SoftwareInstallationsFileName = "SoftwareInstallations.xml";

        // Instance variables
        private XmlDocument m_xmlDoc = null;
        private XmlNode m_authorizedWorkstation = null;
        private XmlNode m_deauthorizedWorkstation = null;
        private readonly string XPathFindSoftware = "//child::SoftwareInstallation[SoftwareSerialNumber='{0}']";
        private readonly string XPathFindActiveWorkstation = "//SoftwareInstallation[SoftwareSerialNumber='{0}' and HardwareSignature='{1}']//Property[Name = 'StatCode' and Value = 'X']/..";
        private readonly string XPathFindDeactivatedWorkstation = "//SoftwareInstallation[SoftwareSerialNumber='{0}' and HardwareSignature='{1}']//Property[Name = 'StatCode' and Value = 'D']/..";
        private readonly string XPathFindActivationLimitOnFlag = "//SoftwareInstallation[SoftwareSerialNumber='00000-0000-0000-0000']//Property[Name = 'StatCode' and Value = 'C']";
        private readonly string XPathFindMaxActivationLimit = "//child::SoftwareInstallation[SoftwareSerialNumber='{0}']//Property[Name = 'StatDisplay']/Value";
        private readonly string PervasiveXMLPropertyName = "PervasiveAuthorizationKey";

        internal Installations(X509Certificate2 certificate) : base(certificate) { }

        private static DateTime EarliestTimeOfNextRefresh
        {
            get;
            set;
        }

        /// <summary>
        /// Internal XML operations.
        /// </summary>
        internal XmlDocument XmlDoc
        {
            get
            {
                if (m_xmlDoc == null)
                {
                    try
                    {
                        m_xmlDoc = new XmlDocument();
                        // DataPath is concatenated directly, so it must end with a separator,
                        // unlike the Path.Combine used for entitlements.
                        m_xmlDoc.Load(ZenvatoPaths.DataPath + SoftwareInstallationsFileName);
                    }
                    // If there is any error, leave the document unset
                    catch
                    {
                        m_xmlDoc = null;
                    }
                }
                return m_xmlDoc;
            }
        }

        /// <summary>
        /// Determines if it is OK to request a better feed.
        /// The idea is, don't refresh when another process just did.
        /// </summary>
        public static bool AllowRefreshNow 
        {
            get { return (Installations.EarliestTimeOfNextRefresh < DateTime.Now); }
        }

        private static bool IsProductActivated
        {
            get;
            set;
        }

        public bool IsValid
        {
            get
            {
                bool returnValue = false;
                if (this.XmlDoc != null)
                {
                    // The signature is verified again on every call, and each lookup below calls
                    // IsValid.
                    returnValue = this.Validate(this.XmlDoc.OuterXml);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Resets the list of installations. Should be done when the clients status changes.
        /// </summary>
        public void Reset(Boolean isProductActivated)
        {
            this.m_xmlDoc = null;
            Installations.IsProductActivated = isProductActivated;
            this.m_authorizedWorkstation = null;
            this.m_deauthorizedWorkstation = null;
        }

        /// <summary>
        /// Resets the refresh history as well as permitting the immediate refresh of the installations list.
        /// </summary>
        public static void ResetRefreshHistory()
        {
            EarliestTimeOfNextRefresh = DateTime.Now;
            s_RefreshHistory.Clear();
        }

        /// <summary>
        /// Refreshes the Installations.xml file, if necessary. Returns true if data is valid or was refreshed.
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <returns>True if data is valid or refreshed</returns>
        public bool Refresh(string serialNumber)
        {
            bool returnValue = false;
            // A refresh is attempted only when the product is marked activated, or when the
            // current document is valid and the activation-limit flag is set.
            if (Installations.IsProductActivated  || (this.IsValid && this.EnforceActivationLimit(serialNumber)))
            {
                // An invalid document is refreshed at once; a valid one only after the throttle
                // window has passed.
                if (!this.IsValid || Installations.AllowRefreshNow)
                {
                    using (Sage50ActivationService sage50ActivationService = new Sage50ActivationService())
                    {
                        if (sage50ActivationService.LookupCustomer(serialNumber) == Zenvato.DataTypes.LicensingServiceFaultCode.None &&
                            sage50ActivationService.GetSoftwareInstallations())
                        {
                            // The next allowed refresh time is moved forward only after both
                            // service calls succeed, so a failed call leaves the window open.
                            EarliestTimeOfNextRefresh = RefreshUtility.ComputeEarliestTimeOfNextRefresh(DateTime.Now, ref s_RefreshHistory, ms_maxRefreshWaitTimeInSeconds);
                            returnValue = true;
                        }
                    }
                }
            }
            return returnValue;
        }

        private XmlNode LookupWorkstationEntry(string hardwareSignature, List<string> validMACAddresses, string serialNumber, bool findAuthorizedWorkstation = true)
        {
            if (!this.IsValid)
            {
                this.Refresh(serialNumber);
            }
            // Results are cached per instance and ignore the arguments, so a later call with
            // another serial returns the first match until Reset.
            if (findAuthorizedWorkstation && this.m_authorizedWorkstation != null)
            {
                return this.m_authorizedWorkstation;
            }
            if(!findAuthorizedWorkstation && this.m_deauthorizedWorkstation != null)
            {
                return this.m_deauthorizedWorkstation;
            }
            if (XmlDoc != null && this.IsValid)
            {
                XmlElement rootElement = XmlDoc.DocumentElement;
                string xPathToLookup = findAuthorizedWorkstation ? XPathFindActiveWorkstation : XPathFindDeactivatedWorkstation;
                
                XmlNodeList authorizedWorkstationsList = rootElement.SelectNodes(String.Format(xPathToLookup, serialNumber, hardwareSignature));
                if (authorizedWorkstationsList != null)
                {
                    foreach (XmlNode workstation in authorizedWorkstationsList)
                    {
                        // Find the correct MAC address node
                        XmlNodeList propertiesList = workstation.SelectNodes("Property[Name='MACAddress']");
                        
                        foreach (XmlNode macAddressProperty in propertiesList)
                        {
                            // Only the first MACAddress property of each installation is compared;
                            // a mismatch skips that installation.
                            if (macAddressProperty["Name"].InnerText.Equals("MACAddress"))
                            {
                                string result = macAddressProperty["Value"].InnerText;
                                Boolean validMACAddress = validMACAddresses.Contains(result);
                                if (!validMACAddress)
                                {
                                    break;
                                }
                                // Found a matching MAC address
                                if (findAuthorizedWorkstation)
                                {
                                    this.m_authorizedWorkstation = workstation;
                                }
                                else
                                {
                                    this.m_deauthorizedWorkstation = workstation;
                                }
                                return workstation;
                             }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Is the workstation registered to a given serial number.
        /// </summary>
        /// <param name="hardwareSignature">Hardware signature</param>
        /// <param name="validMACAddresses">List of MAC Adddress</param>
        /// <param name="serialNumber">Serial Number</param>
        /// <returns>True if the workstation is registered, false if not</returns>
        public bool IsWorkstationRegistered(string hardwareSignature, List<string> validMACAddresses, string serialNumber)
        {
            return this.LookupWorkstationEntry(hardwareSignature, validMACAddresses, serialNumber) != null;
        }

        /// <summary>
        /// Is the workstation deactivated for a given serial number.
        /// </summary>
        /// <param name="hardwareSignature">Hardware signature</param>
        /// <param name="validMACAddresses">List of MAC Adddress</param>
        /// <param name="serialNumber">Serial Number</param>
        /// <returns>True if the workstation is deactivated, false if not</returns>
        public bool IsWorkstationDeactivated(string hardwareSignature, List<string> validMACAddresses, string serialNumber)
        {
            return this.LookupWorkstationEntry(hardwareSignature, validMACAddresses, serialNumber, false) != null;
        }

        /// <summary>
        /// This method checks to see if the authorization status is as "Not_Authorized_LockedBySage" for a given workstation.
        /// </summary>
        /// <param name="hardwareSignature">Hardware signature to be checked.</param>
        /// <param name="validMACAddresses">List of MAC addresses to be checked.</param>
        /// <param name="serialNumber">Serial number to be checked against.</param>
        public bool IsWorkstationLockedOut(string hardwareSignature, List<string> validMACAddresses, string serialNumber)
        {
            Boolean returnValue = false;

            // Lockout is read from the deactivated ('D') entry, not from the active one.
            XmlNode workstation = LookupWorkstationEntry(hardwareSignature, validMACAddresses, serialNumber, false);
            if(workstation != null) 
            {
                SoftwareInstallation installation = new SoftwareInstallation(workstation);
                if(installation.AuthorizationStatus == AuthorizationStatus.Not_Authorized_LockedBySage)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        public bool EnforceActivationLimit(string serialNumber)
        {
            bool result = false;
            // Education and trial flavors never enforce the limit, so Refresh skips the service
            // for them unless the product is activated.
            if(FlavorManager.IsEducationFlavor() || FlavorManager.FeatureEnabled("Trial Version"))
            {
                return result;
            }
            if (!this.IsValid)
            {
                this.Refresh(serialNumber);
            }
            if (XmlDoc != null)
            {
                // The flag sits on a fixed placeholder serial, and the argument does not affect
                // the query, so the answer is the same for every serial.
                XmlNode limitOccurrenceNode = XmlDoc.SelectSingleNode(String.Format(XPathFindActivationLimitOnFlag, serialNumber));
                if (null != limitOccurrenceNode)
                {
                    result = true;
                }
            }
            return result;
        }

        public int GetMaxActivationLimit(string serialNumber)
        {
            // -1 means no StatDisplay value was found. A value that is not an integer makes
            // int.Parse throw.
            int result = -1;
            if (!this.IsValid)
            {
                this.Refresh(serialNumber);
            }
            if (XmlDoc != null)
            {
                XmlNode limitOccurrenceNode = XmlDoc.SelectSingleNode(String.Format(XPathFindMaxActivationLimit, serialNumber));
                if (limitOccurrenceNode != null)
                {
                    result = int.Parse(limitOccurrenceNode.InnerText);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Gets a pervasive key for a workstation.
        /// </summary>
        /// <param name="hardwareSignature">Hardware signature to be checked.</param>
        /// <param name="validMACAddresses">List of MAC addresses to be checked.</param>
        /// <param name="serialNumber">Serial number to be checked against.</param>
        public string GetPervasivePKYKey(string hardwareSignature, List<string> validMACAddresses, string serialNumber)
        {
            StringBuilder pkyKeyFromEntitlements = new StringBuilder();
            
            XmlNode workstation = LookupWorkstationEntry(hardwareSignature, validMACAddresses, serialNumber);
            if (workstation != null)
            {
                XmlNodeList properties = workstation.SelectNodes("Property");
                Dictionary<string, string> pervasiveNodes = new Dictionary<string, string>();
                foreach (XmlNode item in properties)
                {
                    if (item["Name"].InnerText.Contains(PervasiveXMLPropertyName))
                    {
                        // Add throws on a duplicate property name within one installation.
                        pervasiveNodes.Add(item["Name"].InnerText, item["Value"].InnerText);
                    }
                }

                // The key is the base property followed by numbered parts 1, 2, 3 and so on,
                // concatenated in order and stopping at the first missing number. For example,
                // parts named base, base1 and base2 give all three joined.
                if (pervasiveNodes.ContainsKey(PervasiveXMLPropertyName))
                {
                    pkyKeyFromEntitlements.Append(pervasiveNodes[PervasiveXMLPropertyName]);
                }

                for (int i = 1; pervasiveNodes.ContainsKey(PervasiveXMLPropertyName + i.ToString()); i++)
                {
                    string valueOfValueNode = string.Empty;
                    pervasiveNodes.TryGetValue(PervasiveXMLPropertyName + i.ToString(), out valueOfValueNode);                                    
                    pkyKeyFromEntitlements.Append(valueOfValueNode);
                }
            }

            return pkyKeyFromEntitlements.ToString();
        }

        /// <summary>
        /// Gets a temporary pervasive key for a workstation.
        /// </summary>
        public string GetTempPervasiveKey(string hardwareSignature, List<string> validMACAddresses, string serialNumber)
        {
            XmlNode nodeInformation = null;

            // Will check against all valid mac addresses until one is matched
            if (XmlDoc != null)
            {
                foreach (string macAddress in validMACAddresses)
                {
                    nodeInformation = XmlDoc.SelectSingleNode(String.Format(Installations.XPathFindTempPervasiveKey, serialNumber, hardwareSignature, macAddress));

                    if (nodeInformation != null)
                    {
                        break;
                    }
                }
            }

            if (nodeInformation == null)
            {
                return string.Empty;
            }

            return nodeInformation.InnerText;
        }

        /// <summary>
        /// Gets all SoftwareInstallations nodes in the installations file for the given serial number.
        /// </summary>
        public XmlNodeList GetAllWorkstationNodes(string serialNumber)
        {
            XmlNodeList result = null;
            if (!this.IsValid)
            {
                this.Refresh(serialNumber);
            }
            if (XmlDoc != null && this.IsValid)
            {
                XmlElement rootElement = XmlDoc.DocumentElement;
                result = rootElement.SelectNodes(String.Format(XPathFindSoftware, serialNumber));
            }

            return result;
        }

        /// <summary>
        /// Processes software installations.
        /// </summary>
        /// <param name="signedSoftwareInstallations">Base64 encoded signed software installations</param>
        internal void ProcessSoftwareInstallations(string signedSoftwareInstallations)
        {
            // Convert it to a string for the signature check and writing to file
            string softwareInstallations = ConversionTools.ConvertFromBase64(signedSoftwareInstallations);

            // Check the signature
            if (this.Validate(softwareInstallations))
            {
                // Construct the path
                string filePath = ZenvatoPaths.DataPath + SoftwareInstallationsFileName;
                // Make sure the current file can be overwritten
                ZenvatoPaths.RemoveReadOnlyFlag(filePath);
                // Save the file
                using (StreamWriter file = new StreamWriter(filePath))
                {
                    file.Write(softwareInstallations);
                }
            }
            else
            {
                ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Security, "The software installations failed the signature check: {0}", this.ErrorMessage);
            }
        }
    }
}
