using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary; 
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal; 
using Sage.Zenvato.Common;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Common.Tools;
using Microsoft.Win32;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Domain
{
    #region ApplicationCredentials
    /// <summary>
    /// Identifying information about an API client application.
    /// </summary>
    [Serializable]
    public sealed class ApplicationCredentials
    {
        private const string DEFAULT_PUBLISHER = "Unknown Publisher";

        private string m_checksumKey;
        private string m_applicationName;
        private string m_version;
        private string m_publisherName;
        private string m_signingAuthority;
        private string m_certificateHash;
        private string m_applicationChecksum;
        private string m_supplementalDescription;
        private string m_supplementalChecksum;
        private bool m_isSageOwned;

        /// <summary>
        /// Private constructor which accepts the credentials directly
        /// </summary>
        private ApplicationCredentials(string applicationName,
            string appIdProductName, string version, string publisher,
            string applicationSigningAuthority, string applicationCertificateHash,
            string applicationChecksum, bool isSageOwned)
        {
            m_applicationName = applicationName;
            m_version = version;
            m_signingAuthority = applicationSigningAuthority;
            m_certificateHash = applicationCertificateHash;
            m_applicationChecksum = applicationChecksum;
            m_publisherName = publisher;
            m_supplementalDescription = string.Empty;
            m_supplementalChecksum = string.Empty;
            this.ProductName = appIdProductName;

            // The key is computed from the fields set above, so every field it reads must be
            // assigned before this call.
            m_checksumKey = APIApplicationAccess.ComputeChecksumKey(this, null);
            m_isSageOwned = isSageOwned;

        }

        /// <summary>
        /// Parameterless constructor with no fields set.
        /// </summary>
        private ApplicationCredentials()
        {
        }

        #region Properties

        /// <summary>
        /// Recomputed whenever supplemental credentials are applied, so it reflects the latest
        /// supplemental description and checksum.
        /// </summary>
        public string ChecksumKey
        {
            get
            {
                return m_checksumKey;
            }
        }

        /// <summary>
        /// Name of the application
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return m_applicationName;
            }
        }

        /// <summary>
        /// This will be the product the client application specifies as the AppID.  This will be compared to 
        /// the ZenvatoConfiguration.ProductName value to determine the client application product type in any login scenario
        /// </summary>
        public string ProductName { get; private set; }

        /// <summary>
        /// Name of the application publisher
        /// </summary>
        public string PublisherName
        {
            get
            {
                return m_publisherName;
            }
        }

        /// <summary>
        /// Specific version of the application
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return m_version;
            }
        }

        /// <summary>
        /// Issuer of the code-signing certificate for the application
        /// </summary>
        public string ApplicationSigningAuthority
        {
            get
            {
                return m_signingAuthority;
            }
        }

        /// <summary>
        /// Hashcode of the code-signing certificate for the application
        /// </summary>
        public string ApplicationCertificateHash
        {
            get
            {
                return m_certificateHash;
            }
        }

        /// <summary>
        /// Checksum of the specific binary of the application
        /// </summary>
        public string ApplicationChecksum
        {
            get
            {
                return m_applicationChecksum;
            }
        }

        /// <summary>
        /// If supplied during login, this is a description of the supplemental data
        /// </summary>
        public string SupplementalDescription
        {
            get
            {
                return m_supplementalDescription;
            }
        }

        /// <summary>
        /// If supplied during login, this is a checksum of the object used to collect supplemental data
        /// </summary>
        public string SupplementalChecksum
        {
            get
            {
                return m_supplementalChecksum;
            }
        }

        /// <summary>
        /// Gets whether or not the application is credentialled as an application owned by the product's publisher (its credentials were used to sign it)
        /// </summary>
        public bool IsSageOwned
        {
            get { return m_isSageOwned; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Incorporates supplemental credentialling information into the main Checksum Key for APIApplicationAccess verification
        /// </summary>
        /// <remarks>This method is typically used during the login process, after the normal ApplicationCredentials are collected with
        /// the ApplicationCredentials.Collect() method, to incorporate the supplemental Credentials provided in the AuthenticationCredentials dictionary
        /// </remarks>
        /// <param name="authenticationCredentials">The user-supplied dictionary of additional credentialling objects</param>       
        public void ApplySupplementalCredentials(IDictionary<string, Object> authenticationCredentials)
        {
            // A null dictionary still recomputes the checksum key from the current fields.
            if (authenticationCredentials != null)
            {
                if (authenticationCredentials.ContainsKey("SupplementalObject"))
                {
                    object supplementalObj = authenticationCredentials["SupplementalObject"];

                    // Only serializable objects are checksummed, since BinaryFormatter would throw
                    // on anything else; a non-serializable or null object leaves the previous
                    // supplemental checksum in place.
                    if ((supplementalObj != null) && (supplementalObj.GetType().IsSerializable))
                    {
                        m_supplementalChecksum = ComputeSerializedChecksum(supplementalObj);
                    }
                }

                if (authenticationCredentials.ContainsKey("SupplementalDescription"))
                {
                    // Throws if the stored value is null, because ToString is called on it
                    // directly.
                    m_supplementalDescription = authenticationCredentials["SupplementalDescription"].ToString();
                }
            }

            // Must run after both supplemental fields are updated so the key covers them.
            m_checksumKey = APIApplicationAccess.ComputeChecksumKey(this, null);
        }

        /// <summary>
        /// Creates an ApplicationCredentials object based on executing process.  Assumes the "EXE" version of the Application has Embedded
        /// Version Resource Info with the CompanyName specified.
        /// </summary>
        /// <returns>A new ApplicationCredentials based on the data found in the current AppDomain</returns>
        public static ApplicationCredentials Collect(ApplicationIdentifierData appIdData)
        {
            // A null current AppDomain raises an explicit NullReferenceException.
            if (AppDomain.CurrentDomain == null)
            {
                throw new NullReferenceException("No executing AppDomain could be found");
            }

            string locString = string.Empty;
            string certHash = string.Empty;
            string signingAuth = string.Empty;
            string companyName = string.Empty;
            string appName = string.Empty;
            string version = string.Empty;
            string checksum = string.Empty;
            bool   isSageOwned = false;

            // Starts as the running executable; replaced below by the parent process path when
            // this process is a MAF add-in worker.
            string appExecutablePath = System.Windows.Forms.Application.ExecutablePath;

            try
            {
                companyName = System.Windows.Forms.Application.CompanyName;

                AssemblyName assemName;

				if (DoesCurrentProcessUseMAF())
				{
                    // must be in process controlled by MAF, so extract the parents application path
                    System.Diagnostics.Process parentProcess = WMIHandler.GetParentProcess(System.Diagnostics.Process.GetCurrentProcess().Id);

                    if (parentProcess != null)
                    {
                        string processPath = null;

                        try
                        {
                            // Reading MainModule can throw, for example across a bitness or
                            // permission boundary, so the process path is then looked up by id.
                            processPath = parentProcess.MainModule.FileName;
                        }
                        catch
                        {
                            processPath = WMIHandler.GetProcessExecutablePath(parentProcess.Id);
                        }

                        if (!string.IsNullOrEmpty(processPath))
                        {
                            appExecutablePath = processPath;
                            // The company name read earlier belongs to the add-in worker, not the
                            // parent, so it is cleared and refilled from the parent's file version
                            // info.
                            companyName = string.Empty;
                        }
                    }
                }

                // ReflectionOnlyLoadFrom throws for a non-.NET executable; the catch below then
                // leaves the fields empty for the file-version fallback.
                Assembly app = Assembly.ReflectionOnlyLoadFrom(appExecutablePath);
                assemName = app.GetName();

                locString = app.Location;
                appName = app.ManifestModule.Name;
                version = assemName.Version.ToString();
            }
            catch
            {
                //  Noop - Gracefully revert back to FileVersion info to supply necessary data
            }

            // Each field is filled from file version info only if the assembly metadata did not
            // supply it, so reflection values take priority.
            if (string.IsNullOrEmpty(companyName) 
                || string.IsNullOrEmpty(appName)
                || string.IsNullOrEmpty(version)
                || string.IsNullOrEmpty(locString))
            {
                try
                {
                    FileVersionInfo appFileInfo = FileVersionInfo.GetVersionInfo(appExecutablePath);

                    if (string.IsNullOrEmpty(companyName))
                    {
                        companyName = appFileInfo.CompanyName;
                    }

                    if (string.IsNullOrEmpty(appName))
                    {
                        appName = appFileInfo.OriginalFilename;
                    }

                    if (string.IsNullOrEmpty(version))
                    {
                        version = appFileInfo.FileVersion;
                    }

                    if (string.IsNullOrEmpty(locString))
                    {
                        locString = appFileInfo.FileName;
                    }
                }
                catch
                {
                    // we just won't supply version/company/app name
                }
            }     
                        
            // An unsigned file makes CreateFromSignedFile throw, leaving the hash, issuer and
            // ownership flag at their empty or false defaults.
            try
            {
                X509Certificate cert = X509Certificate.CreateFromSignedFile(locString);
                certHash = Convert.ToBase64String(cert.GetCertHash());                
                signingAuth = cert.Issuer;
                isSageOwned = SignTools.VerifyCertificateIsForSageOwnedApplication(Path.Combine(ZenvatoPaths.ProgramPath, ZenvatoPaths.s_Main_Application_Exe), locString);
            }
            catch
            {
                // no certificate for this app
            }

            // An empty publisher is replaced by a fixed constant so that it still contributes a
            // stable value to the checksum key.
            if (string.IsNullOrEmpty(companyName))
            {
                //  We require the absence of extra identifying information so supply a 
                //  constant value.
                companyName = DEFAULT_PUBLISHER;
            }

            // if an Application ID was specified, create checksum
            if (!string.IsNullOrEmpty(appIdData.ApplicationIdentifier))
            {
                // Reads and hashes the whole executable at locString; an empty locString here
                // makes the FileStream constructor throw out of Collect.
                checksum = CreateChecksum(locString);
            }
            else
            {
                // clear out version info, it will not contribute to the checksum
                version = string.Empty;
            }

            return new ApplicationCredentials(appName, appIdData.ProductName, version, companyName, signingAuth, certHash, checksum, isSageOwned);
        }

        /// <summary>
        /// Serializes a given object into a byte array, calculates the checksum value, and returns the checksum.
        /// </summary>
        internal string ComputeSerializedChecksum(Object supplementalObj)
        {
            string checksum = string.Empty;
            
            // serialize it
            using (MemoryStream memStream = new MemoryStream())
            {
                // serialize the object to a stream
                BinaryFormatter bf = new BinaryFormatter();
                // The stream position is left at the end after serializing, so it is rewound
                // before ComputeHash reads it.
                bf.Serialize(memStream, supplementalObj);
                memStream.Position = 0;

                // checksum the result
                using (MD5 md5 = System.Security.Cryptography.MD5.Create())
                {
                    checksum = System.Convert.ToBase64String(md5.ComputeHash(memStream), System.Base64FormattingOptions.None);
                }
            }
            
            return checksum;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Returns the Base64 MD5 of the file's bytes; the file is opened read-only with
        /// FileShare.Read so other readers are not blocked.
        /// </summary>
        private static string CreateChecksum(string fileName)
        {
            string checksum = string.Empty;
            using (FileStream exeStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (MD5 md5 = System.Security.Cryptography.MD5.Create())
                {
                    checksum = System.Convert.ToBase64String(md5.ComputeHash(exeStream), Base64FormattingOptions.None);
                }
            }
            return checksum;
        }

        /// <summary>
        /// Determines the host process for the current running process and compares it, if any, to Microsoft's well-known host process name for out of process add-ins.
        /// </summary>
        /// <returns>True if the process is hosted by Microsoft's well known MAF out-of-process workers.</returns>
        private static bool DoesCurrentProcessUseMAF()
        {
            bool usesMaf = false;

            Process currentAddinProcess = Process.GetCurrentProcess();
            
            // True only when the process name matches and the company name is exactly "Microsoft
            // Corporation" (case-sensitive).
            if ((currentAddinProcess.ProcessName.Equals("AddInProcess", StringComparison.InvariantCultureIgnoreCase)
                || currentAddinProcess.ProcessName.Equals("AddInProcess32", StringComparison.InvariantCultureIgnoreCase))
                && System.Windows.Forms.Application.CompanyName.Equals("Microsoft Corporation"))
            {
                usesMaf = true;
            }
            
            return usesMaf;                
        }

        #endregion

    }

    #endregion

}
