namespace Sage.Zenvato.Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.IO;
    using System.Text;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.Common.Tools;

    /// <summary>
    /// Operations to perform on the ClientInfo.xml file.
    /// </summary>
    public class ClientInfoXml
    {

        // This is the location that we want to store the Xml file on the clients computer - it is not the aggregate server computer!
        public static readonly string ClientInfoXmlFileName = "ClientInfo.xml";

        // Case Insensitive Comparisons for Computer Name and Serial Number.
        private static readonly string GetComputerNameAndSerialNumberXPathExpression = "//ClientInformation/PendingActivation[(translate(@ComputerName, 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '{0}') and (translate(@SerialNumber, 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '{1}')]";

        // Temporary cache of the pending activation
        private PendingActivation[] m_aPendingActivation = null;

        // Physical Client Info Xml File
        private ClientInfoStorage m_physicalClientInfo = null;

       /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="locationOfClientInfoXml">The location of the ClientInfo.xml file.  The file name should not be
        /// included!  The file name is forced to ClientInfo.xml.</param>
        public ClientInfoXml(string locationOfClientInfoXml)
        {
            if (string.IsNullOrEmpty(locationOfClientInfoXml))
            {
                throw new ArgumentException("You must pass a valid parameter!");
            }

            // The file name is always ClientInfo.xml; the caller supplies only the folder, which
            // must end with a separator.
            this.PhysicalClientInfoXml = new ClientInfoStorage(locationOfClientInfoXml, ClientInfoXmlFileName);
        }

        /// <summary>
        /// Grab all pending activations from the ClientInfo.xml file.
        /// </summary>
        public PendingActivation[] PendingActivations
        {
            get
            {
                // The cache is filled lazily. A null result, from a missing file, no rights or a
                // load failure, is retried on the next read instead of being cached.
                if (this.m_aPendingActivation == null)
                {
                    ReadPendingActivations();
                }
                return this.m_aPendingActivation;
            }

            private set
            {
                this.m_aPendingActivation = value;
            }
        }

        /// <summary>
        /// Represents the physical storage location of the Client Info Xml.
        /// </summary>
        private ClientInfoStorage PhysicalClientInfoXml
        {
            get
            {
                return this.m_physicalClientInfo;
            }

            set
            {
                this.m_physicalClientInfo = value;
            }
        }

        /// <summary>
        /// Inserts new PendingActivation node into ClientInfo.xml.  If existing node exists, it is overwritten.  If file
        /// does not exist, it is created. Returns a boolean representing success failure of the operation.
        /// </summary>
        public bool InsertPendingActivationNode(PendingActivation pending, bool prepend = false)
        {
            bool returnvalue = false;

            if (PhysicalClientInfoXml.FileExists() == false)
            {
                // CreateEmptyXml does nothing if the file already exists, so the FileExists check
                // below is what decides whether to proceed.
                CreateEmptyXml();
            }
            if (PhysicalClientInfoXml.FileExists() == true && PhysicalClientInfoXml.UserHasSecurityRights() == true)
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(PhysicalClientInfoXml.FullFileName);

                    XmlElement xmlPendingActivation = pending.BuildNode(xmlDoc);
                    // Looks for an entry with the same computer name and serial number, compared
                    // case-insensitively, so a repeat insert replaces the entry instead of adding
                    // a duplicate.
                    XmlNode oldPendingActivationNode = GetPendingActivationNode(ref xmlDoc, pending.ComputerName, pending.SerialNumber);

                    if (oldPendingActivationNode == null)
                    {
                        if (prepend)
                        {
                            // Prepend puts the new entry first, where reads in document order find
                            // it before older entries.
                            xmlDoc.DocumentElement.PrependChild(xmlPendingActivation);
                        }
                        else
                        {
                            xmlDoc.DocumentElement.AppendChild(xmlPendingActivation);
                        }
                        xmlDoc.Save(PhysicalClientInfoXml.FullFileName);
                    }
                    else
                    {
                        xmlDoc.DocumentElement.ReplaceChild(xmlPendingActivation, oldPendingActivationNode);
                        xmlDoc.Save(PhysicalClientInfoXml.FullFileName);
                    }

                    returnvalue = true;
                }
                catch (Exception)
                {
                }

                if (returnvalue)
                {
                    // The cache is rebuilt only after a successful save, so it matches the file on
                    // disk.
                    ReadPendingActivations();
                }
            }

            return returnvalue;
        }

        #region Supporting Methods

        /// <summary>
        /// Creates an empty ClientInfo.xml file structure.  Must be called prior to insertion of
        /// any PendingActivation nodes
        /// </summary>
        protected bool CreateEmptyXml()
        {
            bool returnvalue = false;

            if (!(PhysicalClientInfoXml.FileExists()) && PhysicalClientInfoXml.UserHasSecurityRights() == true)
            {
                // Produces an XML declaration and an empty ClientInformation root, the structure
                // that InsertPendingActivationNode loads and appends to.
                using (XmlTextWriter xwriter = new XmlTextWriter(PhysicalClientInfoXml.FullFileName, Encoding.UTF8))
                {
                    xwriter.WriteStartDocument();

                    xwriter.WriteStartElement(ClientInfoXmlTags.XmlClientInformationString);

                    // Close off ClientInformation node
                    xwriter.WriteEndElement();

                    // Close off Document
                    xwriter.Close();
                    returnvalue = true;
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Returns specific pending activation as representated by its XmlNode equavalient.  Should be called
        /// only by methods within this class.
        /// </summary>
        protected XmlNode GetPendingActivationNode(ref XmlDocument xmlDoc, string computerName, string serialNumber)
        {
            XmlNode nodeReturned = null;
            // A null or blank computer name or serial number returns null without querying the
            // document.
            if (string.IsNullOrEmpty(computerName))
            {
                return nodeReturned;
            }
            string computerNameAllTrimmedAndUpper = computerName.Trim();
            if (computerNameAllTrimmedAndUpper == string.Empty)
            {
                return nodeReturned;
            }
            string serialNumberAllTrimmedAndUpper = serialNumber.Trim();
            if (serialNumberAllTrimmedAndUpper == string.Empty)
            {
                return nodeReturned;
            }
            try
            {
                // Using an upper case comparison instead of the XPath 2.0 function lower-case, because
                // this library currently relies on the MSXML implementation of XPath (Xpath 1.0) which 
                // does not provide lower-case (or upper-case) functions.
                string computerNameUpper = computerNameAllTrimmedAndUpper.ToUpper();
                string serialNumberUpper = serialNumberAllTrimmedAndUpper.ToUpper();
                // Both values are upper-cased here because the XPath upper-cases the stored
                // attributes with translate; a value containing an apostrophe breaks the XPath and
                // yields null through the catch.
                nodeReturned = xmlDoc.SelectSingleNode(String.Format(GetComputerNameAndSerialNumberXPathExpression, computerNameUpper, serialNumberUpper));
            }
            catch (Exception)
            {
            }

            return nodeReturned;
        }

        /// <summary>
        /// Determines if a workstation has a pending activation.
        /// </summary>
        public bool WorkstationHasPendingActivation(string workstationName, string serialNumber)
        {
            PerformanceLogger performanceLogger = new PerformanceLogger("ClientInfoXml.WorkstationHasPendingActivation");
            return (this.GetPendingActivation(workstationName, serialNumber) != null);
        }

        /// <summary>
        /// Determines if a specific computer has a pending activation.
        /// </summary>
        public PendingActivation GetPendingActivation(string workstationName, string serialNumber)
        {
            PendingActivation pending = null;
            // Throws when workstationName is null, unlike the serial number, which is checked for
            // null below.
            string computerNameAllTrimmed = workstationName.Trim();

            if (computerNameAllTrimmed == string.Empty)
            {
                return pending;
            }
            if (string.IsNullOrEmpty(serialNumber))
            {
                return pending;
            }
            if (this.PhysicalClientInfoXml.FileExists() == false)
            {
                return pending;
            }
            if (this.PhysicalClientInfoXml.UserHasSecurityRights() == false)
            {
                return pending;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(PhysicalClientInfoXml.FullFileName);

                // Using an upper case comparison instead of the XPath 2.0 function lower-case, because
                // this library currently relies on the MSXML implementation of XPath (Xpath 1.0) which 
                // does not provide lower-case (or upper-case) functions.
                string workstationNameUpper = computerNameAllTrimmed.ToUpper();
                // Only the computer name is upper-cased and the serial is neither trimmed nor
                // upper-cased, so a serial holding lower-case letters is not matched here.
                XmlNode xmlNode = xmlDoc.SelectSingleNode(String.Format(GetComputerNameAndSerialNumberXPathExpression, workstationNameUpper, serialNumber));
                if (xmlNode != null)
                {
                    pending = PendingActivation.Create((XmlElement)xmlNode);
                }
            }
            catch (XmlException)
            {
                // Probably encountered a zero length file without the xml header, delete
                DeleteIfEmpty();
            }
            catch (Exception)
            {
            }
            return pending;
        }

        /// <summary>
        /// Returns all PendingActivation nodes as represented as an Array of PendingActivation objects
        /// </summary>
        protected PendingActivation[] ReadPendingActivations()
        {
            // The cache is cleared first, so any failure leaves PendingActivations null rather
            // than stale.
            m_aPendingActivation = null;
            if (PhysicalClientInfoXml.FileExists() == true && PhysicalClientInfoXml.UserHasSecurityRights() == true)
            {

                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(PhysicalClientInfoXml.FullFileName);
                    XmlNodeList xmlPendingActivationList = xmlDoc.DocumentElement.GetElementsByTagName(ClientInfoXmlTags.XmlPendingActivationString);

                    List<PendingActivation> listOfPendingActivation = new List<PendingActivation>();
                    foreach (XmlElement element in xmlPendingActivationList)
                    {
                        if (element != null)
                        {
                            PendingActivation pendingActivation = PendingActivation.Create(element);
                            // Every entry read from the file is marked Pending regardless of what
                            // PendingActivation.Create set.
                            pendingActivation.Status = ActivationStatusEnum.Pending;
                            listOfPendingActivation.Add(pendingActivation);
                        }
                    }

                    m_aPendingActivation = listOfPendingActivation.ToArray();
                }
                catch (Exception)
                {
                }
            }

            return m_aPendingActivation;
        }

        #region Remove Methods

        public bool RemovePendingActivation(string computerName, string serialNumber)
        {
            PendingActivation nodeToRemove = new PendingActivation();
        
            nodeToRemove.ComputerName = computerName;
            nodeToRemove.SerialNumber = serialNumber;

            return RemovePendingActivation(nodeToRemove);
        }

        /// <summary>
        /// Removes the specified pending activation XmlNode.
        /// </summary>
        public bool RemovePendingActivation(PendingActivation nodeToRemove)
        {
            bool returnvalue = false;

            if (string.IsNullOrEmpty(nodeToRemove.ComputerName) ||
                string.IsNullOrEmpty(nodeToRemove.SerialNumber))
            {
                return returnvalue;
            }
            if (PhysicalClientInfoXml.FileExists() == false)
            {
                return returnvalue;
            }
            if (PhysicalClientInfoXml.UserHasSecurityRights() == false)
            {
                return returnvalue;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(PhysicalClientInfoXml.FullFileName);

                // Using an upper case comparison instead of the XPath 2.0 function lower-case, because
                // this library currently relies on the MSXML implementation of XPath (Xpath 1.0) which 
                // does not provide lower-case (or upper-case) functions.
                string computerNameAllTrimmedAndUpper = nodeToRemove.ComputerName.Trim().ToUpper();
                string serialNumberAllTrimmedAndUpper = nodeToRemove.SerialNumber.Trim().ToUpper();

                XmlNode nodeToRemoveNode = xmlDoc.SelectSingleNode(String.Format(GetComputerNameAndSerialNumberXPathExpression, computerNameAllTrimmedAndUpper, serialNumberAllTrimmedAndUpper));
                if (nodeToRemoveNode != null)
                {
                    xmlDoc.DocumentElement.RemoveChild(nodeToRemoveNode);
                    xmlDoc.Save(PhysicalClientInfoXml.FullFileName);
                    returnvalue = true;
                }
                if (returnvalue)
                {
                    // When the last entry is removed, the file itself is deleted.
                    DeleteIfEmpty();
                }
            }
            catch (Exception)
            {
            }

            return returnvalue;
        }

        /// <summary>
        /// Removes all pending activations from the Client Information XML.
        /// </summary>
        public bool RemoveAllPendingActivations()
        {
            bool removeSuccessful = false;

            // Each removal rewrites the file but does not refresh the cache, so this array stays
            // as it was before the loop.
            PendingActivation[] pendingToBeRemoved = this.PendingActivations;
            if (pendingToBeRemoved != null)
            {
                foreach (PendingActivation node in pendingToBeRemoved)
                {
                    RemovePendingActivation(node);
                }
            }

            // A success check here reads the cached array, which the removals above did not clear.
            if (this.PendingActivations == null ||
                this.PendingActivations.Length == 0)
            {
                removeSuccessful = true;
            }

            return removeSuccessful;
        }

        /// <summary>
        /// Removes activation nodes specified by the array of PendingActivations.  Will be used when installations have been activated
        /// via the per workstation task.  Will remove items with a status other than Pending.
        /// Does not exit the entire process if not successful.
        /// </summary>
        public bool RemoveActivatedInstallations(PendingActivation[] nodesToRemove)
        {
            bool returnvalue = false;

            // Do nothing if empty.
            if (nodesToRemove == null ||
                nodesToRemove.Length == 0)
            {
                return returnvalue;
            }

            if (PhysicalClientInfoXml.FileExists() == false)
            {
                return returnvalue;
            }

            if (PhysicalClientInfoXml.UserHasSecurityRights() == false)
            {
                return returnvalue;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(PhysicalClientInfoXml.FullFileName);

                // Utilize the Pending Activation nodes
                foreach (PendingActivation pending in nodesToRemove)
                {
                    // Entries still marked Pending are kept; only those whose status has moved on
                    // are removed.
                    if (pending.Status != ActivationStatusEnum.Pending &&
                        !(string.IsNullOrEmpty(pending.SerialNumber)) &&
                        !(string.IsNullOrEmpty(pending.ComputerName)))
                    {
                        string computerNameAllTrimmedAndUpper = pending.ComputerName.Trim().ToUpper();
                        string serialNumberAllTrimmedAndUpper = pending.SerialNumber.Trim().ToUpper();

                        // Find and Remove all nodes specified
                        XmlNode removeNode = xmlDoc.SelectSingleNode(String.Format(GetComputerNameAndSerialNumberXPathExpression, computerNameAllTrimmedAndUpper, serialNumberAllTrimmedAndUpper));
                        if (removeNode != null)
                        {
                            xmlDoc.DocumentElement.RemoveChild(removeNode);
                            returnvalue = true;
                        }
                    }
                }

                // Decide if we want to write the file.
                if (returnvalue)
                {
                    // All removals are saved in one write, and only when at least one entry was
                    // found.
                    xmlDoc.Save(PhysicalClientInfoXml.FullFileName);
                    DeleteIfEmpty();
                }

            }
            catch (Exception)
            {
            }

            return returnvalue;
        }

        protected void DeleteIfEmpty()
        {
            if (PhysicalClientInfoXml.FileExists() == true && PhysicalClientInfoXml.UserHasSecurityRights() == true)
            {
                // Check to see if left with an empty list of pending activation.  If so, try to delete the file
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(PhysicalClientInfoXml.FullFileName);
                    // A file with a root but no PendingActivation elements counts as empty and is
                    // deleted.
                    if (xmlDoc.DocumentElement.GetElementsByTagName(ClientInfoXmlTags.XmlPendingActivationString).Count == 0)
                    {
                        PhysicalClientInfoXml.DeleteFile();
                    }
                }
                catch (XmlException)
                {
                    // Probably encountered a zero length file without the xml header, delete
                    PhysicalClientInfoXml.DeleteFile();
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion Remove Methods

        #endregion Supporting Methods
    }

    public class ClientInfoXmlTags
    {
        public static readonly string XmlClientInformationString = "ClientInformation";
        public static readonly string XmlComputerString = "Computer";
        public static readonly string XmlComputerNameString = "ComputerName";
        public static readonly string XmlPendingActivationString = "PendingActivation";
        public static readonly string XmlSoftwareIDString = "SoftwareID";
        public static readonly string XmlProductString = "Product";
        public static readonly string XmlVersionString = "Version";
        public static readonly string XmlSerialNumberString = "SerialNumber";
        public static readonly string XmlHardwareSignatureString = "HardwareSignature";
        public static readonly string XmlActivationStatusString = "ActivationStatus";
        public static readonly string XmlInstallationDateTimeString = "InstallationDateTime";
        public static readonly string XmlPervasiveLicenseDataString = "PervasiveLicenseData";
        public static readonly string XmlIsLocalDataPathString = "IsLocalDataPath";
        public static readonly string XmlMacAddressString = "MAC_Address";
        public static readonly string XmlMachineManufacturer = "Manufacturer";
        public static readonly string XmlMachineModel = "Model";
        public static readonly string XmlMachineHasPervasiveKeyString = "MachineHasPervasiveKey";
    }
}
