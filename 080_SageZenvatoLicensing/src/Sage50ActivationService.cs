/*
 * Talks to a SOAP licensing service: it opens sessions keyed by serial number, registers and
 * unregisters installations, registers software or a new customer, and fetches signed entitlements
 * and installation lists. Every instance method shares one LicensingServiceSession. LookupCustomer
 * opens a session and leaves it open for GetEntitlements, GetSoftwareInstallations and
 * RegisterSoftware, while FetchEntitlements and the two installation methods open a temporary
 * session only when none is valid and close it afterwards. Each service call goes through
 * CreateLicenseServiceSoap, which picks the endpoint from the app config or a redirect probe and
 * attaches a client SSL certificate chosen by the configured certificate level. Signed responses
 * feed process-wide Entitlements and Installations objects, built lazily under s_syncRoot and
 * dropped after each update. SOAP faults become LicensingServiceFaultCode values; any other
 * exception is reported as ServiceTimedOut.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Licensing.SSLS;
using Sage.Zenvato.InterOp.Managed;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Configuration;


namespace Sage.Zenvato.Licensing
{
    /// <summary>
    /// Activation/Registration Web Service to Privolia
    /// </summary>
    public sealed class Sage50ActivationService : IDisposable
    {
        // States Sage 50 Licensing Service URL
        public const string LicensingServiceURL = "https://licensing2.services.example/lic/services/LicenceService";
        private static readonly string StagingCertPassword = "STAGING_CERT_PASSWORD_PLACEHOLDER"; // Used to check staging certificates.
        private static readonly string LiveCertPassword = "LIVE_CERT_PASSWORD_PLACEHOLDER"; // Used to check Live certificates.
        /// <summary>
        /// Manifest resource names of the embedded PFX files, one sign file and one SSL file per
        /// certificate level. The client-sign files become the certificate handed to Entitlements
        /// and Installations, and the client-SSL files are attached to every SOAP client. Both the
        /// staging and the dev-staging files are opened with StagingCertPassword, as the loader
        /// properties below show.
        /// </summary>
        private static readonly string StagingCACertResourceName = "Sage.Zenvato.Licensing.st_clientsign_Sage.US.SBS.Zenvato_3.pfx";
        private static readonly string DevStagingCACertResourceName = "Sage.Zenvato.Licensing.st_clientsign_Sage.US.SBS.Zenvato_4.pfx";
        private static readonly string LiveCACertResourceName = "Sage.Zenvato.Licensing.lv_clientsign_Sage.US.SBS.Zenvato_2.pfx";
        private static readonly string StagingSSLResourceName = "Sage.Zenvato.Licensing.st_clientssl_Sage.US.SBS.Zenvato_3.pfx";
        private static readonly string DevStagingSSLResourceName = "Sage.Zenvato.Licensing.st_clientssl_Sage.US.SBS.Zenvato_4.pfx";
        private static readonly string LiveSSLResourceName = "Sage.Zenvato.Licensing.lv_clientssl_Sage.US.SBS.Zenvato_2.pfx";
        /// <summary>
        /// Lazily built process-wide caches. volatile lets the unlocked null check in the getters
        /// see a fully published instance. Setting either one back to null, after each processed
        /// response or in ResetFiles, makes the next read construct a new instance.
        /// </summary>
        private static volatile Entitlements s_Entitlements = null;
        private static volatile Installations s_Installations = null;
        /// <summary>
        /// A single lock shared by both lazy getters, FetchEntitlements, the cache resets and
        /// ResetFiles. Monitor locks are reentrant, so FetchEntitlements can hold it while
        /// GetEntitlements reaches the Entitlements getter and ProcessEntitlementResponse on the
        /// same thread without deadlocking.
        /// </summary>
        private static object s_syncRoot = new Object();
        /// <summary>
        /// Sent as SourceID in GetSessionID and RegisterCustomerAndSoftware requests.
        /// </summary>
        private const string SOURCE_ID = "YOUR_SOURCE_ID";
        /// <summary>
        /// Sent as SoftwareID by UnregisterSoftwareInstallation and GetSoftwareInstallations, and
        /// as a Property value in session and entitlement requests. Registration calls send the
        /// activation's own SoftwareID instead.
        /// </summary>
        public const string SOFTWARE_ID = "YOUR_SOFTWARE_ID";
        /// <summary>
        /// These strings are sent as the Name of Property entries attached to service requests, so
        /// the text itself is part of what the service receives, not just a local key.
        /// </summary>
        private const string PRODUCT_YEAR_PROPERTY_NAME = "sage.productYear";
        private const string STOCK_CODE_PROPERTY_NAME = "sage.stockCode";
        private const string SOFTWARE_ID_PROPERTY_NAME = "sage.softwareID";
        private const string MACHINE_PROPERTY_NAME = "sage.machineName";
        private const string MAC_ADDRESS_PROPERTY_NAME = "sage.macAddress";
        private const string MANUFACTURER_PROPERTY_NAME = "sage.machineManufacturer";
        private const string MACHINE_MODEL_PROPERTY_NAME = "sage.machineModel";
        private const string VERSION_ID_PROPERTY_NAME = "sage.versionID";
        /// <summary>
        /// Keys looked up in the appSettings section of the mapped application config by
        /// GetLicenseServiceURLString and GetLicenseCertificateLevelString.
        /// </summary>
        private const string LICENSE_SERVICE_URL_KEY = "LicenseServiceURL";
        private const string LICENSE_CERTIFICATE_LEVEL_KEY = "LicenseCertificateLevel";
        private const string PAYROLL_ONE_TIME_ALLOWANCE_PROPERTY_NAME = "sage.PayrollOneTimeAllowanceRequest";

        // Constants to support Pervasive Data.
        private const int PERVASIVE_DATA_BLOCK_SIZE = 440;
        /// <summary>
        /// Joins the computer UUID and the first MAC address in GetHardwareSignatureForActivation.
        /// </summary>
        private const string HARDWARE_SIGNATURE_DELIMITER = ".";

        // Values for Testing purpose only.
        public const string TEST_PREVIOUS_SERVICE_LEVEL            = "sage.testPreviousServiceLevel";
        public const string TEST_TAX_REG_NUM                       = "sage.taxRegNum";
        public const string TEST_HAS_STANDALONE_BIZ_CARE           = "sage.testHasStandAloneBizCare";
        public const string TEST_SERVICE_START_DATE                = "sage.testBizCareDate";
        public const string TEST_SERVICE_END_DATE                  = "sage.testServiceEndDate";
        public const string TEST_SERVICE_LEVEL                     = "sage.testBizCareLevel";
        public const string TEST_HAS_EFILE                         = "sage.testHasEfile";
        public const string TEST_EFILE_NUM_EINS                    = "sage.testEfileNumEINs";
        public const string TEST_IS_SAN_OR_CC                      = "sage.testIsSANorCC";
        public const string TEST_HAS_MTR_ADD_ON                    = "sage.testHasMtrAddOn";
        public const string TEST_HAS_PAY_PER_USE                   = "sage.testHasPayPerUse";
        public const string TEST_PAY_PER_USE_START_DATE            = "sage.testPayPerUseStartDate";
        public const string TEST_PAY_PER_USE_END_DATE              = "sage.testPayPerUseEndDate";
        public const string TEST_PAYROLL_ONE_TIME_ALLOWANCE        = "sage.testPayrollOneTimeAllowanceDate";
        public const string TEST_PAYROLL_TIERING_METERED_LIMIT     = "sage.testPayrollTieringMeteredLimit";
        public const string TEST_COMPANY_TIERING_METERED_LIMIT     = "sage.testCompanyTieringMeteredLimit";
        public const string TEST_SAGEDRIVE_SINGLEUSER              = "sage.testSageDriveSingleUser";
        public const string TEST_IS_CLOUD_HOSTED                   = "sage.testIsCloudHosted";
        public const string TEST_HAS_1099S                         = "sage.testEfile1099sOnly";
        public const string TEST_HAS_AIDC                          = "sage.testHasAIDC";
        public const string TEST_AIDC_CREDITS                      = "sage.testAIDCMonthlyCredits";

        /// <summary>
        /// Returns the one time allowance for a payroll user in case of trialware.
        /// </summary>
        public class EntitlementDetailsType
        {
            /// <summary>
            /// DateTime.MinValue, the default, means no allowance was asked for. Any other value
            /// makes GetCustomerEntitlementProperties reserve fixed slot 2 for its short date
            /// string and ignore a registry test allowance.
            /// </summary>
            public DateTime PayrollOneTimeAllowance { get; set; }

            public EntitlementDetailsType()
            {
            }
        }
        /// ---------------------- ACTIVATION SERVICE API ---------------------
        
        /// <summary>
        /// Structure passed to it with customer contact details
        /// </summary>
        public class CustomerDetails
        {
            public const string CustomerDeatilsFileName = "CustomerDetails.xml";
            /// <summary>
            /// The request object this wrapper edits in place. AddCustomerAndActivate sends it as
            /// the Customer of RegisterCustomerAndSoftware. Every property below reads and writes
            /// through its nested objects without null checks.
            /// </summary>
            internal SSLS.CustomerDetails Details { get; set; }

            /// <summary>
            /// Kept on the wrapper only, outside Details, so it is not part of the Customer that
            /// AddCustomerAndActivate sends.
            /// </summary>
            public string RecommenderID { get; set; }
            /// <summary>
            /// Each getter in this class maps a null or empty stored value to String.Empty, so
            /// callers never see null. Each setter stores its value unchanged, null included.
            /// </summary>
            public string CompanyName 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyName))
                        return this.Details.CompanyName;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyName = value;
                }
            }
 
            /// <summary>
            /// The company address properties use Details.CompanyAddress. This is a separate
            /// Address object from the primary contact's Address used by the Contact* properties
            /// further down.
            /// </summary>
            public string AddressLine1 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyAddress.AddressLine1))
                        return this.Details.CompanyAddress.AddressLine1;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyAddress.AddressLine1 = value;
                }
            }

            public string AddressLine2 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyAddress.AddressLine2))
                        return this.Details.CompanyAddress.AddressLine2;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyAddress.AddressLine2 = value;
                }
            }

            public string City 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyAddress.TownOrCity))
                        return this.Details.CompanyAddress.TownOrCity;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyAddress.TownOrCity = value;
                }
            }

            public string State 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyAddress.CountyOrState))
                        return this.Details.CompanyAddress.CountyOrState;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyAddress.CountyOrState = value;
                }
            }

            public string Zip 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyAddress.PostCode))
                        return this.Details.CompanyAddress.PostCode;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyAddress.PostCode = value;
                }
            }

            public string Country 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.CompanyAddress.Country))
                        return this.Details.CompanyAddress.Country;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.CompanyAddress.Country = value;
                }
            }

            /// <summary>
            /// Name, title, email and phone properties map directly onto Details.PrimaryContact.
            /// </summary>
            public string ContactFirstName 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.FirstName))
                        return this.Details.PrimaryContact.FirstName;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.FirstName = value;
                }
            }

            public string ContactLastName 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.LastName))
                        return this.Details.PrimaryContact.LastName;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.LastName = value;
                }
            }

            public string ContactMiddleName 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.MiddleName))
                        return this.Details.PrimaryContact.MiddleName;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.MiddleName = value;
                }
            }

            public string ContactTitle 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Title))
                        return this.Details.PrimaryContact.Title;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Title = value;
                }
            }

            /// <summary>
            /// These use PrimaryContact.Address, so setting City leaves ContactCity unchanged and
            /// the reverse.
            /// </summary>
            public string ContactAddressLine1
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Address.AddressLine1))
                        return this.Details.PrimaryContact.Address.AddressLine1;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Address.AddressLine1 = value;
                }
            }

            public string ContactAddressLine2 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Address.AddressLine2))
                        return this.Details.PrimaryContact.Address.AddressLine2;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Address.AddressLine2 = value;
                }
            }

            public string ContactCity 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Address.TownOrCity))
                        return this.Details.PrimaryContact.Address.TownOrCity;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Address.TownOrCity = value;
                }
            }

            public string ContactState 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Address.CountyOrState))
                        return this.Details.PrimaryContact.Address.CountyOrState;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Address.CountyOrState = value;
                }
            }

            public string ContactZip 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Address.PostCode))
                        return this.Details.PrimaryContact.Address.PostCode;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Address.PostCode = value;
                }
            }

            public string ContactCountry 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Address.Country))
                        return this.Details.PrimaryContact.Address.Country;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Address.Country = value;
                }
            }

            public string Email 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.Email))
                        return this.Details.PrimaryContact.Email;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.Email = value;
                }
            }

            public string PhoneNumber 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.PhoneNumber))
                        return this.Details.PrimaryContact.PhoneNumber;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.PhoneNumber = value;
                }
            }

            public string FaxNumber 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.FaxNumber))
                        return this.Details.PrimaryContact.FaxNumber;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.FaxNumber = value;
                }
            }

            public string MobileNumber 
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.Details.PrimaryContact.MobileNumber))
                        return this.Details.PrimaryContact.MobileNumber;
                    else
                        return String.Empty;
                }
                set
                {
                    this.Details.PrimaryContact.MobileNumber = value;
                }
            }

            /// <summary>
            /// Creates the contact and both address objects up front. This is the precondition
            /// every property above relies on, since each one dereferences them directly.
            /// </summary>
            public CustomerDetails()
            {
                Details = new SSLS.CustomerDetails();
                Details.PrimaryContact = new Contact();
                Details.PrimaryContact.Address = new Address();
                Details.CompanyAddress = new Address();
            }
        }

        /// <summary>
        /// Starts with an empty, expired session that has no ID, serial or times. The first
        /// operation therefore either opens a session (LookupCustomer, FetchEntitlements, register
        /// or unregister installation) or finds IsValid false and returns false (GetEntitlements,
        /// GetSoftwareInstallations).
        /// </summary>
        public Sage50ActivationService()
        {
            SessionInfo = new LicensingServiceSession();
            EntitlementDetails = new EntitlementDetailsType();
        }

        /// <summary>
        /// Gets any active entitlements for the customer
        /// </summary>
        public static Entitlements Entitlements
        {
            // Double-checked locking: the unlocked test avoids taking s_syncRoot on every read.
            // The second test inside the lock stops two threads that both saw null from building
            // two instances. The certificate comes from the config level current at construction
            // time.
            get
            {
                if (s_Entitlements == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_Entitlements == null)
                        {
                            s_Entitlements = new Entitlements(GetClientSignCertificate());
                        }
                    }
                }
                return s_Entitlements;
            }
        }

        /// <summary>
        /// Gets the currently active installations
        /// </summary>
        public static Installations Installations
        {
            // Uses the same double-checked pattern as Entitlements, sharing s_syncRoot and the
            // client-sign certificate for the current level.
            get
            {
                if (s_Installations == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_Installations == null)
                        {
                            s_Installations = new Installations(GetClientSignCertificate());
                        }
                    }
                }
                return s_Installations;
            }
        }

        #region Bug Fix IU-01818
        /// <summary>
        /// Load the Sage 50 VPC certificate here, instead of loading within a using block, so that you
        /// don't have to reload it every time it is used within Sage 50 Licensing.  This cache helps resolve
        /// issue IU-01818, which states that Sage 50 Licensing took a long time to run.
        /// </summary>
        
        private static X509Certificate2 StagingClientSignCertCache { get; set; }
        /// <summary>
        /// Per-level certificate caches. Each loader property below fills its cache on first read
        /// and returns it afterwards. A failed load leaves the cache null, so the next read tries
        /// to load again.
        /// </summary>
        private static X509Certificate2 DevStagingClientSignCertCache { get; set; }
        private static X509Certificate2 LiveClientSignCertCache { get; set; }

        private static X509Certificate2 StagingClientSSLCertCache { get; set; }
        private static X509Certificate2 DevStagingClientSSLCertCache { get; set; }
        private static X509Certificate2 LiveClientSSLCertCache { get; set; }

        /// <summary>
        /// Loads the staging SSL certificate from its embedded resource on first use. While loading
        /// keeps failing, each read repeats the attempt and returns null.
        /// </summary>
        private static X509Certificate2 StagingClientSSLCert {
            get
            {
                if (Sage50ActivationService.StagingClientSSLCertCache == null)
                {
                    Sage50ActivationService.StagingClientSSLCertCache = Sage50ActivationService.LoadCertificateFromResource(Sage50ActivationService.StagingSSLResourceName, Sage50ActivationService.StagingCertPassword);
                }
                return Sage50ActivationService.StagingClientSSLCertCache;
            }
        }

        /// <summary>
        /// The dev-staging SSL certificate, opened with the staging password like the other
        /// dev-staging file.
        /// </summary>
        private static X509Certificate2 DevStagingClientSSLCert
        {
            get
            {
                if (Sage50ActivationService.DevStagingClientSSLCertCache == null)
                {
                    Sage50ActivationService.DevStagingClientSSLCertCache = Sage50ActivationService.LoadCertificateFromResource(Sage50ActivationService.DevStagingSSLResourceName, Sage50ActivationService.StagingCertPassword);
                }
                return Sage50ActivationService.DevStagingClientSSLCertCache;
            }
        }

        /// <summary>
        /// The live SSL certificate. CreateLicenseServiceSoap attaches it when the configured level
        /// is Production.
        /// </summary>
        private static X509Certificate2 LiveClientSSLCert {
            get
            {
                if (Sage50ActivationService.LiveClientSSLCertCache == null)
                {
                    Sage50ActivationService.LiveClientSSLCertCache = Sage50ActivationService.LoadCertificateFromResource(Sage50ActivationService.LiveSSLResourceName, Sage50ActivationService.LiveCertPassword);
                }

                return Sage50ActivationService.LiveClientSSLCertCache;
            }
        }

        /// <summary>
        /// The live client-sign certificate. GetClientSignCertificate reads this one first on every
        /// call, so it is loaded and cached even under the staging or development level.
        /// </summary>
        private static X509Certificate2 LiveClientSignCert
        {
            get
            {
                if (Sage50ActivationService.LiveClientSignCertCache == null)
                {
                    Sage50ActivationService.LiveClientSignCertCache = Sage50ActivationService.LoadCertificateFromResource(Sage50ActivationService.LiveCACertResourceName, Sage50ActivationService.LiveCertPassword);
                }

                return Sage50ActivationService.LiveClientSignCertCache;
            }
        }

        /// <summary>
        /// The staging client-sign certificate, chosen when the configured level text is "1".
        /// </summary>
        private static X509Certificate2 StagingClientSignCert
        {
            get
            {
                if (Sage50ActivationService.StagingClientSignCertCache == null)
                {
                    Sage50ActivationService.StagingClientSignCertCache = Sage50ActivationService.LoadCertificateFromResource(Sage50ActivationService.StagingCACertResourceName, Sage50ActivationService.StagingCertPassword);
                }

                return Sage50ActivationService.StagingClientSignCertCache;
            }
        }

        /// <summary>
        /// The development-level client-sign certificate, chosen when the configured level text is
        /// "2".
        /// </summary>
        private static X509Certificate2 DevStagingClientSignCert
        {
            get
            {
                if (Sage50ActivationService.DevStagingClientSignCertCache == null)
                {
                    Sage50ActivationService.DevStagingClientSignCertCache = Sage50ActivationService.LoadCertificateFromResource(Sage50ActivationService.DevStagingCACertResourceName, Sage50ActivationService.StagingCertPassword);
                }
                return Sage50ActivationService.DevStagingClientSignCertCache;
            }
        }

        #endregion Bug Fix - IU-01818


        /// <summary>
        /// Rereads the application config on every evaluation, so each check opens the config file
        /// again and a changed setting takes effect on the next call. "1" gives Staging and "2"
        /// gives Development. Any other text, a missing key or a missing config gives Production.
        /// Equals is an exact ordinal match, so " 1" with a leading space gives Production.
        /// </summary>
        private static CertificateLevel ClientCertLevel
        {
            get
            {
                // Default behavior is to use Production Certificates, unless a configuration setting is specifically set 
                CertificateLevel certLevel = CertificateLevel.Production;
                string LicenseCertificateLevel = GetLicenseCertificateLevelString();
                if (LicenseCertificateLevel != null)
                {
                    if (LicenseCertificateLevel.Equals("1"))
                        certLevel = CertificateLevel.Staging;
                    else if (LicenseCertificateLevel.Equals("2"))
                        certLevel = CertificateLevel.Development;
                }

                return certLevel;

               
            }
        }

        /// <summary>
        /// Reads the whole manifest resource into memory and builds an X509Certificate2, keeping
        /// its private key in the default key set. Any failure yields null, because the catch
        /// swallows everything. That covers a name that is not embedded (GetManifestResourceStream
        /// returns null, so reading Length throws) and a wrong password.
        /// </summary>
        private static X509Certificate2 LoadCertificateFromResource(string resourceName, string password)
        {
            X509Certificate2 cert = null;
            byte[] certData = null;
            try
            {
                using (Stream certStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    certData = new byte[certStream.Length];
                    certStream.Read(certData, 0, (int)certStream.Length);
                }

                cert = new X509Certificate2(certData, password, X509KeyStorageFlags.DefaultKeySet);
            }
            catch
            {
            }
            return cert;
        }

        

        /// <summary>
        /// Chooses the client-sign certificate for the configured level, Live by default.
        /// ClientCertLevel is evaluated up to twice, and each evaluation reads the config. The
        /// result is null when the chosen file could not be loaded.
        /// </summary>
        private static X509Certificate2 GetClientSignCertificate()
        {
            X509Certificate2 cert = LiveClientSignCert;
            if (ClientCertLevel == CertificateLevel.Staging)
                cert = StagingClientSignCert;
            else if (ClientCertLevel == CertificateLevel.Development)
                cert = DevStagingClientSignCert;
                
            return cert;
        }

        /// <summary>
        /// Makes the same choice as GetClientSignCertificate, but for the SSL certificate that
        /// CreateLicenseServiceSoap attaches to each client.
        /// </summary>
        private static X509Certificate2 GetClientSSLCertificate()
        {
            X509Certificate2 cert = LiveClientSSLCert;
            if (ClientCertLevel == CertificateLevel.Staging)
                cert = StagingClientSSLCert;
            else if (ClientCertLevel == CertificateLevel.Development)
                cert = DevStagingClientSSLCert;

            return cert;
        }
        /// <summary>
        /// Looks up the Privolia account info for the given serial number
        /// </summary>
        /// <param name="serialNumber">Serial number to lookup</param>
        /// <returns>Any fault code returned from the Licensing Service's Lookup Customer method</returns>
        public LicensingServiceFaultCode LookupCustomer(string serialNumber)
        {
            // Open lookup session with the Licensing Service
            return SessionInfo.OpenSession(serialNumber);
        }

        /// <summary>
        /// Queries the Privolia Licensing Service for any licences the serial number may have
        /// </summary>
        /// <param name="serialNumber">Serial number to fetch licences for</param>
        /// <returns>True if fetch succeeded, false otherwise</returns>
        public Boolean FetchEntitlements(string serialNumber)
        {
            // Returns false unless a session exists or could be opened and the entitlement fetch
            // and its processing both succeeded.
            Boolean result = false;
            Boolean fetchInternalSessionOpened = false;

            LicensingServiceFaultCode faultCode = LicensingServiceFaultCode.None;
            // The whole method runs under s_syncRoot, so concurrent fetches, ResetFiles and the
            // lazy getters on other threads wait until it finishes.
            lock (s_syncRoot)
            {
                // A session for a different serial number, or one past a timeout, fails IsValid.
                // OpenSession then closes it at the service and opens one for this serial, and
                // this method closes that one at the end. A long-lived session from LookupCustomer
                // for another serial is therefore gone afterwards.
                if (!SessionInfo.IsValid(serialNumber))
                {
                    faultCode = SessionInfo.OpenSession(serialNumber);
                    fetchInternalSessionOpened = true;
                }

                // A fault from OpenSession skips the fetch and leaves the result false. A None
                // result with an empty session ID also ends as false, because GetEntitlements
                // checks IsValid itself.
                if (faultCode == LicensingServiceFaultCode.None)
                {
                    result = GetEntitlements();
                }

                // Only a successful fetch drops the cached Entitlements, so the next read of the
                // property constructs a new instance. After a failure the existing instance is
                // kept.
                if (result)
                    s_Entitlements = null; // Cache is reset

                // Closes only a session this call opened; a valid session that existed beforehand
                // stays open. If OpenSession failed, CloseSession finds no ID and just clears the
                // fields.
                if (fetchInternalSessionOpened)
                    SessionInfo.CloseSession();
            }
            

            return result;
        }

        /// <summary>
        /// The one session shared by every instance method. AddCustomerAndActivate replaces it, and
        /// Dispose sets it to null, after which instance methods cannot use it.
        /// </summary>
        private LicensingServiceSession SessionInfo { get; set; }

        /// <summary>
        /// Registers a new installation
        /// </summary>
        /// <param name="activation">Activation data to use for registration</param>
        /// <returns>Any fault code returned from the Service's RegisterSoftwareInstallation method</returns>
        public LicensingServiceFaultCode RegisterSoftwareInstallation(PendingActivation activation)
        {
            LicensingServiceFaultCode faultCode = LicensingServiceFaultCode.None;
            // True only when this call opened the session, so the finally block never closes a
            // session the caller had opened. It is set even when OpenSession fails; CloseSession
            // then has no ID to send and only resets the fields.
            bool tempSessionInUse = false;

            try
            {
                // First, if current session is not valid, then open a session.
                if (!SessionInfo.IsValid(activation.SerialNumber))
                {
                    faultCode = SessionInfo.OpenSession(activation.SerialNumber);
                    tempSessionInUse = true; // Register - Open a temporary session.
                }

                // A fault from OpenSession skips registration and is returned after logging.
                if (faultCode == LicensingServiceFaultCode.None)
                {
                    // Execute Register Software Installation.
                    RegisterSoftwareInstallation registerSoftwareInstallation = new RegisterSoftwareInstallation();
                    // Sends the activation's own SoftwareID and Version, whereas
                    // UnregisterSoftwareInstallation sends the class constants. The registration
                    // date is taken in UTC.
                    registerSoftwareInstallation.SessionID = SessionInfo.SessionID;
                    registerSoftwareInstallation.SerialNumber = activation.SerialNumber;
                    registerSoftwareInstallation.SoftwareID = activation.SoftwareID;
                    registerSoftwareInstallation.VersionID = activation.Version;
                    registerSoftwareInstallation.HardwareSignature = activation.HardwareSignature;
                    registerSoftwareInstallation.RegistrationDate = DateTime.UtcNow;

                    // Machine details go as name/value pairs: three named by ClientInfoXmlTags,
                    // then the four machine property names. Boolean values are sent as
                    // bool.ToString() text, "True" or "False".
                    List<Property> RegisterProperties = new List<Property>();

                    Property PervasiveLicenseDataProperty = new Property();
                    PervasiveLicenseDataProperty.Name = ClientInfoXmlTags.XmlPervasiveLicenseDataString;
                    PervasiveLicenseDataProperty.Value = activation.PervasiveLicenseData;
                    RegisterProperties.Add(PervasiveLicenseDataProperty);

                    Property machineHasPervasiveKeyProperty = new Property();
                    machineHasPervasiveKeyProperty.Name = ClientInfoXmlTags.XmlIsLocalDataPathString;
                    machineHasPervasiveKeyProperty.Value = activation.IsLocalDataPath.ToString();
                    RegisterProperties.Add(machineHasPervasiveKeyProperty);

                    Property machineHasLocalSQLProperty = new Property();
                    machineHasLocalSQLProperty.Name = ClientInfoXmlTags.XmlMachineHasPervasiveKeyString;
                    machineHasLocalSQLProperty.Value = activation.MachineHasPervasiveKey.ToString();
                    RegisterProperties.Add(machineHasLocalSQLProperty);

                    Property computerNameProperty = new Property();
                    computerNameProperty.Name = MACHINE_PROPERTY_NAME;
                    computerNameProperty.Value = activation.ComputerName;
                    RegisterProperties.Add(computerNameProperty);

                    Property macAddressProperty = new Property();
                    macAddressProperty.Name = MAC_ADDRESS_PROPERTY_NAME;
                    macAddressProperty.Value = activation.MACAddress;
                    RegisterProperties.Add(macAddressProperty);

                    Property machineManufacturerProperty = new Property();
                    machineManufacturerProperty.Name = MANUFACTURER_PROPERTY_NAME;
                    machineManufacturerProperty.Value = activation.MachineManufacturer;
                    RegisterProperties.Add(machineManufacturerProperty);

                    Property machineModelProperty = new Property();
                    machineModelProperty.Name = MACHINE_MODEL_PROPERTY_NAME;
                    machineModelProperty.Value = activation.MachineModel;
                    RegisterProperties.Add(machineModelProperty);

                    if (RegisterProperties.Count > 0)
                    {
                        registerSoftwareInstallation.Properties = RegisterProperties.ToArray();
                    }

                    // Create the License Wrapper, then call RegisterSoftwareInstallation
                    using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                    {
                        licenseService.RegisterSoftwareInstallation(registerSoftwareInstallation);
                    }

                    // Refreshes only the idle timer. The 29-minute limit counted from session
                    // creation still applies.
                    SessionInfo.KeepSessionIDActive();
                }
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // Service faults keep a specific code through TransformSoapException. Unrecognised
                // fault details come back as ServiceTimedOut.
                faultCode = TransformSoapException(ex);

            }
            catch (System.Exception ex)
            {
                // Any non-SOAP failure is reported as ServiceTimedOut and its message written to
                // the error log. This includes connection errors and a
                // ServiceConnectionFailedException from the redirect probe.
                faultCode = LicensingServiceFaultCode.ServiceTimedOut;
                ZenvatoErrorLog.Write(0, ex.Message);
            }
            finally
            {
                // If the session is not in use, close the session.
                if (tempSessionInUse)
                    SessionInfo.CloseSession();
            }

            if (faultCode != LicensingServiceFaultCode.None)
            {
                // Failures are logged at error level with the activation's ToString text, whereas
                // the unregister and software registration paths log at info level.
                ZenvatoLogFile.Instance.ErrorFormat(MacpacLogCategory.Macpac_SBSActivation, "Failed to register software installation for {0}. The error type is: {1}", activation.ToString(), faultCode.ToString());
            }

            return faultCode;
        }

        /// <summary>
        /// Unregister a software installation
        /// </summary>
        public LicensingServiceFaultCode UnregisterSoftwareInstallation(PendingActivation activation, string serialNumber)
        {
            LicensingServiceFaultCode faultCode = LicensingServiceFaultCode.None;
            bool tempSessionInUse = false;

            try
            {
                // Follows the same temporary-session rule as RegisterSoftwareInstallation, but
                // keyed by the serialNumber argument rather than activation.SerialNumber.
                if (!SessionInfo.IsValid(serialNumber))
                {
                    faultCode = SessionInfo.OpenSession(serialNumber);
                    tempSessionInUse = true; // UnRegister
                }

                if (faultCode == LicensingServiceFaultCode.None)
                {
                    UnregisterSoftwareInstallation unregisterSoftwareInstallation = new UnregisterSoftwareInstallation();
                    unregisterSoftwareInstallation.SessionID = SessionInfo.SessionID;
                    // Only the hardware signature and the machine properties come from the
                    // activation. The serial number is the argument, and SoftwareID and VersionID
                    // are this build's constants.
                    unregisterSoftwareInstallation.SerialNumber = serialNumber;
                    unregisterSoftwareInstallation.HardwareSignature = activation.HardwareSignature;
                    unregisterSoftwareInstallation.SoftwareID = Sage50ActivationService.SOFTWARE_ID;
                    unregisterSoftwareInstallation.VersionID = FlavorManager.GetBuildNumber();

                    // Sends the same four machine properties as registration, without the three
                    // ClientInfoXmlTags entries.
                    List<Property> UnregisterProperties = new List<Property>();

                    Property computerNameProperty = new Property();
                    computerNameProperty.Name = MACHINE_PROPERTY_NAME;
                    computerNameProperty.Value = activation.ComputerName;
                    UnregisterProperties.Add(computerNameProperty);

                    Property macAddressProperty = new Property();
                    macAddressProperty.Name = MAC_ADDRESS_PROPERTY_NAME;
                    macAddressProperty.Value = activation.MACAddress;
                    UnregisterProperties.Add(macAddressProperty);

                    Property machineManufacturerProperty = new Property();
                    machineManufacturerProperty.Name = MANUFACTURER_PROPERTY_NAME;
                    machineManufacturerProperty.Value = activation.MachineManufacturer;
                    UnregisterProperties.Add(machineManufacturerProperty);

                    Property machineModelProperty = new Property();
                    machineModelProperty.Name = MACHINE_MODEL_PROPERTY_NAME;
                    machineModelProperty.Value = activation.MachineModel;
                    UnregisterProperties.Add(machineModelProperty);

                    if (UnregisterProperties.Count > 0)
                    {
                        unregisterSoftwareInstallation.Properties = UnregisterProperties.ToArray();
                    }

                    // Create the License Wrapper, then call UnregisterSoftwareInstallation
                    using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                    {
                        licenseService.UnregisterSoftwareInstallation(unregisterSoftwareInstallation);
                    }

                    // Counts as activity only after the service call returned without throwing.
                    SessionInfo.KeepSessionIDActive();
                }
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                faultCode = TransformSoapException(ex);

            }
            catch (System.Exception ex)
            {
                faultCode = LicensingServiceFaultCode.ServiceTimedOut;
                ZenvatoErrorLog.Write(0, ex.Message);
            }
            finally
            {
                // Closes only a session this call opened itself.
                if (tempSessionInUse)
                    SessionInfo.CloseSession();
            }

            if (faultCode != LicensingServiceFaultCode.None)
            {
                // Logged at info level, unlike the error-level log in
                // RegisterSoftwareInstallation.
                ZenvatoLogFile.Instance.InfoFormat(MacpacLogCategory.Macpac_SBSActivation, "Failed to UnRegisterSoftwareInstallation, the error type is {0}", faultCode.ToString());
            }

            return faultCode;
        }

        /// <summary>
        /// Registers software, recieves entitlements for the software
        /// </summary>
        /// <param name="activation">Activation data to use for registration</param>
        /// <returns>Any fault code returned from the Service's RegisterSoftware method</returns>
        public LicensingServiceFaultCode RegisterSoftware(PendingActivation activation)
        {
            LicensingServiceFaultCode faultCode = LicensingServiceFaultCode.None;

            // No temporary session register software call. We use an existing session. 
            try
            {
                // Execute Register SOFTWARE.
                RegisterSoftware registerSoftware = new RegisterSoftware();
                // A null activation gives a null Software here. activation.SerialNumber then
                // throws below, and the generic catch reports ServiceTimedOut.
                Software sageSoftware = MapSoftwareFromPendingActivation(activation);

                // No session is opened here, so LookupCustomer or another call that leaves a
                // session open must come first. The request keeps the ID captured here even if the
                // check below closes the session.
                registerSoftware.SessionID = SessionInfo.SessionID;
                registerSoftware.Software = sageSoftware;

                // If the session is not valid for this serial number, close the session.
                if (!SessionInfo.IsValid(activation.SerialNumber))
                    SessionInfo.CloseSession();

                RegisterSoftwareResponse response;
                // Create the License Wrapper, then call RegisterSoftware
                using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                {
                    // RegisterSoftware returns the signed entitlements for the software, processed
                    // below.
                    response = licenseService.RegisterSoftware(registerSoftware);
                }

                // The idle timer is refreshed before processing. A failure while processing the
                // signed entitlements is still reported as ServiceTimedOut through the generic
                // catch.
                SessionInfo.KeepSessionIDActive();

                // Hands the signed text to the shared Entitlements object, then drops the cache so
                // later reads build a new instance.
                ProcessEntitlementResponse(response.SignedEntitlements);
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                faultCode = TransformSoapException(ex);

            }
            catch (System.Exception ex)
            {
                faultCode = LicensingServiceFaultCode.ServiceTimedOut;
                ZenvatoErrorLog.Write(0, ex.Message);
            }

            if (faultCode != LicensingServiceFaultCode.None)
            {
                ZenvatoLogFile.Instance.InfoFormat(MacpacLogCategory.Macpac_SBSActivation, "Failed to RegisterSoftware, the error type is {0}", faultCode.ToString());
            }

            return faultCode;
        }

        /// <summary>
        /// Registers a new customer and the software in one request that carries no session ID.
        /// When the response includes an account number, the current session is closed and replaced
        /// by a fresh one opened for the activation's serial number. The signed entitlements in the
        /// response are processed either way. Returns None on success, otherwise the mapped fault
        /// code.
        /// </summary>
        public LicensingServiceFaultCode AddCustomerAndActivate(PendingActivation activation, CustomerDetails details)
        {
            LicensingServiceFaultCode faultCode = LicensingServiceFaultCode.None;

            // No temporary session register software call. We use an existing session. 
            try
            {
                // Execute Register SOFTWARE.
                RegisterCustomerAndSoftware registerCustomerAndSoftware = new RegisterCustomerAndSoftware();
                Software sageSoftware = MapSoftwareFromPendingActivation(activation);

                // A culture whose LCID is 0x0414 sends the fixed locale text "no-NO_B". Every
                // other culture sends its own name; for example, en-US sends "en-US".
                if (Thread.CurrentThread.CurrentCulture.LCID != 0x0414)
                    registerCustomerAndSoftware.Locale = Thread.CurrentThread.CurrentCulture.Name;
                else
                    registerCustomerAndSoftware.Locale = "no-NO_B";

                registerCustomerAndSoftware.Software = sageSoftware;
                registerCustomerAndSoftware.SourceID = SOURCE_ID;
                // SourceVersion is the description of the certificate level read from config at
                // this moment.
                registerCustomerAndSoftware.SourceVersion = EnumDescriptions.GetDescription(ClientCertLevel);

                registerCustomerAndSoftware.Customer = details.Details;
                // NumberEmployees is sent as "0" on every call.
                registerCustomerAndSoftware.Customer.NumberEmployees = "0";

                // If the session is not valid for this serial number, close the session.
                if (!SessionInfo.IsValid(activation.SerialNumber))
                    SessionInfo.CloseSession();

                RegisterCustomerAndSoftwareResponse response;
                // Create the License Wrapper, then call RegisterCustomerAndSoftware
                using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                {
                    response = licenseService.RegisterCustomerAndSoftware(registerCustomerAndSoftware);
                }

                // A null or empty account number leaves the existing session untouched. Otherwise
                // Dispose closes the old session at the service, and the new session's constructor
                // calls OpenSession. A failure there is only logged and leaves an empty, invalid
                // session.
                if (!String.IsNullOrEmpty(response.AccountNumber))
                {
                    SessionInfo.Dispose();
                    SessionInfo = new LicensingServiceSession(registerCustomerAndSoftware, response);
                }

                ProcessEntitlementResponse(response.SignedEntitlements);
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                faultCode = TransformSoapException(ex);

            }
            catch (System.Exception ex)
            {
                faultCode = LicensingServiceFaultCode.ServiceTimedOut;
                ZenvatoErrorLog.Write(0, ex.Message);
            }

            if (faultCode != LicensingServiceFaultCode.None)
            {
                ZenvatoLogFile.Instance.InfoFormat(MacpacLogCategory.Macpac_SBSActivation, "Failed to AddCustomerAndActivate, the error type is {0}", faultCode.ToString());
            }

            return faultCode;
        }

        /// <summary>
        /// Builds the Software element used by RegisterSoftware and AddCustomerAndActivate; a null
        /// activation gives null. Seven properties are attached: three ClientInfoXmlTags entries,
        /// including the installation time, and the four machine fields.
        /// InstallationDateTime.ToString() uses the current culture, so the same moment can be sent
        /// as different text on differently configured machines.
        /// </summary>
        public static Software MapSoftwareFromPendingActivation(PendingActivation pendingActivation)
        {
            Software sageSoftware = null;
            if (pendingActivation == null)
                return sageSoftware;

            sageSoftware = new Software();

            sageSoftware.SoftwareID = pendingActivation.SoftwareID;
            sageSoftware.SerialNumber = pendingActivation.SerialNumber;
            sageSoftware.VersionID = pendingActivation.Version;
            sageSoftware.HardwareSignature = pendingActivation.HardwareSignature;

            List<Property> customProperty = new List<Property>();

            Property isLocalDataPathProperty = new Property();
            isLocalDataPathProperty.Name = ClientInfoXmlTags.XmlIsLocalDataPathString;
            isLocalDataPathProperty.Value = pendingActivation.IsLocalDataPath.ToString();
            customProperty.Add(isLocalDataPathProperty);

            Property installationDateTimeProperty = new Property();
            installationDateTimeProperty.Name = ClientInfoXmlTags.XmlInstallationDateTimeString;
            installationDateTimeProperty.Value = pendingActivation.InstallationDateTime.ToString();
            customProperty.Add(installationDateTimeProperty);

            Property machineHasLocalSQLProperty = new Property();
            machineHasLocalSQLProperty.Name = ClientInfoXmlTags.XmlMachineHasPervasiveKeyString;
            machineHasLocalSQLProperty.Value = pendingActivation.MachineHasPervasiveKey.ToString();
            customProperty.Add(machineHasLocalSQLProperty);

            Property computerNameProperty = new Property();
            computerNameProperty.Name = MACHINE_PROPERTY_NAME;
            computerNameProperty.Value = pendingActivation.ComputerName;
            customProperty.Add(computerNameProperty);

            Property macAddressProperty = new Property();
            macAddressProperty.Name = MAC_ADDRESS_PROPERTY_NAME;
            macAddressProperty.Value = pendingActivation.MACAddress;
            customProperty.Add(macAddressProperty);

            Property machineManufacturerProperty = new Property();
            machineManufacturerProperty.Name = MANUFACTURER_PROPERTY_NAME;
            machineManufacturerProperty.Value = pendingActivation.MachineManufacturer;
            customProperty.Add(machineManufacturerProperty);

            Property machineModelProperty = new Property();
            machineModelProperty.Name = MACHINE_MODEL_PROPERTY_NAME;
            machineModelProperty.Value = pendingActivation.MachineModel;
            customProperty.Add(machineModelProperty);

            if (customProperty.Count > 0)
            {
                sageSoftware.Properties = customProperty.ToArray();
            }
            return sageSoftware;
        }

        public Boolean GetEntitlements()
        {
            Boolean success = false;
            // Requires a session that is already valid; this method never opens one. Without a
            // prior LookupCustomer, or a session left open by another call, it returns false at
            // once.
            if (SessionInfo.IsValid())
            {
                try
                {
                    // Execute Get Customer Entitlement.
                    GetCustomerEntitlement getCustomerEntitlement = GetCustomerEntitlementProperties();

                    GetCustomerEntitlementResponse response;
                    // Create the License Wrapper, then call GetCustomerEntitlement
                    using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                    {
                        response = licenseService.GetCustomerEntitlement(getCustomerEntitlement);
                    }

                    // The whole signed response text is logged at info level before it is
                    // processed.
                    ZenvatoLogFile.Instance.InfoFormat(MacpacLogCategory.Macpac_SBSActivation, "Server response for GetCustomerEntitlement: {0}", response.SignedEntitlements);

                    SessionInfo.KeepSessionIDActive();

                    // If processing throws, the catch logs the exception and success stays false,
                    // although the keep-alive above has already run.
                    ProcessEntitlementResponse(response.SignedEntitlements);

                    success = true;    
                }
                catch (System.Web.Services.Protocols.SoapException ex)
                {
                    // The mapped fault code is discarded. TransformSoapException is used here only
                    // for its logging, and the caller just sees false.
                    TransformSoapException(ex);
                }
                catch (System.Exception ex)
                {
                    ZenvatoLogFile.Instance.ExceptionFormat(MacpacLogCategory.Macpac_SBSActivation, "GetCustomerEntitlement throws exception {0}", ex.ToString());
                }
            }
            
             
            return success;
        }

        public bool GetSoftwareInstallations()
        {
            bool bReturn = false;

            // No temporary session GetSoftwareInstallations call. We use an existing session. 
            if (SessionInfo.IsValid())
            {
                try
                {
                    // Execute GetSoftwareInstallations
                    GetSoftwareInstallations getSoftwareInstallations = new GetSoftwareInstallations();
                    // The serial number comes from the open session rather than an argument, so
                    // the list is for whichever serial the session was opened with.
                    getSoftwareInstallations.SessionID = SessionInfo.SessionID;
                    getSoftwareInstallations.SoftwareID = SOFTWARE_ID;
                    getSoftwareInstallations.SerialNumber = SessionInfo.SerialNumber;
                    // VersionID is the current build number, matching what
                    // UnregisterSoftwareInstallation sends.
                    getSoftwareInstallations.VersionID = FlavorManager.GetBuildNumber();

                    GetSoftwareInstallationsResponse response;
                    // Create the License Wrapper, then call GetSoftwareInstallations
                    using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                    {
                        response = licenseService.GetSoftwareInstallations(getSoftwareInstallations);
                    }

                    ZenvatoLogFile.Instance.InfoFormat(MacpacLogCategory.Macpac_SBSActivation, "Server response for GetSoftwareInstallations: {0}", response.SignedSoftwareInstallations);

                    // The signed installation list goes to the shared Installations object, then
                    // that cache is dropped.
                    ProcessSoftwareInstallationsResponse(response.SignedSoftwareInstallations);

                    // True is set, and the idle timer refreshed, only after processing succeeded.
                    // A processing failure skips both and the method returns false.
                    bReturn = true;
                    // Keep session ID active.
                    SessionInfo.KeepSessionIDActive();
                }
                catch (System.Web.Services.Protocols.SoapException ex)
                {
                    // Only the logging side of the mapping matters here; the code itself is
                    // discarded.
                    TransformSoapException(ex);
                }
                catch (System.Exception ex)
                {
                    ZenvatoLogFile.Instance.ExceptionFormat(MacpacLogCategory.Macpac_SBSActivation, "GetSoftwareInstallations throws exception {0}", ex.ToString());
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Define a few replacements for fault codes within the SOAP exception codes
        /// </summary>
        public static LicensingServiceFaultCode TransformSoapException(System.Web.Services.Protocols.SoapException oSoapException)
        {
            // The default, ServiceTimedOut, is also the answer for a null exception and for a
            // detail with no recognised fault element.
            LicensingServiceFaultCode faultCode = LicensingServiceFaultCode.ServiceTimedOut;

            if (oSoapException != null)
            {
                // The SOAP message is logged before mapping, so every fault is recorded even when
                // it maps to a specific code.
                ZenvatoLogFile.Instance.ExceptionFormat(MacpacLogCategory.Macpac_SBSActivation, "SOAP Exception thrown: {0}", oSoapException.Message);

                // Fault elements are matched in the service's types namespace under the prefix
                // lic. Detail must be present, because its OwnerDocument supplies the name table.
                XmlNamespaceManager nsm = new XmlNamespaceManager(oSoapException.Detail.OwnerDocument.NameTable);
                nsm.AddNamespace("lic", "http://licence.lic.ssdp.sage.com/types");

                // Elements are checked in this order and the first one found wins. Two names are
                // translated rather than mirrored: DataMismatchFault becomes
                // SerialNumberAlreadyUsed, and VerificationMismatchFault becomes
                // InvalidVerificationcodeFault.
                if (oSoapException.Detail.SelectSingleNode("lic:UnknownSourceIDFault", nsm) != null)
                    return LicensingServiceFaultCode.UnknownSourceIDFault;

                if (oSoapException.Detail.SelectSingleNode("lic:UnknownSourceVersionFault", nsm) != null)
                    return LicensingServiceFaultCode.UnknownSourceVersionFault;

                if (oSoapException.Detail.SelectSingleNode("lic:UnknownSessionIDFault", nsm) != null)
                    return LicensingServiceFaultCode.UnknownSessionIDFault;

                if (oSoapException.Detail.SelectSingleNode("lic:UnknownSoftwareIDFault", nsm) != null)
                    return LicensingServiceFaultCode.UnknownSoftwareIDFault;

                if (oSoapException.Detail.SelectSingleNode("lic:UnknownSoftwareInstallationFault", nsm) != null)
                    return LicensingServiceFaultCode.UnknownSoftwareInstallationFault;

                if (oSoapException.Detail.SelectSingleNode("lic:DataMismatchFault", nsm) != null)
                    return LicensingServiceFaultCode.SerialNumberAlreadyUsed;

                if (oSoapException.Detail.SelectSingleNode("lic:VerificationMismatchFault", nsm) != null)
                    return LicensingServiceFaultCode.InvalidVerificationcodeFault;

                if (oSoapException.Detail.SelectSingleNode("lic:CustomerAlreadyExistsFault", nsm) != null)
                    return LicensingServiceFaultCode.CustomerAlreadyExistsFault;

                if (oSoapException.Detail.SelectSingleNode("lic:MissingCustomerFieldsFault", nsm) != null)
                    return LicensingServiceFaultCode.MissingCustomerFieldsFault;

                if (oSoapException.Detail.SelectSingleNode("lic:InvalidParametersFault", nsm) != null)
                    return LicensingServiceFaultCode.InvalidParametersFault;

                if (oSoapException.Detail.SelectSingleNode("lic:SoftwareAlreadyRegisteredFault", nsm) != null)
                    return LicensingServiceFaultCode.SoftwareAlreadyRegisteredFault;

                if (oSoapException.Detail.SelectSingleNode("lic:MaintenanceFault", nsm) != null)
                    return LicensingServiceFaultCode.MaintenanceFault;

                if (oSoapException.Detail.SelectSingleNode("lic:ClientCertificateFault", nsm) != null)
                    return LicensingServiceFaultCode.ClientCertificateFault;

                if (oSoapException.Detail.SelectSingleNode("lic:GeneralFault", nsm) != null)
                    return LicensingServiceFaultCode.GeneralFault;

                if (oSoapException.Detail.SelectSingleNode("lic:CustomerAccountLockedFault", nsm) != null)
                    return LicensingServiceFaultCode.CustomerAccountLockedFault;

                if (oSoapException.Detail.SelectSingleNode("lic:IndirectSerialNumberFault", nsm) != null)
                    return LicensingServiceFaultCode.IndirectSerialNumberFault;

                if (oSoapException.Detail.SelectSingleNode("lic:ConstraintViolationFault", nsm) != null)
                    return LicensingServiceFaultCode.ConstraintViolationFault;

                // CustomMessageFault carries a numeric code as its text. Codes 7, 8 and 9 map to
                // the three email faults; any other number falls through to ServiceTimedOut.
                XmlNode customMessage = oSoapException.Detail.SelectSingleNode("lic:CustomMessageFault", nsm);
                if(customMessage != null)
                {
                    switch(Convert.ToInt32(customMessage.InnerText))
                    {
                        case 7: return LicensingServiceFaultCode.EmailNotRegisteredFault;
                        case 8: return LicensingServiceFaultCode.EmailNotVerifiedFault;
                        case 9: return LicensingServiceFaultCode.NonGovernmentEmailFault;
                    }
                }
                faultCode = LicensingServiceFaultCode.ServiceTimedOut;
            }

            return faultCode;
        }

        /// <summary>
        /// Resets all of the controlled files for a 
        /// graceful exit for interoperability type calls
        /// </summary>
        public static void ResetFiles()
        {
            // Clears both caches and raises HasBeenReset while still holding s_syncRoot, so
            // subscribers run inside the lock. A subscriber on this thread can read Entitlements
            // or Installations, because the lock is reentrant, and gets newly built instances.
            // Other threads wait until the handlers return.
            lock (s_syncRoot)
            {
                s_Entitlements = null;
                s_Installations = null;
                Sage50ActivationService.OnReset();
            }
        }

        /// <summary>
        /// Returns a string to use for the HardwareSignature within Activation Calls to the Licensing Server
        /// </summary>
        /// <returns>Hardware Signature based upon the computer UUID and the first MAC address.</returns>
        public static string GetHardwareSignatureForActivation(ClientSystemInformation clientSystemInformation)
        {

            // Example: UUID "U" and first MAC "M" give "U.M". A null part just contributes
            // nothing, because string concatenation treats null as empty; clientSystemInformation
            // itself must not be null.
            string strHardwareData = clientSystemInformation.ComputerUUID;
            strHardwareData += HARDWARE_SIGNATURE_DELIMITER + clientSystemInformation.FirstMACAddress;

            return strHardwareData;
        }

        /// <summary>
        /// An ordinal, case-sensitive substring test. A GUID that differs from the signature's UUID
        /// part only in letter case is not found. hardwareSignature must not be null.
        /// </summary>
        public static Boolean DoesHardwareSignatureContainGUID(string hardwareSignature, string guid)
        {
            return hardwareSignature.Contains(guid);
        }



        /// <summary>
        /// Created once per service instance and reused for the hardware signature of every
        /// entitlement request.
        /// </summary>
        ClientSystemInformation m_csi = new ClientSystemInformation();
        /// <summary>
        /// Builds an GetCustomerEntitlement object with the appropriate properties
        /// </summary>
        GetCustomerEntitlement GetCustomerEntitlementProperties()
		{
            GetCustomerEntitlement getCustomerEntitlement = new GetCustomerEntitlement();

            // Properties layout: slot 0 holds the software ID, slot 1 the build number, and slot 2
            // the payroll allowance when EntitlementDetails holds one. properyLength counts these
            // fixed slots, 2 or 3, and any test properties start right after them.
            int properyLength = 2;
            if (EntitlementDetails.PayrollOneTimeAllowance != DateTime.MinValue)
                properyLength++;

            getCustomerEntitlement.SessionID = SessionInfo.SessionID;
            getCustomerEntitlement.HardwareSignature = Sage50ActivationService.GetHardwareSignatureForActivation(m_csi);
            // Sized for the fixed slots only. It is replaced below by a larger array when test
            // values are sent. The fixed slots are filled after the test block, so they land in
            // whichever array is current.
            getCustomerEntitlement.Properties = new Property[properyLength];

            // Testing code to allow user to request any level of service.
            if (GeneralInterop.EntitlementTestAllowed())
            {
                // Each read opens the product Options key under HKLM. Dates come back as short
                // date strings or empty, service levels as enum names or empty, and other values
                // as raw strings or null when absent.
                string testStartDate = GetTestDate_FromRegistry(TEST_SERVICE_START_DATE);
                string testBizcareLevel = GetTestBizCareLevel_FromRegistry(TEST_SERVICE_LEVEL);
                string testEndingDate = GetTestDate_FromRegistry(TEST_SERVICE_END_DATE);
                string testHasEfile = GetTestValueName_FromRegistry(TEST_HAS_EFILE);
                string testNumEINs = GetTestValueName_FromRegistry(TEST_EFILE_NUM_EINS);
                string previousBizcareLevel = GetTestBizCareLevel_FromRegistry(TEST_PREVIOUS_SERVICE_LEVEL);
                string taxRegNum = GetTestValueName_FromRegistry(TEST_TAX_REG_NUM);
                string hasStandalone = GetTestValueName_FromRegistry(TEST_HAS_STANDALONE_BIZ_CARE);
                string hasMeterAddon = GetTestValueName_FromRegistry(TEST_HAS_MTR_ADD_ON);
                string hasPayPerUse = GetTestValueName_FromRegistry(TEST_HAS_PAY_PER_USE);
                string payPerUseStartDate = GetTestDate_FromRegistry(TEST_PAY_PER_USE_START_DATE);
                string payPerUseEndDate = GetTestDate_FromRegistry(TEST_PAY_PER_USE_END_DATE);
                string payrollTieringMeteredLimit = GetTestValueName_FromRegistry(TEST_PAYROLL_TIERING_METERED_LIMIT);
                string companyTieringMeteredLimit = GetTestValueName_FromRegistry(TEST_COMPANY_TIERING_METERED_LIMIT);
                string isCloudHosted = GetTestValueName_FromRegistry(TEST_IS_CLOUD_HOSTED);
                string has1099s = GetTestValueName_FromRegistry(TEST_HAS_1099S);
                string hasAidc = GetTestValueName_FromRegistry(TEST_HAS_AIDC);
                string AidcCredits = GetTestValueName_FromRegistry(TEST_AIDC_CREDITS);
                // Nineteen test properties take offsets 0 to 18 after the fixed slots.
                int totalProperies = 19;
                string PayrollOneTimeAllowance = GetTestDate_FromRegistry(TEST_PAYROLL_ONE_TIME_ALLOWANCE);
                string sagedriveSingleUser = GetTestValueName_FromRegistry(TEST_SAGEDRIVE_SINGLEUSER);

                // A registry allowance date adds a twentieth test slot, but only when
                // EntitlementDetails holds no allowance of its own. Otherwise fixed slot 2 carries
                // the allowance and the registry value is ignored.
                if (EntitlementDetails.PayrollOneTimeAllowance == DateTime.MinValue && !String.IsNullOrEmpty(PayrollOneTimeAllowance))
                    totalProperies++;

                // The test set is sent only when the start-date value parsed as a date; otherwise
                // only the fixed slots go out. Example: properyLength 2 and no registry allowance
                // give 2 + 19 = 21 entries, indices 0 to 20. A registry allowance makes it 22,
                // with the allowance at index 21. With an EntitlementDetails allowance,
                // properyLength 3 gives 22 entries and the tests sit at 3 to 21.
                if (!String.IsNullOrEmpty(testStartDate))
                {
                    getCustomerEntitlement.Properties = new Property[totalProperies + properyLength];

                    if (EntitlementDetails.PayrollOneTimeAllowance == DateTime.MinValue && !String.IsNullOrEmpty(PayrollOneTimeAllowance))
                    {
                        Property pProperty = new Property();
                        pProperty.Name = PAYROLL_ONE_TIME_ALLOWANCE_PROPERTY_NAME;
                        pProperty.Value = PayrollOneTimeAllowance;
                        // totalProperies + properyLength - 1 is the last index, 21 in the 22-entry
                        // case, so the allowance never collides with a numbered test slot.
                        getCustomerEntitlement.Properties[totalProperies + properyLength - 1] = pProperty;
                    }

                    Property pProperty18 = new Property();
                    pProperty18.Name = TEST_AIDC_CREDITS;
                    // The two AIDC values fall back to empty for whitespace-only text as well. The
                    // other test values are replaced with empty only when null.
                    pProperty18.Value = string.IsNullOrWhiteSpace(AidcCredits) ? string.Empty : AidcCredits;
                    getCustomerEntitlement.Properties[18 + properyLength] = pProperty18;

                    Property pProperty17 = new Property();
                    pProperty17.Name = TEST_HAS_AIDC;
                    pProperty17.Value = string.IsNullOrWhiteSpace(hasAidc) ? string.Empty : hasAidc;
                    getCustomerEntitlement.Properties[17 + properyLength] = pProperty17;

                    Property pProperty16 = new Property();
                    pProperty16.Name = TEST_IS_CLOUD_HOSTED;
                    pProperty16.Value = (null == isCloudHosted) ? string.Empty : isCloudHosted;
                    getCustomerEntitlement.Properties[16 + properyLength] = pProperty16;

                    Property pProperty15 = new Property();
                    pProperty15.Name = TEST_HAS_1099S;
                    pProperty15.Value = (null == has1099s) ? string.Empty : has1099s;
                    getCustomerEntitlement.Properties[15 + properyLength] = pProperty15;

                    Property pProperty14 = new Property();
                    pProperty14.Name = TEST_COMPANY_TIERING_METERED_LIMIT;
                    pProperty14.Value = (null == companyTieringMeteredLimit) ? string.Empty : companyTieringMeteredLimit;
                    getCustomerEntitlement.Properties[14 + properyLength] = pProperty14;

                    Property pProperty13 = new Property();
                    pProperty13.Name = TEST_SAGEDRIVE_SINGLEUSER;
                    pProperty13.Value = (null == sagedriveSingleUser) ? string.Empty : sagedriveSingleUser;
                    getCustomerEntitlement.Properties[13 + properyLength] = pProperty13;

                    Property pProperty12 = new Property();
                    pProperty12.Name = TEST_PAYROLL_TIERING_METERED_LIMIT;
                    pProperty12.Value = (null == payrollTieringMeteredLimit) ? string.Empty : payrollTieringMeteredLimit;
                    getCustomerEntitlement.Properties[12 + properyLength] = pProperty12;

                    Property pProperty11 = new Property();
                    pProperty11.Name = TEST_HAS_PAY_PER_USE;
                    pProperty11.Value = (null == hasPayPerUse)?string.Empty:hasPayPerUse;
                    getCustomerEntitlement.Properties[11 + properyLength] = pProperty11;

                    Property pProperty10 = new Property();
                    pProperty10.Name = TEST_PAY_PER_USE_START_DATE;
                    pProperty10.Value = (null == payPerUseStartDate) ? string.Empty : payPerUseStartDate;
                    getCustomerEntitlement.Properties[10 + properyLength] = pProperty10;

                    Property pProperty9 = new Property();
                    pProperty9.Name = TEST_PAY_PER_USE_END_DATE;
                    pProperty9.Value = (null == payPerUseEndDate) ? string.Empty : payPerUseEndDate;
                    getCustomerEntitlement.Properties[9 + properyLength] = pProperty9;

                    Property pProperty8 = new Property();
                    pProperty8.Name = TEST_HAS_MTR_ADD_ON;
                    pProperty8.Value = (null == hasMeterAddon)?string.Empty:hasMeterAddon;
                    getCustomerEntitlement.Properties[8 + properyLength] = pProperty8;

                    Property pProperty7 = new Property();
                    pProperty7.Name = TEST_HAS_STANDALONE_BIZ_CARE;
                    pProperty7.Value = (null == hasStandalone) ? string.Empty : hasStandalone;
                    getCustomerEntitlement.Properties[7 + properyLength] = pProperty7;

                    Property pProperty6 = new Property();
                    pProperty6.Name = TEST_TAX_REG_NUM;
                    pProperty6.Value = (null == taxRegNum) ? string.Empty : taxRegNum;
                    getCustomerEntitlement.Properties[6 + properyLength] = pProperty6;

                    Property pProperty5 = new Property();
                    pProperty5.Name = TEST_PREVIOUS_SERVICE_LEVEL;
                    pProperty5.Value = (null == previousBizcareLevel)?string.Empty:previousBizcareLevel;
                    getCustomerEntitlement.Properties[5 + properyLength] = pProperty5;

                    Property pProperty4 = new Property();
                    pProperty4.Name = TEST_SERVICE_END_DATE;
                    pProperty4.Value = (null == testEndingDate) ? string.Empty : testEndingDate;
                    getCustomerEntitlement.Properties[4 + properyLength] = pProperty4;

                    Property pProperty3 = new Property();
                    pProperty3.Name = TEST_HAS_EFILE;
                    pProperty3.Value = (null == testHasEfile) ? string.Empty : testHasEfile;
                    getCustomerEntitlement.Properties[3 + properyLength] = pProperty3;

                    Property pProperty2 = new Property();
                    pProperty2.Name = TEST_EFILE_NUM_EINS;
                    pProperty2.Value = (null == testNumEINs)?string.Empty:testNumEINs;
                    getCustomerEntitlement.Properties[2+ properyLength] = pProperty2;

                    Property pProperty1 = new Property();
                    pProperty1.Name = TEST_SERVICE_START_DATE;
                    pProperty1.Value = (null == testStartDate) ? string.Empty : testStartDate;
                    getCustomerEntitlement.Properties[1 + properyLength] = pProperty1;

                    Property pProperty0 = new Property();
                    pProperty0.Name = TEST_SERVICE_LEVEL;
                    pProperty0.Value = (null == testBizcareLevel) ? string.Empty : testBizcareLevel;
                    // The service level sits at offset 0 although it is written last. The array
                    // order follows the offsets, not the order of these statements.
                    getCustomerEntitlement.Properties[0 + properyLength] = pProperty0;
                }
            }

            Property property = new Property();
            property.Name = SOFTWARE_ID_PROPERTY_NAME;
            property.Value = Sage50ActivationService.SOFTWARE_ID;
            // The fixed slots are written last, at indices below properyLength, so they never
            // overlap the test entries.
            getCustomerEntitlement.Properties[0] = property;

            Property vProperty = new Property();
            vProperty.Name = VERSION_ID_PROPERTY_NAME;
            vProperty.Value = FlavorManager.GetBuildNumber();
            getCustomerEntitlement.Properties[1] = vProperty;


            if (EntitlementDetails.PayrollOneTimeAllowance != DateTime.MinValue)
            {
                Property pProperty = new Property();
                pProperty.Name = PAYROLL_ONE_TIME_ALLOWANCE_PROPERTY_NAME;
                // Sent as a short date in the current culture, the same format
                // GetTestDate_FromRegistry produces for the registry test date.
                pProperty.Value = EntitlementDetails.PayrollOneTimeAllowance.ToShortDateString();
                getCustomerEntitlement.Properties[2] = pProperty;
            }

            return getCustomerEntitlement;
		}

		/// <summary>
		/// Does what it says on the tin
		/// </summary>
		private static LicenceServiceSoap CreateLicenseServiceSoap()
		{
            LicenceServiceSoap licSS = null;

            // A LicenseServiceURL setting is used exactly as given, with no redirect probe, and an
            // empty string still counts as set. Without it, the default URL is probed and a 301 or
            // 302 Location is used. No redirect, a WebException or an empty Location falls back to
            // the default URL. Both steps repeat on every call, so each SOAP operation and each
            // CloseSession rereads the config and, without an override, probes the network.
            string strLicensingServiceURL = GetLicenseServiceURLString();
            if (null == strLicensingServiceURL)
            {
                string ActualDestination = GetRedirectURL(LicensingServiceURL);
                if (String.IsNullOrEmpty(ActualDestination))
                    ActualDestination = LicensingServiceURL;

                licSS = new LicenceServiceSoap(ActualDestination);
            }
            else
            {
                licSS = new LicenceServiceSoap(strLicensingServiceURL);
            }

            // Attaches the SSL client certificate for the current level, taken from the cache
            // after its first successful load.
            licSS.ClientCertificates.Add(GetClientSSLCertificate());

            return licSS;
        }

        private void ProcessEntitlementResponse(string signedEntitlements)
        {
			// Reading Entitlements may build the instance first; that instance then processes the
			// signed text. Processing runs outside this method's own lock, unless the caller
			// already holds s_syncRoot, as FetchEntitlements does.
			Entitlements.ProcessEntitlements(signedEntitlements);

			lock (s_syncRoot)
			{
				// Dropping the cache makes the next reader construct a new Entitlements instance.
				s_Entitlements = null;
			}
        }

        private void ProcessSoftwareInstallationsResponse(string signedSoftwareInstallations)
        {
            // Same sequence for installations: the lazily built instance processes the signed
            // list, then the cache is dropped.
            Installations.ProcessSoftwareInstallations(signedSoftwareInstallations);

			lock (s_syncRoot)
			{
				s_Installations = null;
			}
        }


        /// <summary>
        /// This method is for internal testing use only!  For some reason, 
        /// Sage.Zenvato managed assembly cannot talk to SQLData DLL when trying to get these values, so I create a 
        /// clone method here.
        /// </summary>
        private static string GetTestDate_FromRegistry(string regDateName)
        {
            //get the key
            string strRegKey = FlavorManager.GetProductRegKey() + "Options";
            // Reads a string value from HKLM, under the product key with "Options" appended, and
            // rewrites it as a short date in the current culture. A missing value or unparseable
            // text gives String.Empty. The key must exist, and the value, if present, must be a
            // string, because GetValue's result is cast to string.
            string strTestDate = String.Empty;
            DateTime tempDate;
            using (RegistryKey bizCareKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                strTestDate = (string)bizCareKey.GetValue(regDateName);

                bizCareKey.Close();
            }

            // Example: text that parses as a date comes back in the machine's short date format,
            // while text such as "soon" becomes empty.
            if (DateTime.TryParse(strTestDate, out tempDate))
            {
                strTestDate = tempDate.ToShortDateString();
            }
            else
            {
                strTestDate = string.Empty;
            }

            return strTestDate;
        }

        /// <summary>
        /// This method is for internal testing use only!  For some reason, 
        /// Sage.Zenvato managed assembly cannot talk to SQLData DLL when trying to get these values, so I create a 
        /// clone method here.
        /// </summary>
        private static string GetTestValueName_FromRegistry(string registryName)
        {
            //get the key
            string strRegKey = FlavorManager.GetProductRegKey() + "Options";
            // Returns the raw string, or null when the value is absent; callers substitute
            // String.Empty themselves. The same key and string-type rules as
            // GetTestDate_FromRegistry apply.
            string strTestDate;
            using (RegistryKey bizCareKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                strTestDate = (string)bizCareKey.GetValue(registryName);

                bizCareKey.Close();
            }
           
            return strTestDate;
        }
        /// <summary>
        /// Accepts the registry text only if it parses, ignoring case, as a BusinessCareLevel, and
        /// returns the member's own name, so differently cased input is normalised. Missing or
        /// unparseable text gives String.Empty. Enum.TryParse also accepts numeric text, which
        /// comes back as the matching member name or, for an undefined number, as the number.
        /// </summary>
        private static string GetTestBizCareLevel_FromRegistry(string registryName)
        {
            //get the key
            string strRegKey = FlavorManager.GetProductRegKey() + "Options";
            string strTestDate;
            BusinessCareLevel bcl;
            using (RegistryKey bizCareKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                strTestDate = (string)bizCareKey.GetValue(registryName);

                bizCareKey.Close();
            }

            bool didParse = Enum.TryParse<BusinessCareLevel>(strTestDate, true, out bcl);
            if (didParse)
            {
                strTestDate = bcl.ToString();
            }
            else
            {
                strTestDate = string.Empty;
            }

            return strTestDate;
        }

        private static string GetRedirectURL(string strCommonURL)
        {
            string strNewURL = null;

            try
            {
                // Probes the URL once and returns the Location header of a 302 Found or 301 Moved
                // Permanently response. Any other status gives null.
                HttpWebRequest request = WebRequest.Create(strCommonURL) as HttpWebRequest;

                // Set method to HEAD so the page isn't redownloaded,
                // and disable the default behavior of auto-redirect
                request.Method = "HEAD";
                // With auto-redirect off, GetResponse returns the 3xx response itself instead of
                // following it, so its Location header can be read.
                request.AllowAutoRedirect = false;

                // Get the response
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                if (response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.MovedPermanently)
                {
                    // Collect the URL redirected to
                    strNewURL = response.GetResponseHeader("Location");
                }

                // Cleanup
                response.Close();
            }
            catch (System.Net.WebException exWeb)
            {
                // Recieve "Bad Request" from Activation Web Server during Automation Tests.  Suppress the message.
                HttpWebResponse errorResponse = exWeb.Response as HttpWebResponse;
                // A WebException, such as an error status, returns null so the caller uses the
                // default URL. Only 400 Bad Request goes unlogged.
                if (errorResponse == null || errorResponse.StatusCode != HttpStatusCode.BadRequest)
                    ZenvatoErrorLog.Write(0, exWeb.Message);
            }
            catch (System.Exception ex)
            {
                ZenvatoErrorLog.Write(0, ex.Message);

                // Any other exception is logged and rethrown as ServiceConnectionFailedException.
                // SOAP callers catch it in their generic handlers and report ServiceTimedOut.
                throw new ServiceConnectionFailedException(ex.Message);
            }

            return strNewURL;
        }

        /// <summary>
        /// Opens the config file at ProgramPath combined with the app config name as a mapped exe
        /// configuration, and callers treat null as having no settings. Only FileNotFoundException
        /// becomes null; other configuration errors propagate to the caller.
        /// </summary>
        public static Configuration GetWelvivioConfiguration()
        {
            Configuration config = null;
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            try
            {
                fileMap.ExeConfigFilename = System.IO.Path.Combine(ZenvatoPaths.ProgramPath, ZenvatoPaths.ZenvatoAppConfig);

                // Open the application config file as a configuration
                config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            catch (FileNotFoundException )
            {
                // WelvivioAppConfig not found, return null.
            }

            return config;
        }

        /// <summary>
        /// The licensing service URL configured in the application config, if any.
        /// </summary>
        private static string GetLicenseServiceURLString()
        {
            // Returns the LicenseServiceURL value, or null when the config, its appSettings
            // section or the key is absent.
            string licenseService = null;

            Configuration config = GetWelvivioConfiguration();
            if (null != config)
            {
                AppSettingsSection appSection = config.AppSettings;
                if (null != appSection)
                {
                    KeyValueConfigurationElement connectionStringSetting = appSection.Settings[LICENSE_SERVICE_URL_KEY];
                    if (null != connectionStringSetting)
                    {
                        licenseService = connectionStringSetting.Value;
                    }
                }
            }

            return licenseService;
        }

        private static string GetLicenseCertificateLevelString()
        {
            // Performs the same lookup for LicenseCertificateLevel and returns the raw text, which
            // ClientCertLevel compares with "1" and "2".
            string certificateLevel = null;

            Configuration config = GetWelvivioConfiguration();
            if (null != config)
            {
                AppSettingsSection appSection = config.AppSettings;
                if (null != appSection)
                {
                    KeyValueConfigurationElement connectionStringSetting = appSection.Settings[LICENSE_CERTIFICATE_LEVEL_KEY];
                    if (null != connectionStringSetting)
                    {
                        certificateLevel = connectionStringSetting.Value;
                    }
                }
            }

            return certificateLevel;
        }

        /// <summary>
        /// Wraps an active licensing session, allowing us to be smarter about when we re-use or re-open a session
        /// </summary>
        private class LicensingServiceSession : IDisposable
        {
            /// <summary>
            /// HasSessionTimedOut uses both limits: 14 minutes since LastAccessed and 29 minutes
            /// since Created. KeepSessionIDActive moves only LastAccessed, so even a busy session
            /// expires 29 minutes after it opened.
            /// </summary>
            private readonly static TimeSpan s_SOFT_SESSION_TIMEOUT = new TimeSpan(0, 14, 0); // timeout after 14 mins idle
            private readonly static TimeSpan s_HARD_SESSION_TIMEOUT = new TimeSpan(0, 29, 0); // timeout after 29 mins running

            /// <summary>
            /// The current session id
            /// </summary>
            public string SessionID { get; private set; }

            /// <summary>
            /// When this session was first created
            /// </summary>
            public DateTime Created { get { return m_Created; } private set { m_Created = value; } }
            /// <summary>
            /// MinValue marks a session that was never opened or has been closed.
            /// </summary>
            DateTime m_Created = DateTime.MinValue;

            /// <summary>
            /// When this session was last accessed by an operation that previously sent the id
            /// </summary>
            public DateTime LastAccessed { get; private set; }

            /// <summary>
            /// The serial number corresponding to this session
            /// </summary>
            public string SerialNumber { get; private set; }

            /// <summary>
            /// Default constructor initialises an expired session
            /// </summary>
            public LicensingServiceSession()
            {
                // MinValue times make HasSessionTimedOut true, and the empty ID and serial make
                // IsValid false, so the first use must open a real session.
                Created = DateTime.MinValue;
                LastAccessed = DateTime.MinValue;
                SerialNumber = string.Empty;
                SessionID = string.Empty;
            }

            /// <summary>
            /// Constructor that takes the session from the activation process
            /// </summary>
            /// <param name="request">Request used to register the customer</param>
            /// <param name="response">Licensing Service response to the request</param>
            public LicensingServiceSession(RegisterCustomerAndSoftware request, RegisterCustomerAndSoftwareResponse response)
            {
                // Opens a fresh session for the registered serial number through OpenSession. A
                // failure is logged there and leaves this object empty and invalid.
                OpenSession(request.Software.SerialNumber);
            }

            /// <summary>
            /// Keeps the session alive
            /// </summary>
            public void KeepSessionIDActive()
            {
                // Uses local time, matching the DateTime.Now comparisons in HasSessionTimedOut.
                LastAccessed = DateTime.Now;
            }

            /// <summary>
            /// Returns true if the session has timed out by virtue of idleness or running time
            /// </summary>
            public Boolean HasSessionTimedOut
            {
                get
                {
                    // Example: created at 10:00 and last used at 10:20. At 10:30 the age of 30
                    // minutes exceeds 29, so the session has timed out after only 10 idle minutes.
                    // For a closed session, Now minus MinValue is enormous, so both tests hold.
                    TimeSpan ageElapsed = DateTime.Now - Created;
                    TimeSpan timeElapsed = DateTime.Now - LastAccessed;
                    return ageElapsed > s_HARD_SESSION_TIMEOUT || timeElapsed > s_SOFT_SESSION_TIMEOUT;
                }
            }

            /// <summary>
            /// Indicates whether this session is valid for a particular serial number
            /// </summary>
            /// <param name="serialNumber">Serial number to check</param>
            /// <returns>True if this session can be used for the supplied serial number</returns>
            public Boolean IsValid(string serialNumber)
            {
                // All four conditions must hold: a session ID, a stored serial, neither timeout
                // passed, and a case-insensitive serial match, so "ab12" matches "AB12". A null
                // argument compared with a stored serial is not equal.
                return !string.IsNullOrEmpty(SessionID) && !string.IsNullOrEmpty(SerialNumber) && !HasSessionTimedOut && string.Compare(serialNumber, SerialNumber, true) == 0;
            }

            /// <summary>
            /// Indicates whether a session is valid based upon its previously stored serial number
            /// </summary>
            public Boolean IsValid()
            {
                // Checks only the ID, the stored serial and the timeouts, since the stored serial
                // always matches itself.
                return IsValid(SerialNumber);
            }

            /// <summary>
            /// Opens a session with the Licensing Service for the given serial number
            /// </summary>
            /// <param name="serialNumber">Serial number for the session</param>
            /// <returns>Any fault code returned from the call to the service</returns>
            public LicensingServiceFaultCode OpenSession(string serialNumber)
            {
                // A session still valid for this serial is reused without any service call.
                LicensingServiceFaultCode returnStatus = LicensingServiceFaultCode.None;

                if (IsValid(serialNumber))
                    return returnStatus; //Open session already.

                // Close existing session, if any
                CloseSession();

                try
                {
                    // Construct get session id request
                    GetSessionID request = new GetSessionID();
                    // ClientDateTime is captured once and later reused for Created and
                    // LastAccessed. Both timeouts therefore count from just before the request was
                    // sent.
                    request.ClientDateTime = DateTime.Now;
                    request.SerialNumber = serialNumber;
                    request.SourceID = SOURCE_ID;
                    request.SourceVersion = EnumDescriptions.GetDescription(Sage50ActivationService.ClientCertLevel);

                    // Add additional properties
                    request.AdditionalInfo = new Property[5];
                    // Five entries at fixed indices: product year, stock code derived from the
                    // serial number, software ID, first MAC address and build number.
                    request.AdditionalInfo[0] = new Property();
                    request.AdditionalInfo[0].Name = PRODUCT_YEAR_PROPERTY_NAME;
                    request.AdditionalInfo[0].Value = FlavorManager.GetMarketingProductNumber().ToString();
                    request.AdditionalInfo[1] = new Property();
                    request.AdditionalInfo[1].Name = STOCK_CODE_PROPERTY_NAME;
                    request.AdditionalInfo[1].Value = Convert.ToString(FlavorManager.GetFlavor(serialNumber));
                    request.AdditionalInfo[2] = new Property();
                    request.AdditionalInfo[2].Name = SOFTWARE_ID_PROPERTY_NAME;
                    request.AdditionalInfo[2].Value = SOFTWARE_ID;
                    request.AdditionalInfo[3] = new Property();
                    request.AdditionalInfo[3].Name = MAC_ADDRESS_PROPERTY_NAME;

                    ClientSystemInformation csi = new ClientSystemInformation();
                    request.AdditionalInfo[3].Value = csi.FirstMACAddress;
                    
                    request.AdditionalInfo[4] = new Property();
                    request.AdditionalInfo[4].Name = VERSION_ID_PROPERTY_NAME;
                    request.AdditionalInfo[4].Value = FlavorManager.GetBuildNumber();

                    // Uses the same locale rule as AddCustomerAndActivate.
                    if (Thread.CurrentThread.CurrentCulture.LCID != 0x0414)
                        request.Locale = Thread.CurrentThread.CurrentCulture.Name;
                    else
                        request.Locale = "no-NO_B";

                    // Execute get session id request.
                    GetSessionIDResponse response;
                    using (LicenceServiceSoap licenseService = CreateLicenseServiceSoap())
                    {
                        response = licenseService.GetSessionID(request);
                    }
                    // Logs only whether an ID came back, never the ID itself.
                    ZenvatoLogFile.Instance.InfoFormat(MacpacLogCategory.Macpac_SBSActivation, "GetSessionID returns {0}", String.IsNullOrEmpty(response.SessionID) ? "no session" : "a session");

                    // Process the response
                    SessionID = response.SessionID;
                    // These assignments run only after a successful call. An empty SessionID from
                    // the service still records the serial and times and returns None, but IsValid
                    // stays false.
                    SerialNumber = serialNumber;
                    LastAccessed = request.ClientDateTime;
                    Created = request.ClientDateTime;
                }
                catch (System.Web.Services.Protocols.SoapException ex)
                {
                    // On failure the fields remain as CloseSession left them, empty, so the
                    // session is invalid.
                    returnStatus = TransformSoapException(ex);

                }
                catch (System.Exception ex)
                {
                    returnStatus = LicensingServiceFaultCode.ServiceTimedOut;
                    ZenvatoErrorLog.Write(0, ex.Message);
                }

                if (returnStatus != LicensingServiceFaultCode.None)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(MacpacLogCategory.Macpac_SBSActivation, "OpenSession throws exception, the error is: {0}", returnStatus.ToString());
                }

                return returnStatus;
            }

            /// <summary>
            /// Closes an open session
            /// </summary>
            public void CloseSession()
            {
                // Without a session ID no service call is made. A failure to close at the service
                // is only logged, and the fields below are reset either way.
                if (!string.IsNullOrEmpty(SessionID))
                {
                    try
                    {
                        using (LicenceServiceSoap licenseService = Sage50ActivationService.CreateLicenseServiceSoap())
                        {
                            CloseSession closeSession = new CloseSession();
                            closeSession.SessionID = SessionID;
                            licenseService.CloseSession(closeSession);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(MacpacLogCategory.Macpac_SBSActivation, "CloseSession throws exception, the error is: {0}", ex.Message);
                    }
                }

                Created = DateTime.MinValue;
                LastAccessed = DateTime.MinValue;
                SerialNumber = string.Empty;
                SessionID = string.Empty;
            }


            // Implement IDisposable.
            private void Dispose(bool disposing)
            {
                // Only explicit disposal closes the session at the service; the finalizer path
                // makes no network call.
                if (disposing)
                {
                    CloseSession();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #region IDisposable Members

            ~LicensingServiceSession()
            {
                Dispose(false);
            }

            #endregion
        }


        /// <summary>
        /// Raised by ResetFiles after both caches are cleared, while s_syncRoot is still held.
        /// </summary>
        public static event ResetEventHandler HasBeenReset;

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private static void OnReset()
        {
            if (Sage50ActivationService.HasBeenReset != null)
            {
                Sage50ActivationService.HasBeenReset();
            }
        }




        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing the session closes it at the service when it has an ID. SessionInfo is then
        /// null, so instance methods cannot be used on a disposed service.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != SessionInfo)
                {
                    SessionInfo.Dispose();
                    SessionInfo = null;
                }
            }
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which leaves the session alone; only Dispose()
        /// closes it.
        /// </summary>
        ~Sage50ActivationService()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// PayrollOneTimeAllowance here decides whether GetCustomerEntitlementProperties reserves
        /// fixed slot 2 for the allowance.
        /// </summary>
        public EntitlementDetailsType EntitlementDetails { get; set; }
    }    
}
#pragma warning restore 1591
