using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Sage.PEP.Logging;
using Sage.PEP.Client.Data;
using System.Threading;

namespace Sage.PEP.Client
{
    // This class is the implementation of the COM-callable IPEPClient interface
    // and exports  members to COM via the PEPClient interface, which defines
    // its API.  The public API methods are sychronized from each other 

    [ComVisible(true)]
    [Guid(Constants.PEPClient_GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(Constants.PEPClient_PROGID)]
    [ComDefaultInterface(typeof(IPEPClient))]
    public class PEPClient : IPEPClient
    {
        #region Registry Accessor Methods

        // Determine if PEP is globally stopped by reviewing registry
        public bool IsPEPGloballyDisabled()
        {
            bool disabled;
            lock (m_lockObject)
            {
                // A missing key or value reads as false, so uploads stay on unless the global
                // switch is set.
                disabled = GetRegistryBool(Microsoft.Win32.Registry.LocalMachine, Resources.REGKEY_PEP,
                    Resources.REGKEY_PEP_GLOBALDISABLE);
            }
            return disabled;
        }

        // Determine if PEP has been stopped for the current application by examining registry
        public bool IsPEPStopped()
        {
            bool disabled;
            lock (m_lockObject)
            {
                // The application ID is the value name under the app key. A server STOP_APP reply
                // sets this flag.
                disabled = GetRegistryBool(Microsoft.Win32.Registry.LocalMachine, Resources.REGKEY_PEP_APP,
                    m_pepData.ApplicationID);
            }
            return disabled;
        }

        // Globally disable PEP in registry
        public void GloballyDisablePEP()
        {
            lock (m_lockObject)
            {
                // Writes only when the key already exists. Without HKLM write access the failure
                // is only logged, and uploads stay enabled.
                SetRegistryBool(Microsoft.Win32.Registry.LocalMachine, Resources.REGKEY_PEP, Resources.REGKEY_PEP_GLOBALDISABLE, true);
            }
        }
        #endregion

        #region Other Methods

        // Set the default timeout configuration
        public void SetDefaults(uint maxUploadSize, int systemDataTimeout, int uploadTimeout)
        {
            lock (m_lockObject)
            {
                // Negative timeouts are clamped to 0; the value is in milliseconds for the SOAP
                // proxy. maxUploadSize is in KB, and 0 turns the size check off. systemDataTimeout
                // is passed through unchanged.
                if (uploadTimeout < 0)
                {
                    uploadTimeout = 0;
                }
                m_maxUploadSize = maxUploadSize;
                m_timeoutUpload = uploadTimeout;
                m_pepData.SystemTimeout = systemDataTimeout;
            }
        }

        // Test connectivity to the URL setup for Upload, returning false on any error
        public bool TestConnectivity()
        {
            bool ret;
            lock (m_lockObject)
            {
                // Passes false so that errors become a false result instead of an exception.
                ret = TestConnectivityInternal(false);
            }
            return ret;
        }
        #endregion

        #region Data Set Methods

        // Set the application ID to value of ID
        public void SetApplicationID(string appID)
        {
            lock (m_lockObject)
            {
                // Data lock once BuildXML has cached the XML, after PreviewUpload or Upload. An
                // edit afterwards would not reach the cached XML.
                if (DataIsLocked == true)
                {
                    throw new DataLockedException("Must call Reset() before modifying data.");
                }
                m_pepData.ApplicationID = appID;
            }
        }

        // Set endpoint URL to value of URL
        public void SetURL(string url)
        {
            lock (m_lockObject)
            {
                // The URL is not serialized into the upload data, so it may change while data are
                // locked.
                m_url = url;
            }
        }

        // Set first tag to value of tag
        public void SetTag1(string tag)
        {
            lock (m_lockObject)
            {
                if (DataIsLocked == true)
                {
                    throw new DataLockedException("Must call Reset() before modifying data.");
                }
                m_pepData.Tag1 = tag;
            }
        }

        // Set second tag to value of tag
        public void SetTag2(string tag)
        {
            lock (m_lockObject)
            {
                if (DataIsLocked == true)
                {
                    throw new DataLockedException("Must call Reset() before modifying data.");
                }
                m_pepData.Tag2 = tag;
            }
        }

        // Set custom environment fields from value of custom
        public void SetCustomEnvironmentFields(string[] keys, string[] values)
        {
            lock (m_lockObject)
            {
                if (DataIsLocked == true)
                {
                    throw new DataLockedException("Must call Reset() before modifying data.");
                }
                m_pepData.SetCustomEnvironmentFields(keys, values);
            }
        }

        public void AddCustomEnvironmentField(string key, string valueString)
        {
            lock (m_lockObject)
            {
                if (DataIsLocked == true)
                {
                    throw new DataLockedException("Must call Reset() before modifying data.");
                }
                m_pepData.AddCustomEnvironmentField(key, valueString);
            }
        }

        public void AddApplicationDataField(string key, string valueString)
        {
            lock (m_lockObject)
            {
                if (DataIsLocked == true)
                {
                    throw new DataLockedException("Must call Reset() before modifying data.");
                }
                m_pepData.AddApplicationDataField(key, valueString);
            }
        }

        // Generate the upload data from the data currently setup to be uploaded.  Return this data as a
        // string - empty if there are no data
        public string PreviewUpload()
        {
            string ret;
            lock (m_lockObject)
            {       
                // Monitor locks are reentrant, so calling these locking helpers while holding
                // m_lockObject does not deadlock. These checks run before BuildXML, so a disabled
                // or ID-less preview leaves the data unlocked.
                if ((IsPEPGloballyDisabled() == true) || (IsPEPStopped() == true))
                {
                    // PEP is disabled globally or is disabled for the application
                    ret = string.Empty;
                }
                else if (string.IsNullOrEmpty(m_pepData.ApplicationID) == true)
                {
                    // Must supply an application ID
                    ret = string.Empty;
                }
                else
                {
                    string uploadData = BuildXML();

                    // If data are too large, disallow uploading. Client will
                    // have to call Reset() to setup new data
                    if (ValidateDataSize(uploadData) == true)
                    {
                        ret = uploadData;
                    }
                    else
                    {
                        ret = string.Empty;
                    }
                }
            }
            return ret;
        }
        #endregion

        #region Upload

        // Perform upload and return UploadResponse enum value
        public UploadResponse Upload()
        {
            UploadResponse ret = UploadResponse.UPLOAD_OK;

            lock (m_lockObject)
            {
                // Registry switches are checked first, so a disabled application never contacts
                // the server and its data stay unlocked.
                if (IsPEPGloballyDisabled() == true)
                {
                    ret = UploadResponse.UPLOAD_GLOBAL_SHUTDOWN;
                }
                else if (IsPEPStopped() == true)
                {
                    ret = UploadResponse.UPLOAD_STOP_APP;
                }
                else
                {
                    if (string.IsNullOrEmpty(m_pepData.ApplicationID) == true)
                    {
                        throw new InvalidDataException("ApplicationID is missing");
                    }

                    // Throws InvalidDataException on a missing URL and a wrapped exception on
                    // connection failure, before any XML is built.
                    TestConnectivityInternal(true);

                    string uploadData = BuildXML();
                    // BuildXML has already cached the XML, so after this exception the data stay
                    // locked until Reset().
                    if (ValidateDataSize(uploadData) == false)
                    {
                        throw new InvalidDataException("Data size exceeds maximum");
                    }

                    PEPWebService.UploadResponse response = PEPWebService.UploadResponse.UPLOAD_OK;

                    // Perform upload and handle server response
                    try
                    {
                        PEPLogger.LogInfo(m_pepData.ApplicationID, "Uploading PEP data...");
                        PEPWebService.PEPWebService pepService = new PEPWebService.PEPWebService();
                        pepService.Url = m_url;
                        // In milliseconds: the default 10000 is 10 seconds, and it is 0 if
                        // SetDefaults got a negative value.
                        pepService.Timeout = m_timeoutUpload;           // The global proxy timeout being naughty, setting explicit timeout

                        response = pepService.UploadData(uploadData);
                        PEPLogger.LogInfo(m_pepData.ApplicationID, "Upload complete.  Response:  " + response.ToString());
                        ret = HandleWebServiceResponse(response);
                    }
                    catch (Exception ex)
                    {
                        PEPLogger.LogError(m_pepData.ApplicationID, "Upload failed: " + ex.Message);

                        // Web errors become ConnectionException, SOAP faults ServerException and
                        // all else GeneralException, each carrying its COM error code.
                        throw PEPExceptionHelper.GetWrappedException(ex);
                    }
                }
            }

            return ret;
        }
        #endregion

        #region Reset
        // Reset all data - to be called between uploads to start new data
        public void Reset()
        {
            lock (m_lockObject)
            {
                // Clearing m_uploadData unlocks the data and makes the next BuildXML serialize
                // again.
                m_pepData.Reset();
                m_uploadData = String.Empty;

            }
        }
        #endregion

        #region Data

        // Return an XML string representing the upload data - convert only once since the
        // UploadData is conceptually immutable.  There is also currently the need to XMLify
        // data twice (once to preview data and once to upload)
        private string BuildXML()
        {
            // Returns the cached XML. A failed serialization leaves the cache empty, so the next
            // call tries again.
            if (m_uploadData != string.Empty)
            {
                return m_uploadData;
            }

            try
            {
                // XmlSerializer writes UTF-8 bytes into the stream, and StreamReader reads them
                // back into a string.
                MemoryStream ms = new MemoryStream();

                XmlSerializer Serializer = new XmlSerializer(typeof(PEPData));
                using (XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8))
                {
                    Serializer.Serialize(writer, m_pepData);

                    ms.Seek(0, SeekOrigin.Begin);               // Move the current position to start of stream so string readable

                    // Explicitly release the "reader" object in the "using" so that the next line will not have a 'file locked' error
                    using (TextReader reader = new StreamReader(ms))
                    {
                        m_uploadData = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                PEPLogger.LogError(m_pepData.ApplicationID, "BuildXML failed: " + ex.Message);
                if (ex.InnerException != null)
                {
                    PEPLogger.LogError(m_pepData.ApplicationID, ex.InnerException.Message.ToString());
                }
            }

            return m_uploadData;
        }

        // Test connectivity - optionally behave differently in the successful vs the erroneous case
        private bool TestConnectivityInternal(bool throwExceptions)
        {
            bool ret = false;

            // An empty URL fails only when throwExceptions is true; otherwise the method returns
            // false without a network call.
            if (string.IsNullOrEmpty(m_url) == false)
            {
                try
                {
                    PEPWebService.PEPWebService pepService = new PEPWebService.PEPWebService();
                    pepService.Url = m_url;
                    PEPLogger.LogInfo(m_pepData.ApplicationID, "Testing connection to:  " + pepService.Url);
                    ret = pepService.TestConnection();
                }
                catch (Exception ex)
                {
                    PEPLogger.LogInfo(m_pepData.ApplicationID, "Unable to connect to server.  " + ex.Message);
                    if (throwExceptions == true)
                    {
                        throw PEPExceptionHelper.GetWrappedException(ex);
                    }
                }
            }
            else if (throwExceptions == true)
            {
                throw new InvalidDataException("URL is missing");
            }

            return ret;
        }
        #endregion

        #region Registry
        // Attempt to read a registry bool, defaulting to false on any error including key not found
        private bool GetRegistryBool(Microsoft.Win32.RegistryKey hive, string parentKey,
            string subKey)
        {
            bool ret = false;

            try
            {
                Microsoft.Win32.RegistryKey PEPkey = hive.OpenSubKey(parentKey);
                if (PEPkey != null)
                {
                    // The default 0 makes a missing value read false, and nonzero DWORDs read
                    // true. A value Convert cannot turn into a bool throws, is logged, and gives
                    // false.
                    ret = Convert.ToBoolean(PEPkey.GetValue(subKey, 0));
                }
            }
            catch (System.Exception e)
            {
                PEPLogger.LogError(m_pepData.ApplicationID, "Could not access registry: " + e.Message);
            }
            return ret;
        }

        // Attempt to write a registry bool, ignoring any error including key not found
        private void SetRegistryBool(Microsoft.Win32.RegistryKey hive, string parentKey,
            string subKey, bool value)
        {
            try
            {
                // OpenSubKey, not CreateSubKey: nothing is written if the key is absent.
                Microsoft.Win32.RegistryKey PEPkey = hive.OpenSubKey(parentKey, true);
                if (PEPkey != null)
                {
                    // The bool is converted to 1 or 0 for the DWORD.
                    PEPkey.SetValue(subKey, value, Microsoft.Win32.RegistryValueKind.DWord);
                }
            }
            catch (Exception e)
            {
                PEPLogger.LogError(m_pepData.ApplicationID, "Could not access registry: " + e.Message);
            }
        }

        #endregion

        #region Helpers

        // Handle web service response
        private UploadResponse HandleWebServiceResponse(PEPWebService.UploadResponse serviceResponse)
        {
            UploadResponse ret = UploadResponse.UPLOAD_OK;

            // STOP_APP and GLOBAL_SHUTDOWN replies are written to HKLM (when the key exists), so
            // later calls return early without uploading. Unlisted replies map to OK.
            switch (serviceResponse)
            {
                case PEPWebService.UploadResponse.UPLOAD_GLOBAL_SHUTDOWN:
                    PEPLogger.LogInfo(m_pepData.ApplicationID, "Globally disabling PEP");
                    GloballyDisablePEP();
                    ret = UploadResponse.UPLOAD_GLOBAL_SHUTDOWN;
                    break;
                case PEPWebService.UploadResponse.UPLOAD_STOP_APP:
                    PEPLogger.LogInfo(m_pepData.ApplicationID, "Stopping PEP for current application");
                    SetRegistryBool(Microsoft.Win32.Registry.LocalMachine, Resources.REGKEY_PEP_APP,
                        m_pepData.ApplicationID, true);
                    ret = UploadResponse.UPLOAD_STOP_APP;
                    break;
                case PEPWebService.UploadResponse.UPLOAD_INVALID_FORMAT:
                    ret = UploadResponse.UPLOAD_INVALID_FORMAT;
                    break;
                case PEPWebService.UploadResponse.UPLOAD_INVALID_APP:
                    ret = UploadResponse.UPLOAD_INVALID_APP;
                    break;
                case PEPWebService.UploadResponse.UPLOAD_DATABASE_ERROR:
                    ret = UploadResponse.UPLOAD_DATABASE_ERROR;
                    break;
                default:        // OK
                    ret = UploadResponse.UPLOAD_OK;
                    break;
            }

            return ret;
        }
        #endregion

        #region Validation

        // Verifiy the data in the string are less than or equal to the allocated upload size
        private bool ValidateDataSize(string data)
        {
            // If max size is undefined (0), then class is handling upload size
            if (m_maxUploadSize == 0)
            {
                return true;
            }

            // Beware type conversion
            decimal  size = data.Length;            // strlen() in chars (not bytes)
            // Assumes two bytes per char. Example: 524,288 chars is 1,048,576 bytes, or 1024 KB,
            // which passes the default limit; 524,289 chars gives 1024.002 KB and fails. Decimal
            // keeps the fraction.
            size *= 2;                              // Size in bytes is twice char length
            size /= 1024;                           // Size in KB

            PEPLogger.LogInfo(m_pepData.ApplicationID, string.Format("Data size is: {0} kb", size));

            return size <= m_maxUploadSize;
        }
        #endregion

        #region Fields

        PEPData m_pepData = new PEPData();      // Internal data store used for PEP
        string m_uploadData = string.Empty;     // XMLized form of PEP data used for upload
        string m_url = string.Empty;            // URL for upload web service
        int m_timeoutUpload = 10000;            // Upload uses a default of 10000 = 10 seconds
        uint m_maxUploadSize = 1024;            // Default max size of upload in KB = 1MB

        /// <summary>
        /// All public methods lock this object, so calls from several threads on one client
        /// instance run one at a time.
        /// </summary>
        object m_lockObject = new object();     // Object for which we acquire a lock

        #endregion

        #region Properties
        private bool DataIsLocked
        {
            get
            {
                // Non-empty cached XML is the lock flag; Reset() clears it.
                return (string.IsNullOrEmpty(m_uploadData) == false);
            }
        }
        #endregion
    }
}
