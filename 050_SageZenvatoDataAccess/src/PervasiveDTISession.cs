using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Xml;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Wrapper for the subset of calls to the Pervasive DTI with which
    /// we are interested in interacting.
    /// </summary>
    public sealed class PervasiveDTISession : IDisposable
    {
        #region Constants

        /// <summary>
        /// Names are matched exactly and with case sensitivity against the product name element.
        /// Products in this list are left out of every licence check below.
        /// </summary>
        public static readonly List<string> PRIORPERVASIVE = 
            new List<string> { "Pervasive PSQL 10 Workgroup", "Pervasive PSQL 11 Workgroup", "Actian PSQL 13 Workgroup" };

        // product info ----
        // product name for Actian PSQL 15 Workgroup is "Actian Zen v15 Workgroup"
        // this value should match XML <name>...</name> for the Actian PSQL 15 product
        public const string CURRPERVASIVE = "Actian Zen v15 Workgroup";

        // license state --- value of 0 represents an "Active" license
        // license XML can have <state>aaaa</state>:
        // 0=active, 1=inactive
        public const string LICENSESTATE = "0";

        // OEM Id's ---
        // assigned to PSQL v12 reference KB: 000904756
        public const string DEFAULTOEMID = "0";
        // assigned to PSQL v13 reference KB: 000908789
        public const string OEMID = "6299";

        // product key ---
        // license XML can have <type>xxxx</type>:
        // 1=permanent, 2=subscription, 3=prepaid, 4=temporary
        public const string PERMANENTKEY = "1";
        /// <summary>
        /// Type values are compared as text to the type element, so "4" matches but "04" does not.
        /// </summary>
        public const string TEMPORARYKEY = "4";

        #endregion

        #region DTI class

        // Unmanaged DTI interface
        [SuppressUnmanagedCodeSecurity()]
        private class PervasiveDTI
        {
            // Establish this instance on an application thread before calling any other
            // routines
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvStart(UInt32 reserved);

            // Free all ressources in use by this instance
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvStop(ref UInt32 reserved);
            //                                ^-- reserved should always be zero

            // Make a Virtual Reference Client with the database engine server named by server
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvConnectServer(string server, string user, string password, out int connectionHandle);

            // disconnect a client from the server

            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvDisconnect(int connectionHandle);

            // Create a database and its DDFs
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvCreateDatabase(
                int connectionHandle,
                [MarshalAs(UnmanagedType.LPStr)]string dbName,
                [MarshalAs(UnmanagedType.LPStr)]string dictPath,
                [MarshalAs(UnmanagedType.LPStr)]string dataPath,
                UInt32 dbFlags //  always use 0 for dbFlags
                );

            // Find the data path associated with a database name.
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvGetDbDataPath(
                int connectionHandle,
                [MarshalAs(UnmanagedType.LPStr)]string dbn,
                ref UInt32 bufLength,
                [MarshalAs(UnmanagedType.LPStr)]StringBuilder buffer
                );

            // Return the number of type 1 databases
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvGetDbNamesData(int connectionHandle, ref UInt32 pCount);

            // Return the name of a selected type 1 database.
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvGetDbName(
                int connectionHandle,
                UInt32 sequence,
                ref UInt32 bufLength,
                [MarshalAs(UnmanagedType.LPStr)]StringBuilder dbName
                );


            // Destroy the internal data returned by PvGetDbNamesData
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvFreeDbNamesData(int connectionHandle);

            // Return the product and license information for a server instance
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvGetProductsInfo(
                    int connectionHandle,
                    [MarshalAs(UnmanagedType.LPStr)]StringBuilder productInfo,
                    ref UInt32 bufLength
                );

            /// <summary>
            /// A non-zero return value is turned into a DTIException by AddPervasiveKey.
            /// </summary>
            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvAddLicense(int connectionHandle, string license);

            [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
            public static extern Int16 PvDeleteLicense(int connectionHandle, string license);
            
    	};

        // Pervasive status codes relevant to PACCT's usage of  functions in W3DBAV90.dll
        private class PervasiveStatusCodes
        {
            // Success: (ie. NO_ERROR)
            public const Int16 P_OK = 0;

            // PervasiveInvalidHandle "The database engine server is no
            // longer running, or no connection exists."
            // OR
            // connection was lost for some reason
            // OR
            // server was improperly configured
            public const Int16 P_E_INVALID_HANDLE = 7001;

            // Null pointer passed to one of the routines
            public const Int16 P_E_NULL_PTR = 7002;

            // Supplied buffer is too small for the returned data
            public const Int16 P_E_BUFFER_TOO_SMALL = 7003;

            // Heap allocation failure.
            public const Int16 P_E_FAIL = 7004;

            // Invalid expression datatype "Unknown field or value type."
            public const Int16 P_E_INVALID_DATA_TYPE = 7005;

            // The supplied value (i.e. Int64 handle) is out of range
            public const Int16 P_E_OUT_OF_RANGE = 7006;

            // Invalid USAGE for the service requested (i.e. provided selection
            // is not a real selection).
            public const Int16 P_E_INVALID_SELECTION = 7007;

            // Unkown sequence value.  (i.e. need to pass a valid app props selection)
            public const Int16 P_E_INVALID_SEQUENCE = 7008;

            // Invalid service request for data being requested THIS IS THE
            // ERROR WE NEED TO CHECK FOR when checking for the existence of 
            // an old database with a type 1 directory, bad directory
            public const Int16 P_E_DATA_UNAVAILABLE = 7009;

            // Logically equivalent to P_E_INVALID_HANDLE
            // client needs to re-establish their database connection.
            // This may occur if the server we are connecting to
            // is a child and has been shut down.
            public const Int16 P_E_INVALID_CLIENT = 7010;

            // Insufficient access rights. Supplied database name
            // does not exist in the DB Directory (ie. when calling PvGetDbDataPath).
            public const Int16 P_E_ACCESS_RIGHT = 7011;

            // When calling PvCreateDatabase, the name we want to create already
            // exists within the DB Directory file.
            public const Int16 P_E_DUPLICATE_NAME = 7012;

            // Supplied object (database, file...) not found - when calling PvGetDbDataPath
            // the database name exists, but its data is physically missing.
            public const Int16 P_E_NOT_EXIST = 7013;

            // Indicates that OpenSupport is not active and Ptd Directory is not opened
            // No need to continue attempts to bind etc... just restart the server.
            public const Int16 P_E_NOT_INITED = 7014;

            // Subject file is not opened when it must be.
            public const Int16 P_E_FILE_NOT_OPEN = 7015;

            // When calling PvCreateDatabase, the target data directory is already populated with files
            public const Int16 P_E_DICTIONARY_ALREADY_EXISTS = 7016;

            // Can't delete the file as it's needed by other databases
            public const Int16 P_E_SHARED_DDF_EXIST = 7017;

            // Database name (i.e. in parameter) is invalid
            public const Int16 P_E_INVALID_NAME = 7018;

            // Attempt to add a DSN that is already present
            public const Int16 P_E_DSN_ALREADY_EXIST = 7019;

            // Attempt to modify a DSN that is not present
            public const Int16 P_E_DSN_DOES_NOT_EXIST = 7020;

            // Subject file is already open in an incompatible mode
            public const Int16 P_E_INVALID_OPEN_MODE = 7021;

            // COMM service not started ("License server not found") - restart the server.
            public const Int16 P_E_COMPONENT_NOT_LOADED = 7022;

            // When calling PvDeleteDatabase, dictionary still in use by some application
            public const Int16 P_E_DICT_IN_USE = 7023;

            // Creating/deleting/refreshing a particular kind type of database
            // is not supported.
            public const Int16 P_E_INVALID_DATABASE_TYPE = 7024;

            // buffer overflow occurred during the returning of information
            public const Int16 P_E_BUFFER_OVERFLOW = 7116;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Start a new DTI Session
        /// </summary>
        public PervasiveDTISession()
        {
            // Constructing the object starts the DTI at once. If PvStart fails, the constructor
            // throws and there is no instance to dispose.
            Start();
        }

        /// <summary>
        /// Disconnect and Terminate the PervasiveDTI for this instance
        /// </summary>
        public void Dispose()
        {
            // Disconnect runs before Stop because AssertConnected needs the session to still be
            // started. If Disconnect throws, Stop is skipped.
            if (IsConnected)
                Disconnect();

            if (IsStarted)
                Stop();

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Quick, short cut method that will look up the data path
        /// from a database name
        /// </summary>
        /// <param name="server">Server name</param>
        /// <param name="dbn">database name</param>
        /// <returns>Data path as a string</returns>
        public static string GetDataPathFromDBN(string server, string dbn)
        {
            // GetDbDataPath never returns null, so the Length check below cannot fail on null.
            string path = null;

            using ( PervasiveDTISession session = new PervasiveDTISession() )
            {
                // Connect and GetDbDataPath failures propagate after the using block has disposed
                // the session.
                session.Connect(server);
                path = session.GetDbDataPath(dbn);
            }

            // An empty path is reported as null to callers.
            if (path.Length == 0)
                path = null;

            return path;
        }


        /// <summary>
        /// Retrieve a list of the Type1 database names defined on the server this
        /// PervasiveDTISession is connected to.
        /// </summary>
        public List<string> DBNames
        {
            get
            {
                // The list is loaded once per session. After that, only CreateDBName adds to it,
                // so databases created elsewhere do not appear.
                if ( null == m_dbNames )
                {
                    m_dbNames = new List<string>();
                    LoadDbNameList(m_dbNames);
                }
                return m_dbNames;
            }
        }

        /// <summary>
        /// Retrieve a list of the Type1 database names defined on the server this
        /// PervasiveDTISession is connected to and load them into the provided 
        /// list of names.
        /// </summary>
        public void LoadDbNameList(List<string> nameList)
        {
            // Names are appended to nameList, and existing entries are not cleared, so reusing a
            // list can give duplicates.
            AssertConnected();
            // Forward Reference:  this routine doesn't return the data in 
            // quite the same way it will be pulled out - it's possible there
            // are gaps in the sequence numbers.  The data does not necessarily
            // get returned in any particular order either.
            try
            {
                // The count comes from a server-side snapshot held for this connection. The
                // finally block must release it.
                uint dbCount = GetDbNamesData();
                for (uint i = 1; i <= dbCount; i++)
                {
                    // Sequence numbers start at 1. Empty names are skipped because the sequence
                    // can have gaps.
                    string dbName = GetDbName(i);
                    if (!String.IsNullOrEmpty(dbName))
                    {
                        nameList.Add(dbName);
                    }
                }
            }
            finally
            {
                // This runs even when a lookup throws. If it also throws, its exception replaces
                // the earlier one.
                FreeDbNamesData();
            }
        }

        /// <summary>
        /// Create a new type 1 database at the specified path using the
        /// dictionary path supplied.
        /// </summary>
        /// <param name="dbName">The name of the new database.</param>
        /// <param name="dictionaryPath">The path for the Dictionary files location</param>
        public void CreateDBName(string dbName, string dictionaryPath)
        {
            AssertConnected();

            // A null dbName or dictionaryPath throws NullReferenceException here, before any call
            // to the server.
            if (dbName.Length > MAX_DBNAME_LENGTH)
                throw new ArgumentException(
                    String.Format("Specified dbName is too long, maxiumum length is {0} characters", MAX_DBNAME_LENGTH));

            if (dictionaryPath.Length > MAX_DICTIONARYPATH_LENGTH)
                throw new ArgumentException(
                    String.Format("Specified path is too long, maxiumum length is {0} characters", MAX_DICTIONARYPATH_LENGTH));

            // Only the dictionary directory is checked. Its existence is checked locally, not on
            // the server.
            DirectoryInfo dir = new DirectoryInfo(dictionaryPath);

            if (!dir.Exists)
            {
                throw new ArgumentException("Specified directory could not be found", dictionaryPath);
            }

            // An empty string is passed as the data directory.
            short statusCode = PervasiveDTI.PvCreateDatabase(
                m_connectionHandle,         // connection handle
                dbName,                     // name of database
                dictionaryPath,             // dictionary directory
                "",                         // datafile directory (input NULLable string)
                0                   // reserved flags (always 0)
                );

            if (statusCode != PervasiveStatusCodes.P_OK)
            {
                if (PervasiveStatusCodes.P_E_DUPLICATE_NAME == statusCode)
                {
                    // A duplicate name gets its own subtype so callers can tell it apart from
                    // other DTI failures.
                    throw new DuplicateDBNException(
                        "PvCreateDatabase returned P_E_DUPLICATE_NAME: " +
                        "Named database already exists on the server. "
                        );
                }
                else
                {
                    throw new DTIException(string.Format("DTI PvCreateDatabase returned error: {0}", statusCode));
                }
            }

            // The cached list is kept in step only when it has already been loaded. Otherwise the
            // next DBNames read loads it fresh.
            if (null != m_dbNames)
            {
                m_dbNames.Add(dbName);
            }
        }



        /// <summary>
        /// Get the physical data path associated with a type 1 database name.
        /// </summary>
        /// <param name="dbName">the name of the database to be looked up</param>
        /// <returns>The path provided to CreateDBName</returns>
        public string GetDbDataPath(string dbName)
        {

            string dbDataPath = string.Empty;
            AssertConnected();

            // Initial Hint buffer length.
            UInt32 bufferLength = 256;
            // The capacity matches the length hint. For a 300-character path, the retry sets the
            // capacity to 301, leaving room for the terminator.
            StringBuilder buffer = new StringBuilder(256);

            short statusCode = PervasiveDTI.PvGetDbDataPath(m_connectionHandle, dbName, ref bufferLength, buffer);

            // P_E_BUFFER_TOO_SMALL (7003) returned by PvGetDbDataPath:  
            // need to resize buffer and try again.  This should never happen given
            // our max path length, but why not handle it the "right way" anyway.
            if (PervasiveStatusCodes.P_E_BUFFER_TOO_SMALL == statusCode)
            {
                // The retry is made only once. A second "buffer too small" falls into the default
                // branch and throws.
                buffer.Capacity = Convert.ToInt32(bufferLength) + 1;
                bufferLength = (UInt32)buffer.Capacity;

                statusCode = PervasiveDTI.PvGetDbDataPath(m_connectionHandle, dbName, ref bufferLength, buffer);
            }

            switch (statusCode)
            {
                case PervasiveStatusCodes.P_OK:
                // A database whose data is missing still returns its registered path, not an
                // error.
                case PervasiveStatusCodes.P_E_NOT_EXIST:
                    {
                        dbDataPath = buffer.ToString();
                        break;
                    }

                default:
                    {
                        throw new DTIException(string.Format("DTI PvGetDbDataPath returned error: {0}", statusCode));
                    }
            } // end data path lookup status code switch

            return dbDataPath;
        }

        
        /// <summary>
        /// Start this PervasiveDTISession object (This will bind
        /// this DTI to the thread this object was created on)
        /// </summary>
        public void Start()
        {
            // A session can be started only once at a time. Start is called from the constructor,
            // so calling it again throws until Stop has run.
            if (IsStarted)
                throw new InvalidOperationException("Attempt to start a session while already started");

            // parameter reserved should always be 0
            Int16 statusCode = PervasiveDTI.PvStart(0);
            if (statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvStart returned error: {0}", statusCode));

            m_isStarted = true;
        }

        /// <summary>
        /// Connect this instance to the specified server.
        /// </summary>
        /// <param name="serverName">server to connect to -- specifing no server will connect
        /// to the local DTI instance
        /// </param>
        public void Connect(
            string serverName
            )
        {
            if (IsConnected)
                throw new InvalidOperationException("Attempt to connect to a server while already connected");
            
            
            // The handle is written through out before the status is checked. m_isConnected is set
            // only after success.
            short statusCode = PervasiveDTI.PvConnectServer(serverName, "", "", out m_connectionHandle);
            // User and password are sent as empty strings.
            if (statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvConnectServer returned error: {0}", statusCode));

            m_isConnected = true;
            
        }

        /// <summary>
        /// Return true if this instance is connected to a server
        /// </summary>
        public bool IsConnected
        {
            get { return m_isConnected; }
        }

        /// <summary>
        /// Return true if this instance has been started
        /// </summary>
        public bool IsStarted
        {
            get { return m_isStarted; }
        }

        /// <summary>
        /// Disconnect this instance from the currently connected server
        /// </summary>
        public void Disconnect()
        {
            AssertConnected();

            // If the disconnect fails, the session stays marked as connected and still holds its
            // handle.
            short statusCode = PervasiveDTI.PvDisconnect(m_connectionHandle);
            if (statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvDisconnect returned error: {0}", statusCode));

            m_connectionHandle = 0;
            m_isConnected = false;
        }

        /// <summary>
        /// Stop this instance of the DTI from running, and release
        /// all system resources held by this instance
        /// </summary>
        public void Stop()
        {
            AssertStarted();
            // m_reserved is passed by reference and is never set, so it stays 0.
            short statusCode = PervasiveDTI.PvStop(ref m_reserved);
            // On failure the session stays marked as started, so Dispose will try again.
            if (statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvStop returned error: {0}", statusCode));

            m_isStarted = false;
        }

        /// <summary>
        /// Returns true if the PKY info passed in has a Pervasive License
        /// for this product
        /// </summary>
        /// <param name="PKY_Info">XML returned from GetPervasiveLicenseInfo</param>
        /// <param name="SerialNumber">serial number used to look up the allowed user count</param>
        /// <returns></returns>
        public bool MachineHasPervasiveKey( string PKY_Info, string SerialNumber )
        {
            XmlDocument xmlPKY = new XmlDocument();
            // No resolver is set, so external entities and DTDs in the licence XML are not
            // fetched.
            xmlPKY.XmlResolver = null;
            xmlPKY.LoadXml(PKY_Info);
            XmlElement root = xmlPKY.DocumentElement;       // should get root of document
            // Products are searched at any depth under the root, not only as direct children.
            XmlNodeList mynodelist = root.GetElementsByTagName("product");

            if (null == mynodelist)
                return false;

            // 3. Iterate over each node.  Each product node can have > 0 licenses
            List<XmlNodeList> licenseList = GetPervasiveLicenses(mynodelist);

            if (null == licenseList)
                return false;
            
            foreach (XmlNodeList product in licenseList)
            {
                foreach (XmlNode license in product)
                {
                    // Every license element must have oemId, userCount, state and type children,
                    // or this throws NullReferenceException. A userCount that is not numeric makes
                    // Convert.ToInt32 throw FormatException.
                    if ( license["oemId"].InnerText == OEMID
                         && Convert.ToInt32(license["userCount"].InnerText) >= FlavorManager.GetAllowedUserCount(SerialNumber)
                         && license["state"].InnerText == LICENSESTATE 
                         && license["type"].InnerText == PERMANENTKEY  )
                
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true if there is an Active (field "state" is false) key in the
        /// PKY_info xml
        /// </summary>
        /// <param name="PKY_Info">XML returned from GetPervasiveLicenseInfo</param>
        /// <param name="oemID">OEM id the license must have</param>
        /// <param name="keyType">xx - where <type>xx</type></param>
        public bool HasActivePervasiveKey( string PKY_Info, string oemID ,   string keyType )
        {
            // The result is false when the XML has no products, or only products in
            // PRIORPERVASIVE.
            bool foundMatch = false;

            XmlDocument xmlPKY = new XmlDocument();
            xmlPKY.XmlResolver = null;
            xmlPKY.LoadXml(PKY_Info);
            XmlElement root = xmlPKY.DocumentElement;       // should get root of document
            XmlNodeList mynodelist = root.GetElementsByTagName("product");

            if ( null != mynodelist )
            {
                // 3. Iterate over each license
                List<XmlNodeList> licenseList = GetPervasiveLicenses(mynodelist);

                if ( null != licenseList )
                {
                    foreach (XmlNodeList product in licenseList)
                    {
                        foreach (XmlNode license in product)
                        {
                            // Unlike MachineHasPervasiveKey, this checks neither the user count
                            // nor a fixed OEM ID. The caller chooses both the OEM ID and the key
                            // type.
                            if (license["oemId"].InnerText == oemID
                                && license["state"].InnerText == LICENSESTATE
                                && license["type"].InnerText == keyType)
                            {
                                foundMatch = true;
                                // This break leaves only the inner loop. Later products are still
                                // scanned, but the result stays true.
                                break;
                            }
                        }
                    }
                }
            }
            return foundMatch;
        }


        /// <summary>
        /// Get a list of the Pervasive license keys in the supplied product info XML.
        /// </summary>
        public ArrayList GetPervasiveKeys(string PKY_Info)
        {
            XmlDocument xmlPKY = new XmlDocument();
            xmlPKY.XmlResolver = null;
            xmlPKY.LoadXml(PKY_Info);
            XmlElement root = xmlPKY.DocumentElement;
            XmlNodeList mynodelist = root.GetElementsByTagName("product");

            if (null == mynodelist)
                return null;

            List<XmlNodeList> licenseList = GetPervasiveLicenses(mynodelist);

            if (null == licenseList)
                return null;
         
            // The list can be empty but is not null once at least one current product exists.
            ArrayList pervasiveKeys = new ArrayList();
            foreach (XmlNodeList product in licenseList)
            {
                foreach (XmlNode license in product)
                {
                    // Keys are taken from licences with the fixed OEMID, whatever their state or
                    // type.
                    if (license["oemId"].InnerText == OEMID
                        && !String.IsNullOrEmpty(license["productKey"].InnerText))
                    {
                        pervasiveKeys.Add(license["productKey"].InnerText);
                    }
                }
            }
            return pervasiveKeys;
        }



        /// <summary>
        /// Get the product and license information installed on the server.
        /// </summary>
        /// <returns>Product info XML</returns>
        public string GetPervasiveLicenseInfo( string DataBaseName )
        {
            // connect to pervasive server
            Connect(DataBaseName);

            // Initial hint length
            StringBuilder buffer = new StringBuilder(MAX_PRODUCTINFO_LENGTH + 1);
            // The length hint starts equal to the capacity, which is 8192 plus 1 for the
            // terminator.
            UInt32 bufferLength = (UInt32)buffer.Capacity;

            // get product info from pervasive server
            Int16 statusCode = PervasiveDTI.PvGetProductsInfo(
                m_connectionHandle,
                buffer,
                ref bufferLength
                );

            // Growing the buffer is tried at most 8 times. After that, the last status decides
            // whether this throws.
            int tmr = 0;
            while (
                (PervasiveStatusCodes.P_E_BUFFER_TOO_SMALL == statusCode
                || PervasiveStatusCodes.P_E_BUFFER_OVERFLOW==statusCode)
                        && tmr < 8
                  )
            {
                // Each retry makes room for the reported length plus another 8193 characters. For
                // example, a reported 10000 gives a capacity of 18193.
                buffer.Capacity = Convert.ToInt32(bufferLength) + MAX_PRODUCTINFO_LENGTH + 1;
                bufferLength = (UInt32)buffer.Capacity;

                statusCode = PervasiveDTI.PvGetProductsInfo(
                   m_connectionHandle,
                   buffer,
                   ref bufferLength
                   );
                ++tmr;
            }

            if (statusCode != PervasiveStatusCodes.P_OK)
            {
                throw new DTIException(string.Format("DTI PvGetDbName returned error: {0}", statusCode));
            }

            string results = buffer.ToString();

            return results;
        }

        /// <summary>
        /// This returns null, not an empty list, when every product is in PRIORPERVASIVE or there
        /// are no products.
        /// </summary>
        public static List<XmlNodeList> GetPervasiveLicenses(XmlNodeList mynodelist)
        {
            List<XmlNodeList> myLicenses = null;

            foreach (XmlNode product in mynodelist)
            {
                // exclude any prior Pervasive installs from the review (e.g. v10, v11, v13)
                if (!PRIORPERVASIVE.Contains(product["name"].InnerText))
                {
                    if (null == myLicenses)
                        myLicenses = new List<XmlNodeList>();

                    // Each product must have name and licenses children, or this throws
                    // NullReferenceException. Products with no license elements still add an empty
                    // list.
                    myLicenses.Add(product["licenses"].GetElementsByTagName("license"));
                }
            }

            return myLicenses;
        }

        /// <summary>
        /// This returns null, not an empty list, when GetPervasiveLicenses finds no current
        /// product.
        /// </summary>
        public static List<XmlNode> GetPervasiveOEMList(XmlNodeList mynodelist)
        {
            List<XmlNodeList> myLicecnses=GetPervasiveLicenses(mynodelist);
            if (null == myLicecnses)
                return null;

            return GetPervasiveOEMList(myLicecnses);
        }
            /// <summary>
        /// Returns a List of all nodes that match OEMID
        /// </summary>
        /// <param name="myLicense"></param>
        /// <returns></returns>
        public static List<XmlNode> GetPervasiveOEMList(List<XmlNodeList> myLicense)
        {
            // myLicense must not be null. The overload above checks for null before calling this
            // one.
            List<XmlNode> myList = new List<XmlNode>();
            
            for (int i = 0; i < myLicense.Count; i ++ )
            {
                for (int j = 0; j < myLicense[i].Count; j++)
                {

                    XmlNodeList nodes = myLicense[i][j].ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name == "oemId" && node.InnerText.Equals(OEMID))
                        {
                            // A licence with more than one matching oemId child is added once for
                            // each match.
                            myList.Add(myLicense[i][j]);
                        }
                    }
                }
            }

            return myList;
        }

        // Read product info from a portion of xml string
        //<pervasive bitlevel="32">
        // <product>
        //   <name>Actian PSQL 13 Workgroup</name>
        //   <version>13.0</version>
        //   <bitlevel>32</bitlevel>
        //   <upgradecode />
        //   <licenses>
        //     <license>
        //        <oemId>18B8</oemId>
        //        <userCount>2</userCount>
        //        <type>1</type>
        //        <state>0</state>
        //        <sysDate>63524639296</sysDate>
        //        <expirationDate>0</expirationDate>
        //        <sequenceNumber>3</sequenceNumber>
        //        <errataText />
        //        <productKey>XXXXXX</productKey>
        //      </license>
        //  <product>

        /// <summary>
        /// Add a Pervasive license to an instance of the Pervasive server
        /// </summary>
        /// <param name="key">Pervasive license key</param>
        public void AddPervasiveKey( string key )
        {
            // A key that is null or rejected by the server surfaces as a DTIException carrying the
            // status code.
            AssertConnected();

            short statusCode = PervasiveDTI.PvAddLicense(m_connectionHandle, key);

            if (statusCode != PervasiveStatusCodes.P_OK)
            {
                throw new DTIException(string.Format("DTI PvAddLicense returned error: {0}", statusCode));
            }

        }

        /// <summary>
        /// Remove a Pervasive license from an instance of the Pervasive server
        /// </summary>
        /// <param name="key">Pervasive license key</param>
        public void RemovePervasiveKey( string key )
        {
            AssertConnected();

            short statusCode = PervasiveDTI.PvDeleteLicense(m_connectionHandle, key);
            if (statusCode != PervasiveStatusCodes.P_OK)
            {
                throw new DTIException(string.Format("DTI PvDeleteLicense returned error: {0}", statusCode));
            }
        }

        #endregion

        #region Private Methods

        // Ensure that this instance is connected to a server
        private void AssertConnected()
        {
            // Checking the started state first gives the "not started" message before "not
            // connected".
            AssertStarted();
            if (!IsConnected)
                throw new InvalidOperationException("DTI Session is not connected to a server.");
        }

        // Ensure that this instance has been started
        private void AssertStarted()
        {
            if (!IsStarted)
                throw new InvalidOperationException("DTI Session has not been started.");
        }


        /// <summary>
        /// Invokes PvGetDbNamesData on the connected server.  This
        /// function loads the server-side collection of database 
        /// names into internal state specific to the current
        /// connection.
        /// </summary>
        /// <returns>the number of Type 1 databases defined in the DB Directory.</returns>
        private uint GetDbNamesData()
        {
            UInt32 stringCount = 0;
            AssertConnected();

            // This starts the server-side name snapshot that PvGetDbName reads and
            // PvFreeDbNamesData releases.
            Int16 statusCode = PervasiveDTI.PvGetDbNamesData(m_connectionHandle, ref stringCount);

            if (statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvGetDbNamesData returned error: {0}", statusCode));

            return stringCount;
        }

        /// <summary>
        /// Get the physical name of the database.
        /// </summary>
        /// <param name="sequence">
        /// Index of desired dbname.  Sequence is 1-based, so
        /// the first database in the list is sequence number 1
        /// </param>
        /// <returns>Database name at the specified sequence number</returns>
        private string GetDbName(UInt32 sequence)
        {
            // This leaves room for the 20-character maximum name plus its terminator.
            StringBuilder dbName = new StringBuilder(MAX_DBNAME_LENGTH+1);
            UInt32 dbNameLen = (UInt32)dbName.Capacity;

            AssertConnected();

            short statusCode = PervasiveDTI.PvGetDbName(m_connectionHandle, sequence, ref dbNameLen, dbName);

            if (PervasiveStatusCodes.P_E_BUFFER_TOO_SMALL == statusCode)
            {
                // Only one retry is made with the larger buffer.
                dbName.Capacity = Convert.ToInt32(dbNameLen) + 1;
                dbNameLen = (UInt32)dbName.Capacity;
                statusCode = PervasiveDTI.PvGetDbName(m_connectionHandle, sequence, ref dbNameLen, dbName);
            }


            if ( statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvGetDbName returned error: {0}", statusCode));

            return dbName.ToString();
        }

        /// <summary>
        /// Releases the list of database names held for this connection
        /// </summary>
        private void FreeDbNamesData()
        {
            AssertConnected();

            short statusCode = PervasiveDTI.PvFreeDbNamesData(m_connectionHandle);

            if (statusCode != PervasiveStatusCodes.P_OK)
                throw new DTIException(string.Format("DTI PvFreeDbNamesData returned error: {0}", statusCode));
        }


        #endregion

        #region Data Members

        // Connection Handle
        int m_connectionHandle;

        // For internal use only.  Leaving it initialized at 0 seems to work just fine.
        private UInt32 m_reserved;

        #endregion

        #region Private fields and data members

        private bool m_isStarted;
        private bool m_isConnected;
        private List<string> m_dbNames;
        
        /// <summary>
        /// CreateDBName enforces these limits before calling the server. GetDbName also uses
        /// MAX_DBNAME_LENGTH as its first buffer size.
        /// </summary>
        private const int MAX_DBNAME_LENGTH = 20;
        private const int MAX_DATAPATH_LENGTH = 64;
        private const int MAX_DICTIONARYPATH_LENGTH = 255;

        /// <summary>
        /// This is the starting buffer size for product info, and also the step used to grow it.
        /// </summary>
        private const int MAX_PRODUCTINFO_LENGTH = 8192; // XML buffersize according to PSQL13 DTI manual (also does not include realpath size)

        #endregion
    }

    /// <summary>
    /// Exception type for application errors arising from operations
    /// performed on the Pervasive DTI
    /// </summary>
    public class DTIException : DatabaseException
    {
        /// <summary>
        /// Construct an exception thrown after invoking code on the
        /// Pervasive DTI
        /// </summary>
        /// <param name="message">Human readable description message</param>
        public DTIException(string message) : base(message) { }
    }

    /// <summary>
    /// This is thrown only by CreateDBName, when PvCreateDatabase reports that the name already
    /// exists.
    /// </summary>
    public class DuplicateDBNException : DTIException
    {   /// <summary>
        /// Construct an exception thrown after invoking code on the
        /// Pervasive DTI
        /// </summary>
        /// <param name="message">Human readable description message</param>
        public DuplicateDBNException(string message) : base(message) { }
    }
}
