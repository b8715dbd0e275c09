/*
 * Holds the machine and product details of an activation that has not yet completed, and converts
 * them to and from an XML element. Instances come from the constructors, which copy from an
 * installation record or from gathered system information. They also come from
 * Create(serialNumber, ...), which gathers the current machine's details itself, or from
 * Create(XmlElement), which reads an element back. BuildNode writes the computer name and serial
 * number as attributes and everything else as child elements, and Create(XmlElement) reads that
 * same layout, so tag names in ClientInfoXmlTags tie the two together. Status lives only in memory
 * and in ToString and is neither written nor read as XML.
 */
using System;
using System.Text;
using System.Xml;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Licensing
{
    public class PendingActivation
    {
        #region Constructor
        /// <summary>
        /// Every string stays null and InstallationDateTime stays at DateTime.MinValue, so in
        /// Create(XmlElement) any tag that is absent or empty in the XML leaves its field at that
        /// default.
        /// </summary>
        public PendingActivation()
        {
            IsLocalDataPath = false;
        }

        /// <summary>
        /// Copies identity fields from an existing installation record and stamps the current build
        /// number as Version; Product and InstallationDateTime are left unset.
        /// </summary>
        public PendingActivation(SoftwareInstallation installation)
        {
            this.ComputerName = installation.ComputerName;
            this.MachineModel = installation.ComputerModel;
            this.MachineManufacturer = installation.ComputerManufacturer;
            this.MACAddress = installation.MacAddress;
            this.HardwareSignature = installation.HardwareSignature;
            this.SerialNumber = installation.SerialNumber;
            this.SoftwareID = "Sage.US.SBS.Zenvato.Zenvato";
            this.Version = FlavorManager.GetBuildNumber();
        }

        /// <summary>
        /// Unlike the installation-based constructor, Version is not set here, and the hardware
        /// signature is computed from the supplied system information rather than copied.
        /// </summary>
        public PendingActivation(ClientSystemInformation csi, string serialNumber)
        {
            ComputerName = csi.MachineName;
            MachineModel = csi.Model;
            MachineManufacturer = csi.Manufacturer;
            MACAddress = csi.FirstMACAddress;
            HardwareSignature = Sage50ActivationService.GetHardwareSignatureForActivation(csi);
            SerialNumber = serialNumber;
            SoftwareID = "Sage.US.SBS.Zenvato.Zenvato";
        }
        #endregion

        #region Properties
        public string ComputerName
        {
            get;
            set;
        }

        public string SoftwareID
        {
            get;
            set;
        }

        public string Product
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get;
            set;
        }

        public string HardwareSignature
        {
            get;
            set;
        }

        public DateTime InstallationDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// BuildNode writes this value and MachineHasPervasiveKey into the XML, but
        /// Create(XmlElement) reads neither back.
        /// </summary>
        public string PervasiveLicenseData
        {
            get
            {
                return true.ToString();
            }
        }

        public bool MachineHasPervasiveKey
        {
            get
            {
                return true;
            }
        }
        public string MACAddress{ get; set; }
        public string MachineManufacturer { get; set; }
        public string MachineModel { get; set; }

        /// <summary>
        /// Set from the data path's type in Create(string, bool); BuildNode writes it with
        /// bool.ToString as True or False, which bool.Parse in Create(XmlElement) reads back.
        /// </summary>
        public bool IsLocalDataPath
        {
            get;
            set;
        }

        /// <summary>
        /// Not part of the XML form, so after a round trip through BuildNode and Create(XmlElement)
        /// it is back at the enum's default value.
        /// </summary>
        public ActivationStatusEnum Status
        {
            get;
            set;
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Returns null when the element is null or lacks a non-empty computer-name or
        /// serial-number attribute. Otherwise it returns an object with those two set and each
        /// recognised child element copied in. Child elements with empty text are skipped and
        /// unrecognised names are ignored.
        /// </summary>
        public static PendingActivation Create(XmlElement pendingXmlActivation)
        {
            PendingActivation retValue = null;

            // fail and quit quickly if structure is not correct
            if (null == pendingXmlActivation) return retValue;
            string computerNameString = pendingXmlActivation.GetAttribute(ClientInfoXmlTags.XmlComputerNameString);
            if (string.IsNullOrEmpty(computerNameString)) return retValue;
            string serialNumberString = pendingXmlActivation.GetAttribute(ClientInfoXmlTags.XmlSerialNumberString);
            if (string.IsNullOrEmpty(serialNumberString)) return retValue;
            
            // loop through all child nodes and fill in object
            try
            {
                // Once the object exists, an exception inside the loop, such as a date or bool
                // that will not parse, is swallowed. The partly filled object is returned rather
                // than null: fields from earlier children are kept and later children are never
                // read.
                retValue = new PendingActivation();
                retValue.ComputerName = computerNameString;
                retValue.SerialNumber = serialNumberString;
                foreach (XmlElement thisnode in pendingXmlActivation.ChildNodes)
                {
                    if (thisnode != null && !string.IsNullOrEmpty(thisnode.InnerText))
                    {
                        if(thisnode.Name == ClientInfoXmlTags.XmlProductString)
                        {
                            retValue.Product = thisnode.InnerText;
                        }
                        else if(thisnode.Name == ClientInfoXmlTags.XmlSoftwareIDString)
                        {
                            retValue.SoftwareID = thisnode.InnerText;
                        }
                        else if(thisnode.Name == ClientInfoXmlTags.XmlVersionString)
                        {
                            retValue.Version = thisnode.InnerText;
                        }
                        else if (thisnode.Name == ClientInfoXmlTags.XmlHardwareSignatureString)
                        {
                            retValue.HardwareSignature = thisnode.InnerText;
                        }
                        else if(thisnode.Name == ClientInfoXmlTags.XmlInstallationDateTimeString)
                        {
                            // Parsed with the current culture, matching the culture-dependent
                            // ToString used for this field in BuildNode.
                            retValue.InstallationDateTime = DateTime.Parse(thisnode.InnerText);
                        }
                        else if(thisnode.Name == ClientInfoXmlTags.XmlIsLocalDataPathString)
                        {
                            // bool.Parse accepts only true or false text, in any letter case;
                            // anything else throws and ends the loop.
                            retValue.IsLocalDataPath = bool.Parse(thisnode.InnerText);
                        }
                        else if (thisnode.Name == ClientInfoXmlTags.XmlMacAddressString)
                        {
                            retValue.MACAddress = thisnode.InnerText;
                        } 
                        else if (thisnode.Name == ClientInfoXmlTags.XmlMachineManufacturer)
                        {
                            retValue.MachineManufacturer = thisnode.InnerText;
                        }
                        else if (thisnode.Name == ClientInfoXmlTags.XmlMachineModel)
                        {
                            retValue.MachineModel = thisnode.InnerText;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Intentionally Left Empty
            }
            
            return retValue;
        }

        /// <summary>
        /// Builds an activation for the machine this code runs on. When registerAdditionalVersions
        /// is true, the product short name is derived from the given serial number; otherwise it
        /// comes from FlavorManager without using the serial. InstallationDateTime is the local
        /// time of the call.
        /// </summary>
        public static PendingActivation Create(string serialNumber, bool registerAdditionalVersions)
        {
            string shortFlavor = registerAdditionalVersions ? FlavorManager.GetFlavorShortNameFromSerialNumber(serialNumber) : FlavorManager.GetRealFlavorBasedOnSerialNumber();
            string build = FlavorManager.GetBuildNumber();
            PendingActivation retValue = new PendingActivation()
            {
                Version = build,
                Product = shortFlavor,
                SerialNumber = serialNumber
            };
            
            //determine if installation location is local data path
            ZenvatoPaths.PathType CurrentPathType = ZenvatoPaths.GetPathType(ZenvatoPaths.DataPath);
            // Only a Local path type counts as a local data path; any other PathType value gives
            // false.
            if (CurrentPathType == ZenvatoPaths.PathType.Local)
            {
                //Application is located in the local data path
                retValue.IsLocalDataPath = true;
            }
            else
            {
                //Application is NOT located in the local data path
                retValue.IsLocalDataPath = false;
            }

            // A single ClientSystemInformation instance supplies the machine name, first MAC
            // address, manufacturer and model, and is also the input for the hardware signature.
            ClientSystemInformation csi = new ClientSystemInformation();
            retValue.ComputerName = csi.MachineName;
            retValue.HardwareSignature = Sage50ActivationService.GetHardwareSignatureForActivation(csi);
            retValue.SoftwareID = "Sage.US.SBS.Zenvato.Zenvato";
            retValue.InstallationDateTime = DateTime.Now;
            retValue.MACAddress = csi.FirstMACAddress;
            retValue.MachineManufacturer = csi.Manufacturer;
            retValue.MachineModel = csi.Model;

            return retValue;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Creates the element in xmlDoc but does not attach it, so the caller must append it. All
        /// eleven child elements are always emitted, each left empty when its string is null or
        /// empty. The computer-name and serial-number attributes are added only when non-empty, so
        /// a node built without them makes Create(XmlElement) return null.
        /// </summary>
        public XmlElement BuildNode(XmlDocument xmlDoc)
        {
            XmlElement toReturn = xmlDoc.CreateElement(ClientInfoXmlTags.XmlPendingActivationString);
            XmlElement softwareIDElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlSoftwareIDString);
            XmlElement productElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlProductString);
            XmlElement versionElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlVersionString);
            XmlElement hardwareSignatureElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlHardwareSignatureString);
            XmlElement installationDateTimeElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlInstallationDateTimeString);
            XmlElement pervasiveLicenseDataElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlPervasiveLicenseDataString);
            XmlElement isLocalDataPathElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlIsLocalDataPathString);
            XmlElement macAddressElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlMacAddressString);
            XmlElement machineManufacturerElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlMachineManufacturer);
            XmlElement machineModelElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlMachineModel);
            XmlElement machineHasPervasiveElement = xmlDoc.CreateElement(ClientInfoXmlTags.XmlMachineHasPervasiveKeyString);

            if (!string.IsNullOrEmpty(ComputerName))
            {
                XmlAttribute computerNameAttribute = xmlDoc.CreateAttribute(ClientInfoXmlTags.XmlComputerNameString);
                computerNameAttribute.Value = ComputerName;
                toReturn.Attributes.Append(computerNameAttribute);
            }
            if (!string.IsNullOrEmpty(SoftwareID))
            {
                softwareIDElement.InnerText = SoftwareID;
            }
            if (!string.IsNullOrEmpty(Product))
            {
                productElement.InnerText = Product;
            }
            if (!string.IsNullOrEmpty(Version))
            {
                versionElement.InnerText = Version;
            }
            if (!string.IsNullOrEmpty(SerialNumber))
            {
                XmlAttribute serialNumberAttribute = xmlDoc.CreateAttribute(ClientInfoXmlTags.XmlSerialNumberString);
                serialNumberAttribute.Value = SerialNumber;
                toReturn.Attributes.Append(serialNumberAttribute);
            }
            if (!string.IsNullOrEmpty(HardwareSignature))
            {
                hardwareSignatureElement.InnerText = HardwareSignature;
            }
            if(!string.IsNullOrEmpty(MACAddress))
            {
                macAddressElement.InnerText = MACAddress;
            }
            if(!string.IsNullOrEmpty(MachineManufacturer))
            {
                machineManufacturerElement.InnerText = MachineManufacturer;
            }
            if(!string.IsNullOrEmpty(MachineModel))
            {
                machineModelElement.InnerText = MachineModel;
            }

            // These four are written whatever their values; an unset InstallationDateTime is
            // written as DateTime.MinValue in current-culture format.
            installationDateTimeElement.InnerText = InstallationDateTime.ToString();
            isLocalDataPathElement.InnerText = IsLocalDataPath.ToString();
            machineHasPervasiveElement.InnerText = MachineHasPervasiveKey.ToString();
            pervasiveLicenseDataElement.InnerText = PervasiveLicenseData.ToString();

            // The append order fixes the child order in the output, while Create(XmlElement)
            // matches children by name and does not depend on it.
            toReturn.AppendChild(softwareIDElement);
            toReturn.AppendChild(productElement);
            toReturn.AppendChild(versionElement);
            toReturn.AppendChild(hardwareSignatureElement);
            toReturn.AppendChild(installationDateTimeElement);
            toReturn.AppendChild(pervasiveLicenseDataElement);
            toReturn.AppendChild(isLocalDataPathElement);
            toReturn.AppendChild(macAddressElement);
            toReturn.AppendChild(machineManufacturerElement);
            toReturn.AppendChild(machineModelElement);
            toReturn.AppendChild(machineHasPervasiveElement);
            return toReturn;
        }

        /// <summary>
        /// Pipe-separated summary; null parts become empty, e.g.
        /// "ABC|Pending||Sage.US.SBS.Zenvato.Zenvato" when Product is null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder convertedObject = new StringBuilder();
            convertedObject.Append(HardwareSignature);
            convertedObject.Append("|");
            // An enum value is never null, so this part always holds text, the enum's default when
            // Status was never set.
            convertedObject.Append(Status.ToString());
            convertedObject.Append("|");
            convertedObject.Append(Product);
            convertedObject.Append("|");
            convertedObject.Append(SoftwareID);

            return convertedObject.ToString();
        }
        #endregion
    }
}
