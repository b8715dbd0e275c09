namespace Sage.Zenvato.Licensing
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Xml;
    using Sage.Zenvato.Common;

    public abstract class EntitlementsBase : SignedDocument
    {
        protected static readonly string EntitlementsFileName = "Entitlements.xml";
        // XPaths
        private const string XPATH_FIND_ACTIVATION_NODE = "//child::Software[SoftwareSerialNumber = '{0}']/Property";
        private const string XPATH_FIND_ACTIVATION_NAME = "sage.activationcode";
        private const string XPATH_FIND_CUSTOMER_ID = "//Entitlement//CustomerIdentifier";
        // Instance variables
        private XmlDocument m_xmlDoc = null;

        protected abstract string GetEntitlementsFilePath { get; }
        protected abstract void LogEntitlementError(string errorMessage);
        protected abstract void RemoveReadOnlyFlag(string filePath);

        internal EntitlementsBase(X509Certificate2 certificate) : base(certificate) { }

        protected internal XmlDocument XmlDoc
        {
            get
            {
                if (m_xmlDoc == null)
                {
                    try
                    {
                        m_xmlDoc = new XmlDocument();
                        // The file is read at most once per instance. A failed load leaves the
                        // field null, so the next access tries the load again.
                        m_xmlDoc.Load(System.IO.Path.Combine(this.GetEntitlementsFilePath, EntitlementsFileName));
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

        public bool IsValid
        {
            get
            {
                bool returnValue = false;
                if (XmlDoc != null)
                {
                    returnValue = Validate(XmlDoc.OuterXml);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// This method retrieves the activation pin (if exists) for a serial number.
        /// </summary>
        /// <param name="serialNumber">Serial number</param>
        /// <returns>Returns the activation code, or an empty string if none is found</returns>
        public string GetActivationCode(string serialNumber)
        {
            string returnValue = string.Empty;
            if (XmlDoc != null)
            {
                XmlElement rootElement = XmlDoc.DocumentElement;
                XmlNodeList activationProperties = null;
                // Matches the serial number exactly as stored; a serial containing an apostrophe
                // breaks the XPath.
                activationProperties = rootElement.SelectNodes(string.Format(XPATH_FIND_ACTIVATION_NODE, serialNumber));
                if (activationProperties != null)
                {
                    foreach (XmlNode node in activationProperties)
                    {
                        // A property qualifies when its inner XML contains sage.activationcode in
                        // any case, and its last child holds the code; the first match wins.
                        if (node.InnerXml.ToLower().Contains(XPATH_FIND_ACTIVATION_NAME))
                        {
                            returnValue = node.LastChild.InnerText;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the customer identifier held in the entitlements.
        /// </summary>
        /// <returns>Returns the customer identifier, or an empty string if none is found</returns>
        public string GetCustomerID()
        {
            return Lookup(XPATH_FIND_CUSTOMER_ID);
        }

        public string Lookup(string XPath)
        {
            string dataReturned = string.Empty;
            if (XmlDoc != null)
            {
                XmlNode returnedNode = XmlDoc.DocumentElement.SelectSingleNode(XPath);
                if (returnedNode != null)
                {
                    dataReturned = returnedNode.InnerText;
                }
            }
            return dataReturned;
        }

        /// <summary>
        /// Processes entitlements.
        /// </summary>
        /// <param name="signedEntitlements">Base64 encoded signed entitlements</param>
        internal void ProcessEntitlements(string signedEntitlements)
        {
            // Convert it to a string since we will need it in a human readable format for signature checks
            string entitlements = ConversionTools.ConvertFromBase64(signedEntitlements);

            // Check the signature
            if (this.Validate(entitlements))
            {
                // Contstruct the path
                string filePath = Path.Combine(this.GetEntitlementsFilePath, EntitlementsFileName);
                // Make sure the current file can be overwritten
                RemoveReadOnlyFlag(filePath);
                // Save the file
                using (StreamWriter file = new StreamWriter(filePath))
                {
                    file.Write(entitlements);
                }
            }
            else
            {
                LogEntitlementError("The entitlements failed the signature check: " + this.ErrorMessage);
            }
        }
    }
}
