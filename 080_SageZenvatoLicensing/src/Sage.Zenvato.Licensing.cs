using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.ComponentModel;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Licensing
{
    /// <summary>
    /// Wrapper for X509 certificate validate XML signatures in a SOAP service body
    /// </summary>
    public class SignedDocument
    {
        /// <summary>
        /// Constructor with validation certificate, required to validate signature
        /// </summary>
        public SignedDocument(X509Certificate2 certificate)
        {
            // A null certificate is accepted here, but Validate then fails when it uses it and
            // returns false.
            TrustedCertificate = certificate;
        }

        /// <summary>
        /// Validation certificate to verify sign certificate. If not present, signature is invalid
        /// </summary>
        private X509Certificate2 TrustedCertificate { get; set; }

        /// <summary>
        /// Message that indicates why Validate failed
        /// </summary>
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// Validates the signature in the xml. The signature certificate must be signed
        /// by the validation certificate, and the signature must check against the
        /// signature certificate.
        /// </summary>
        /// <param name="xml">xml that may contain signature from which validation signature certificate 
        /// may be pulled</param>
        /// <returns>True if signature is valid</returns>
        public bool Validate(string xml)
        {
            bool valid = false;
            try
            {
                //Read document and Signature
                XmlDocument document = new XmlDocument() { PreserveWhitespace = false };
                document.LoadXml(xml);
                SignedXml signedXml = new SignedXml(document);
                // If the document has no Signature element in the XML-DSig namespace, the steps
                // below throw and the catch block turns that into a false result. Only the first
                // such element is checked.
                XmlElement signature = (XmlElement)document.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
                signedXml.LoadXml(signature);

                //find and build certificate to verify signature is signed by that Certificate
                X509Certificate2 signatureCert = GetValidationCertFromSignature(signature);
                X509ChainPolicy policy = new X509ChainPolicy();
                policy.RevocationMode = X509RevocationMode.Online;
                policy.ExtraStore.Add(TrustedCertificate);
                policy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority|X509VerificationFlags.IgnoreEndRevocationUnknown;
                X509Chain chain = new X509Chain(false);
                chain.ChainPolicy = policy;
                //We are using Bouncy Castle to verify that the signature certificate
                //is signed by the trusted certificate.
                Org.BouncyCastle.X509.X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser();
                Org.BouncyCastle.X509.X509Certificate publicCert =  parser.ReadCertificate(signatureCert.RawData);
                Org.BouncyCastle.X509.X509Certificate trustedCert = parser.ReadCertificate(TrustedCertificate.RawData);
                // Bouncy Castle's Verify throws when the signature certificate was not signed by
                // the trusted key. The exception is how this step rejects the certificate;
                // execution never reaches CheckSignature.
                publicCert.Verify(trustedCert.GetPublicKey());


                // Passing true checks only the XML signature against this certificate's key. It
                // does not validate the certificate itself, so the issuer check above is what ties
                // it to TrustedCertificate.
                valid = signedXml.CheckSignature(signatureCert, true);
                // Success leaves an empty message rather than null.
                ErrorMessage = valid ? String.Empty : "Signature is invalid";
            }
            catch (Exception e)
            {
                // Validate never throws; any exception becomes false and its message becomes the
                // error.
                ErrorMessage = e.Message;
                valid = false;
            }
            return valid;
        }


        internal static X509Certificate2 GetValidationCertFromSignature(XmlElement signature)
        {
            // Expects a Signature element with a KeyInfo/X509Data/X509Certificate child holding
            // base64 DER. A missing element throws NullReferenceException, and bad base64 throws
            // FormatException; in Validate both are caught.
            return new X509Certificate2(Convert.FromBase64String(signature["KeyInfo"]["X509Data"]["X509Certificate"].InnerText));
        }
    }

    /// <summary>
    /// Describes a software installation on one computer and its authorization status.
    /// </summary>
    public class SoftwareInstallation : INotifyPropertyChanged
    {
        string m_computerName = null;
        string m_computerModel = null;
        string m_computerManufacturer = null;
        AuthorizationStatus m_authorizationStatus;
        string m_macAddress = null;
        string m_hardwareSignature = null;
        string m_softwareVersion = null;
        string m_serialNumber = null;
        bool m_active = false;

        // Per the cert, the StatCodeSp value for a Locked In 
        // machine will be "Z", for a Locked Out machine, "K".  
        // This was brought to you by Trial and Error testing, 
        // since this is nowhere to be found in documentation.
        const string LOCKED_IN_STATUS = "Z";
        const string LOCKED_OUT_STATUS = "K";

        [DisplayName("Computer Name")]
        public string ComputerName
        {
            get { return m_computerName; }
            set { m_computerName = value; }
        }

        [DisplayName("Model")]
        public string ComputerModel
        {
            get { return m_computerModel; }
            set { m_computerModel = value; }
        }

        [DisplayName("Manufacturer")]
        public string ComputerManufacturer
        {
            get { return m_computerManufacturer; }
            set { m_computerManufacturer = value; }
        }

        [DisplayName("Status")]
        public AuthorizationStatus AuthorizationStatus
        {
            get { return m_authorizationStatus; }
            set { m_authorizationStatus = value; }
        }

        [DisplayName("MAC Address")]
        public string MacAddress
        {
            get { return m_macAddress; }
            set { m_macAddress = value; }
        }

        [DisplayName("Hardware Signature")]
        public string HardwareSignature
        {
            get { return m_hardwareSignature; }
            set { m_hardwareSignature = value; }
        }

        [DisplayName("Software Version")]
        public string SoftwareVersion
        {
            get { return m_softwareVersion; }
            set { m_softwareVersion = value; }
        }

        [DisplayName("Serial Number")]
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        [DisplayName("Active")]
        public bool Active
        {
            get { return m_active; }
            // Only Active raises PropertyChanged; bound views will not refresh the other
            // properties when they change.
            set { m_active = value; OnPropertyChanged("Active"); }
        }

        // Public Constructor
        public SoftwareInstallation()
        {
        }

        // Public Constructor
        public SoftwareInstallation(XmlNode workstationNode)
        {
            // With a null node every field keeps its default, and Active stays false.
            if (workstationNode != null)
            {
                m_computerName = workstationNode.SelectSingleNode("descendant::Property[Name='MachineName']/Value").InnerXml;
                m_computerModel = workstationNode.SelectSingleNode("descendant::Property[Name='MachineModel']/Value").InnerXml;
                m_computerManufacturer = workstationNode.SelectSingleNode("descendant::Property[Name='MachineManufacturer']/Value").InnerXml;
                
                // Authorized means a StatCode property whose Value is exactly "X"; any other value
                // or no StatCode counts as not authorized.
                XmlNode statCodeNode = workstationNode.SelectSingleNode("descendant::Property[Name='StatCode' and Value='X']");
                // The StatCodeSp value must be present, as must MachineName, MachineModel,
                // MachineManufacturer and the elements read below. A missing node makes InnerXml
                // throw NullReferenceException.
                string StatCodeSpValue = workstationNode.SelectSingleNode("descendant::Property[Name='StatCodeSp']/Value").InnerXml;

                // Cert stuff: If the StatueCode Node is present, the node is authorized.
                // Because we removed the workstation from the Cert in the Activation
                // process before calling to the UI, we don't have to check with the 
                // cert for more Authorization status values, which is good because the 
                // cert does not contain them.  So, the StatCodeSp value (even if it 
                // exists or not) will only tell us if we need to report Locked In or 
                // Locked Out in the OK.
                if (statCodeNode != null)
                {
                    // Comparison ignores case, so "z" also means locked in.
                    if (string.Equals(StatCodeSpValue, LOCKED_IN_STATUS, StringComparison.OrdinalIgnoreCase))
                    {
                        m_authorizationStatus = AuthorizationStatus.Authorized_LockedByUser;
                    }
                    else
                    {
                        m_authorizationStatus = AuthorizationStatus.Authorized;
                    }

                    m_active = true;
                }

                // As described in the constructor above, we are not
                // sure if the Cert contains information for who the
                // machine is locked out by, so (story DL-2350) we will set
                // the authorization status depending on what StatCodeSpValue
                // tells us.
                else
                {
                    // When not authorized: "K" gives LockedBySage, "Z" gives LockedByUser,
                    // anything else gives plain Not_Authorized.
                    if (string.Equals(StatCodeSpValue, LOCKED_OUT_STATUS, StringComparison.OrdinalIgnoreCase))
                    {
                        m_authorizationStatus = AuthorizationStatus.Not_Authorized_LockedBySage;
                    }
                    else if (string.Equals(StatCodeSpValue, LOCKED_IN_STATUS, StringComparison.OrdinalIgnoreCase))
                    {
                        m_authorizationStatus = AuthorizationStatus.Not_Authorized_LockedByUser;
                    }
                    else
                    {
                        m_authorizationStatus = AuthorizationStatus.Not_Authorized;
                    }

                    m_active = false;
                }

                m_macAddress = workstationNode.SelectSingleNode("descendant::Property[Name='MACAddress']/Value").InnerXml;
                m_serialNumber = workstationNode.SelectSingleNode("descendant::SoftwareSerialNumber").InnerXml;
                m_hardwareSignature = workstationNode.SelectSingleNode("descendant::HardwareSignature").InnerXml;
                m_softwareVersion = workstationNode.SelectSingleNode("descendant::SoftwareVersion").InnerXml;
            }
        }

        // Public Constructor
        public SoftwareInstallation(ClientSystemInformation localSystemInformation, string serialNumber)
        {
            m_computerName = localSystemInformation.MachineName;
            m_computerModel = localSystemInformation.Model;
            m_computerManufacturer = localSystemInformation.Manufacturer;
            // Installations built from local information start unauthorized until the server says
            // otherwise.
            m_authorizationStatus = AuthorizationStatus.Not_Authorized;
            m_macAddress = localSystemInformation.FirstMACAddress;
            m_serialNumber = serialNumber;
            m_hardwareSignature = Sage50ActivationService.GetHardwareSignatureForActivation(localSystemInformation);
            m_softwareVersion = FlavorManager.GetBuildNumber();
        }

        // Public Constructor
        public SoftwareInstallation(PendingActivation pendingActivation)
        {
            m_computerName = pendingActivation.ComputerName;
            m_computerModel = pendingActivation.MachineModel;
            m_computerManufacturer = pendingActivation.MachineManufacturer;
            m_authorizationStatus = AuthorizationStatus.Not_Authorized;
            m_macAddress = pendingActivation.MACAddress;
            m_serialNumber = pendingActivation.SerialNumber;
            m_hardwareSignature = pendingActivation.HardwareSignature;
            m_softwareVersion = pendingActivation.Version;
        }

        /// <summary>
        /// Helps log and display more readable warning messages after deserialization
        /// </summary>
        public static string GetAuthorizationStatusDescription(AuthorizationStatus value)
        {
            string enumName = value.ToString();
            // GetField needs a defined member name. An undefined or combined value stringifies to
            // a number, GetField returns null, and this line throws.
            DescriptionAttribute[] c = (DescriptionAttribute[])value.GetType().GetField(enumName).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (c != null && (c.Length > 0))
            {
                // Members without a Description attribute fall back to their enum name.
                enumName = c[0].Description;
            }
            return enumName;
        }

        /// <summary>
        /// Determines if the client machine may use an installation with the given
        /// status.  A machine locked by the user must have the given hardware
        /// signature; Not_Authorized_LockedBySage never has access.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="hardwareSignature"></param>
        /// <returns></returns>
        public static bool HasAccessToMachine(AuthorizationStatus status, string hardwareSignature)
        {
            bool test = true;
            // Built on every call, even for statuses that do not need the local signature.
            ClientSystemInformation localSystemInformation = new ClientSystemInformation();

            // Every status not listed here, including Not_Authorized and Authorized, grants
            // access.
            switch (status)
            {
                case AuthorizationStatus.Not_Authorized_LockedBySage:
                    test = false;
                    break;
                case AuthorizationStatus.Not_Authorized_LockedByUser:
                case AuthorizationStatus.Authorized_LockedByUser:
                    // Ordinal, case-sensitive match against this machine's current signature. A
                    // null stored signature never matches.
                    if (!string.Equals(hardwareSignature, Sage50ActivationService.GetHardwareSignatureForActivation(localSystemInformation)))
                    {
                        test = false;
                    }
                    break;
                default:
                    break;
            }

            return test;
        }

        protected virtual void OnPropertyChanged(string propertyName = "")
        {
            // Raises nothing when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Pipe-separated, with null fields written as empty. For example, serial "S1", name "PC",
        /// no model, maker "M" and signature "H" gives "S1|PC||M|H|" followed by the status
        /// description.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(SerialNumber);
            sb.Append("|");
            sb.Append(ComputerName);
            sb.Append("|");
            sb.Append(ComputerModel);
            sb.Append("|");
            sb.Append(ComputerManufacturer);
            sb.Append("|");
            sb.Append(HardwareSignature);
            sb.Append("|");
            sb.Append(GetAuthorizationStatusDescription(this.AuthorizationStatus));
            return sb.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
