/*
 * Holds the key data model and the key vaults that store it. A caller builds a
 * KeyVaultConfiguration subclass, which is either in-memory dictionaries, an XML file name, or a
 * DbConfiguration for Pervasive or MS SQL. KeyVaultFactory.CreateKeyVault then switches on its
 * VaultType to build KeyVaultMem, KeyVaultFile or KeyVaultSQL. KeyVaultMem keeps keys in a
 * dictionary by KeyID plus a map from category to current DEK, hands out copies of stored keys,
 * and asks IMasterKeys about master key IDs. KeyVaultFile loads that state through its adapter
 * when created and writes it back in EndUpdate. KeyVaultSQLAdapter and its two subclasses supply
 * connections and SQL text.
 */
using Sage.Framework.KMS.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
namespace Sage.Framework.KMS
{
    /// <summary>
    /// Public entry point for obtaining blank IKeyData from outside the assembly. Each call returns
    /// a new KeyData whose KeyID, CategoryID and ParentKeyID are all INVALID_ID.
    /// </summary>
    public sealed class KeyDataFactory : IKeyDataFactory
    {
        #region IKeyDataFactory Members

        public IKeyData CreateKeyData()
        {
            return new KeyData();
        }

        #endregion
    }
    /// <summary>
    /// Plain holder pairing a key ID with key and IV bytes; it has no behaviour of its own.
    /// </summary>
    internal class DecryptedKey
    {
        internal int KeyId
        {
            get;
            set;
        }

        internal byte[] Key
        {
            get;
            set;
        }

        internal byte[] IV
        {
            get;
            set;
        }
          

    }
    /// <summary>
    /// Mutable key record. The Key, IV and CheckValue setters keep the caller's arrays by
    /// reference, so only Duplicate produces independent copies.
    /// </summary>
    internal class KeyData : IKeyData
    {
        /// <summary>
        /// Both constants are 0, so a newly constructed KeyData reports IsAMasterKey as true until
        /// CategoryID is set to a non-zero value.
        /// </summary>
        internal const int MASTER_CATEGORYID = 0;  //special identifier for a Master Key
        internal const int INVALID_ID = 0;         //special identifier for an unknown KEY

        private int m_keyID;
        private int m_categoryID;
        private byte[] m_key;
        private byte[] m_iv;
        private byte[] m_checkValue;
        private int m_parentKeyID;
        private DateTime m_creationDate;

        internal KeyData()
        {
            m_keyID = INVALID_ID;
            m_categoryID = INVALID_ID;
            m_parentKeyID = INVALID_ID;
        }

        /// <summary>
        /// For a byte array, Clone yields a full independent copy. Null stays null, so Duplicate
        /// leaves unset fields unset.
        /// </summary>
        private byte[] CloneByteArray(byte[] src)
        {
            if (src == null)
            {
                return null;
            }

            return (byte[])src.Clone();
        }

        #region IKeyData Members

        /// <summary>
        /// Copies every field into a new KeyData and clones the three arrays. This lets a vault
        /// hand out results that callers may change without touching the stored keys.
        /// </summary>
        public IKeyData Duplicate()
        {
            KeyData theClone = new KeyData();

            theClone.KeyID = this.KeyID;
            theClone.CategoryID = this.CategoryID;
            theClone.ParentKeyID = this.ParentKeyID;
            theClone.Key = CloneByteArray(this.Key);
            theClone.IV = CloneByteArray(this.IV);
            theClone.CheckValue = CloneByteArray(this.CheckValue);
            theClone.CreationDate = this.CreationDate;

            return theClone;
        }

        public bool IsAMasterKey
        {
            get
            {
                return (CategoryID == MASTER_CATEGORYID);
            }
        }


        public int KeyID
        {
            get { return m_keyID; }
            set { m_keyID = value; }
        }
        
        public int CategoryID
        {
            get { return m_categoryID; }
            set { m_categoryID = value; }
        }

        public byte[] Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public byte[] IV
        {
            get { return m_iv; }
            set { m_iv = value; }
        }

        public byte[] CheckValue
        {
            get { return m_checkValue; }
            set { m_checkValue = value; }
        }

        public int  ParentKeyID
        {
            get { return m_parentKeyID; }
            set { m_parentKeyID = value; }
        }
        public DateTime CreationDate
        {
            get { return m_creationDate; }
            set { m_creationDate = value; }
        }
        #endregion

        #region Internal Methods
       
        /// <summary>
        /// Wrapper for the constructor that allows Key Vaults to construct new IKeyData objects generically
        /// </summary>
        /// <returns></returns>
        internal IKeyData CreateNew()
        {
            return new KeyData();
        }

        /// <summary>
        /// Checks whether the current key is valid or has been tampered with by matching the VALUE hash with the CheckValue hash
        /// </summary>
        /// <returns>True if the check matches, false otherwise</returns>
        internal bool Validate()
        {
            bool result = false;

            // VerifyHash recomputes the hash of Key followed by IV the same way FillDefaults did
            // and compares it with CheckValue. Key and IV must be non-null because the two-array
            // CreateHash reads both lengths. A null CheckValue, or one shorter than the hash,
            // throws instead of returning false.
            result = HashProvider.VerifyHash(Key, IV, CheckValue);

            return result;
        }

        /// <summary>
        /// Must run after Key and IV are set. CheckValue is the SHA-512 of Key then IV, truncated
        /// to their combined length: a 16-byte key and 16-byte IV form a 32-byte buffer whose
        /// 64-byte hash is cut to its first 32 bytes. CreationDate uses local time.
        /// </summary>
        internal void FillDefaults()
        {
            this.CheckValue = HashProvider.CreateHash(Key, IV);
            this.CreationDate = DateTime.Now;            
        }
        #endregion
    } //KeyData

    /// <summary>
    /// Base of all vault settings. The internal constructor means only classes in this assembly can
    /// derive from it. Each subclass sets VaultType, which KeyVaultFactory uses to pick both the
    /// cast and the vault class.
    /// </summary>
    abstract public class KeyVaultConfiguration
    {
        internal KeyVaultConfiguration(KeyVaultType type, IMasterKeys masterKeyList, List<int> categoryList)
        {
            VaultType = type;
            MasterKeys = masterKeyList;
            Categories = categoryList;
        }

        internal KeyVaultType VaultType
        {
            get;
            set;
        }

        internal IMasterKeys MasterKeys
        {
            get;
            set;
        }

        internal List<int> Categories
        {
            get;
            set;
        }
    }
    /// <summary>
    /// The two dictionaries pass to KeyVaultMem as they are, so the vault reads and changes the
    /// caller's instances. DEKs maps category ID to key ID; keys maps key ID to key data.
    /// </summary>
    public sealed class KeyVaultMemConfiguration : KeyVaultConfiguration
    {
        public KeyVaultMemConfiguration(IMasterKeys masterKeys, List<int> categoryList,
                                 Dictionary<int, int> currentDEKList,
                                 Dictionary<int, IKeyData> keyList)
            : base(KeyVaultType.Memory, masterKeys, categoryList)
        {
            DEKs = currentDEKList;
            keys = keyList;
        }

        internal Dictionary<int, int> DEKs
        {
            get;
            set;
        }

        internal Dictionary<int, IKeyData> keys
        {
            get;
            set;
        }
    }

    public sealed class KeyVaultXMLFileConfiguration : KeyVaultConfiguration
    {
        public KeyVaultXMLFileConfiguration(IMasterKeys masterKeys, List<int> categoryList, string theFile)
            : base(KeyVaultType.XMLFile, masterKeys, categoryList)
        {
            FileName = theFile;
        }

        internal string FileName
        {
            get;
            set;
        }
    }

    
    /// <summary>
    /// VaultType is taken from the DbConfiguration, so the factory picks Pervasive or MSSQL
    /// handling from the database settings.
    /// </summary>
    public sealed class KeyVaultSQLConfiguration : KeyVaultConfiguration
    {
        public KeyVaultSQLConfiguration(IMasterKeys masterKeys, List<int> categoryList, DbConfiguration theConfig)
            : base(theConfig.VaultType, masterKeys, categoryList)
        {
            DBConfig = theConfig;
        }

        internal DbConfiguration DBConfig
        {
            get;
            set;
        }
    }

    abstract public class DbConfiguration
    {
        internal abstract KeyVaultSQLAdapter CreateAdapter();
        internal abstract string CreateConnectionString(string server, string dbName, string id, string password, string additionalPart);
        internal DbConfiguration(KeyVaultType type, string connString)
        {
            ConnectionString = connString;
            VaultType = type;
        }

        /// <summary>
        /// Calls the abstract CreateConnectionString from the base constructor. The override runs
        /// before the derived constructor body, so overrides must depend only on their arguments,
        /// as both shown ones do.
        /// </summary>
        internal DbConfiguration(KeyVaultType type, string server, string dbName, string id, string password, string additionalPart)
        {
            ConnectionString = CreateConnectionString(server, dbName, id, password, additionalPart);
            VaultType = type;
        }

        internal string ConnectionString
        {
            get;
            set;
        }

        internal KeyVaultType VaultType
        {
            get;
            set;
        }
    }
    public sealed class PervasiveDbConfiguration : DbConfiguration
    {
        public PervasiveDbConfiguration(string connString)
            : base(KeyVaultType.Pervasive, connString)
        {
        }

        public PervasiveDbConfiguration(string server, string dbName, string id, string password, string additionalPart)
            : base(KeyVaultType.Pervasive, server, dbName, id, password, additionalPart)
        {
        }

        internal override string CreateConnectionString(string server, string dbName, string id, string password, string additionalPart)
        {
            // Produces, for example, Server=s;DBQ=d;UID=u;PWD=p; followed by additionalPart, which
            // is appended as given.
            return string.Format("Server={0};DBQ={1};UID={2};PWD={3};{4}", server, dbName, id, password, additionalPart);
        }

        internal override KeyVaultSQLAdapter CreateAdapter()
        {
            return new KeyVaultPervasiveAdapter(ConnectionString);
        }
    }

    public sealed class MsSqlDbConfiguration : DbConfiguration
    {
        public MsSqlDbConfiguration(string connString)
            : base(KeyVaultType.MSSQL, connString)
        {
        }

        /// <summary>
        /// Uses the private three-argument builder, which asks for Windows integrated login through
        /// Trusted_Connection=yes instead of a user ID and password.
        /// </summary>
        public MsSqlDbConfiguration(string server, string dbName, string additionalPart)
            : base(KeyVaultType.MSSQL, CreateConnectionString(server, dbName, additionalPart))
        {
        }

        public MsSqlDbConfiguration(string server, string dbName, string id, string password, string additionalPart)
            : base(KeyVaultType.MSSQL, server, dbName, id, password, additionalPart)
        { 
        }

        private static string CreateConnectionString(string server, string dbName, string additionalPart)
        {
            return string.Format("Server={0};Database={1};Trusted_Connection=yes;Persist Security Info=false;{2}", server, dbName, additionalPart);
        }

        internal override string CreateConnectionString(string server, string dbName, string id, string password, string additionalPart)
        {
            // Explicit SQL Server login: Trusted_Connection=False makes the driver use the given
            // User ID and Password.
            return string.Format("Server={0};Database={1};User ID={2};Password={3};Trusted_Connection=False;{4}", server, dbName, id, password, additionalPart);
        }

        internal override KeyVaultSQLAdapter CreateAdapter()
        {
            return new KeyVaultMSSqlAdapter(ConnectionString);
        }
    }

    internal class KeyVaultFactory
    {
        /// <summary>
        /// Pervasive and MSSQL share one branch because KeyVaultSQL takes whichever adapter the
        /// DbConfiguration creates. The casts expect the configuration's class to match its
        /// VaultType, which each public configuration constructor sets consistently. Any other type
        /// throws KMSKeyVaultException.
        /// </summary>
        internal static IKeyVault CreateKeyVault(KeyVaultConfiguration newCOnfig)
        {
            IKeyVault theVault = null;

            switch (newCOnfig.VaultType)
            {
                case KeyVaultType.Memory:
                    KeyVaultMemConfiguration memConfig= (KeyVaultMemConfiguration) newCOnfig;
                    theVault = new KeyVaultMem(memConfig.MasterKeys, memConfig.Categories, memConfig.DEKs, memConfig.keys);
                    break;
                case KeyVaultType.XMLFile:
                    KeyVaultXMLFileConfiguration xmlConfig=(KeyVaultXMLFileConfiguration) newCOnfig;
                    KeyVaultXMLFileAdapter xmlAdapter = new KeyVaultXMLFileAdapter(xmlConfig.FileName);
                    // The XML file is read once, inside CreateInstance, before the vault exists.
                    theVault = KeyVaultFile.CreateInstance(xmlConfig.MasterKeys, xmlConfig.Categories, xmlAdapter);
                    break;
                case KeyVaultType.Pervasive:
                case KeyVaultType.MSSQL:
                    KeyVaultSQLConfiguration dbConfig = (KeyVaultSQLConfiguration)newCOnfig;
                    theVault = new KeyVaultSQL(dbConfig.MasterKeys,dbConfig.Categories, dbConfig.DBConfig.CreateAdapter());
                    break;                            
                default:
                    throw new KMSKeyVaultException("Unknown KeyVaultConfiguration", null);
            }
            
            return theVault;
        }
    }

    /// <summary>
    /// In-memory vault that works directly on the dictionaries it is given. Master keys are never
    /// looked up in m_keyList; they are fetched from IMasterKeys by ID.
    /// </summary>
    internal class KeyVaultMem : IKeyVault
    {
        IMasterKeys m_masterKeys;
        private List<int> m_categoryList;
        private Dictionary<int, int> m_currentDEKList;
        private Dictionary<int, IKeyData> m_keyList;
        /// <summary>
        /// Highest key ID handed out so far. It stays 0 until the first GenerateNextKeyID call
        /// seeds it.
        /// </summary>
        int m_currentMaxID;
        internal KeyVaultMem(IMasterKeys masterKeys, List<int> categoryList,
                            Dictionary<int, int> currentDEKList, 
                            Dictionary<int, IKeyData > keyList)
        {
            m_masterKeys = masterKeys;
            m_categoryList = categoryList;
            m_currentDEKList = currentDEKList;
            // Rejects null entries up front so later lookups can rely on every stored value being
            // non-null. currentDEKList is not checked against the key list.
            ValidateKeyList(keyList);
            m_keyList = keyList;
        }


#region IKeyVault Members

        /// <summary>
        /// Fails in two distinct ways: a category that is not in the configured list, and a known
        /// category that has no current DEK yet. Otherwise it returns a copy of the key through
        /// GetKey.
        /// </summary>
        public virtual IKeyData GetDEKByCategory(int categoryID)
        {
            if (!m_categoryList.Contains(categoryID))
            {
                throw new KMSCategoryNotFoundException(categoryID);
            }
            
            if (!m_currentDEKList.ContainsKey(categoryID))
            {
                throw new KMSCurrentDEKNotFoundException(categoryID);
            }

            return GetKey(m_currentDEKList[categoryID]);
        }

        public virtual IKeyData GetKey(int keyID)
        {
            IKeyData result = null;

            if (m_masterKeys.IsAMasterKey(keyID))
            {
                try
                {
                    result = m_masterKeys.GetKey(keyID);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    // An out-of-range master key ID is reported as unsupported rather than as not
                    // found.
                    throw new KMSMKeyNotSupportedException(ex.Message, ex);                    
                }
                //The IMasterKey implementation is supposed to handle this
                //but it is possible to return null if not. In this case we just
                //throw an exception indicating that the key was not found
                if (result == null || result.KeyID != keyID)
                {
                    throw new KMSMasterKeyNotFoundException(keyID);
                }
            }
            else
            {
                // The KeyID comparison below also rejects a stored entry whose own KeyID differs
                // from the dictionary key it is stored under.
                if (m_keyList.ContainsKey(keyID))
                {
                    result = m_keyList[keyID];
                }

                //The internal list is not supposed to return null ever, if it does, 
                //we just throw an exception
                if (result == null || result.KeyID != keyID)
                {
                    throw new KMSKeyNotFoundException(keyID);
                }
            }
            // Returns a copy so that changes made by the caller never reach the stored key.
            return result.Duplicate();
        }

        public virtual int CurrentMasterKeyId
        {
            get 
            {
                return m_masterKeys.CurrentVersion;
            }
        }
        /// <summary>
        /// Seeds the counter lazily with the larger of FirstAvailableKeyId and every stored KeyID,
        /// then increments it and skips IDs that IMasterKeys claims. For example,
        /// FirstAvailableKeyId 100 with stored keys 101 and 150 gives 151, or 152 if 151 is a
        /// master key. The scan repeats on each call while the counter is 0 or below.
        /// </summary>
        private int GenerateNextKeyID()
        {
            if (m_currentMaxID <= 0)
            {
                int max = m_masterKeys.FirstAvailableKeyId;                    

                foreach (IKeyData item in m_keyList.Values)
                {
                    if (item.KeyID > max)
                    {
                        max = item.KeyID;                        
                    }
                }
                m_currentMaxID = max;
            }
            m_currentMaxID++;
            while (m_masterKeys.IsAMasterKey(m_currentMaxID))
            {
                m_currentMaxID++;
            }
            return m_currentMaxID;
        }

        /// <summary>
        /// keyData must be a KeyData, such as one from CreateBlankDEKData. Any other IKeyData
        /// becomes null here and fails on the next line. The check value is computed before the ID
        /// is assigned, so it covers only Key and IV. The object passed in is stored itself, not a
        /// copy, so the caller's reference receives the new KeyID and stays linked to the stored
        /// key. A KeyID already in the dictionary makes Add throw.
        /// </summary>
        public virtual void InsertKey(IKeyData keyData)
        {
            KeyData newKey = keyData as KeyData;
            newKey.FillDefaults();
            newKey.KeyID= GenerateNextKeyID();
            m_keyList.Add(newKey.KeyID, newKey); 
        }

        /// <summary>
        /// Adds or replaces a category's current DEK without checking that the category is
        /// configured or that the key exists. GetAllDEKs later indexes m_keyList with this ID.
        /// </summary>
        public virtual void SetCurrentDEK(int categoryID, int keyID)
        {
            if (m_currentDEKList.ContainsKey(categoryID))
            {
                m_currentDEKList[categoryID] = keyID;
            }
            else
            {
                m_currentDEKList.Add(categoryID, keyID);
            }
        }

        /// <summary>
        /// Results are keyed by each stored key's own CategoryID, not by the category key in
        /// m_currentDEKList. A DEK ID missing from m_keyList throws KeyNotFoundException.
        /// </summary>
        public virtual Dictionary<int, IKeyData> GetAllDEKs()
        {
            Dictionary<int, IKeyData> result = new Dictionary<int, IKeyData>();
            foreach (int keyID in m_currentDEKList.Values)
            {
                IKeyData theData = m_keyList[keyID];
                result.Add(theData.CategoryID, theData.Duplicate());
            }            
            return result;
        }

        public virtual Dictionary<int, IKeyData> GetAllKeys()
        {
            Dictionary<int, IKeyData> result = new Dictionary<int, IKeyData>();
            foreach (IKeyData theData in m_keyList.Values)
            {
                result.Add(theData.KeyID, theData.Duplicate());
            }
            return result;
        }
        /// <summary>
        /// Returns the live list, so changes by the caller alter which categories GetDEKByCategory
        /// accepts.
        /// </summary>
        public virtual List<int> Categories
        {
            get
            {
                return m_categoryList;
            }
        }
#endregion
        private static void ValidateKeyList(Dictionary<int, IKeyData> keyList)
        {
            foreach (IKeyData data in keyList.Values)
            {
                if (data == null)
                {
                    throw new KMSMemVaultDataException("Key list contains null element.", null);
                }
            }
        }

        public virtual IKeyData CreateBlankDEKData()
        {
            return new KeyData();
        }

        /// <summary>
        /// A blank key that records the current master key version as its ParentKeyID.
        /// </summary>
        public virtual IKeyData CreateBlankKEKData()
        {
            IKeyData result = CreateBlankDEKData();
            result.ParentKeyID = m_masterKeys.CurrentVersion;
            return result;
        }

        /// <summary>
        /// Nothing is buffered in memory, so the update bracket has no effect here; KeyVaultFile
        /// overrides EndUpdate to persist.
        /// </summary>
        public virtual void BeginUpdate()
        {
            //Noop
        }

        public virtual void EndUpdate()
        {
            //Noop
        }
    }

    /// <summary>
    /// Adds persistence to KeyVaultMem. Changes stay in memory and reach the adapter only when
    /// EndUpdate runs, so skipping EndUpdate leaves them unwritten.
    /// </summary>
    internal sealed class KeyVaultFile : KeyVaultMem
    {
        KeyVaultFileAdapter m_adapter;
        internal KeyVaultFile(IMasterKeys masterKeys, List<int> categoryList, 
                    Dictionary<int, int> currentDEKList, 
                    Dictionary<int, IKeyData > keyList, KeyVaultFileAdapter adapter) 
                :base(masterKeys, categoryList, currentDEKList, keyList)
        {
            m_adapter = adapter;
         }

        /// <summary>
        /// Reads both maps through the adapter before construction because the base constructor
        /// needs them. ValidateKeyList then runs on what the file held.
        /// </summary>
        internal static KeyVaultFile CreateInstance(IMasterKeys masterKeys, List<int> categoryList,
                                            KeyVaultFileAdapter adapter)
        {
            Dictionary<int, int> currentDEKList;
            Dictionary<int, IKeyData> keyList;
            adapter.ReadFile(out currentDEKList, out keyList);
            return new KeyVaultFile(masterKeys, categoryList, currentDEKList, keyList, adapter);            
        }
        public override void InsertKey(IKeyData keyData)
        {
            base.InsertKey(keyData);            
        }

        public override void SetCurrentDEK(int category, int keyID)
        {
            base.SetCurrentDEK(category, keyID);
        }


        public override void BeginUpdate()
        {
            //Noop
        }
        /// <summary>
        /// Rebuilds the category-to-key map from the DEKs' own CategoryID values. It then passes
        /// that map and copies of all keys to WriteFile in one call.
        /// </summary>
        public override void EndUpdate()
        {
            Dictionary<int, int> dekList = new Dictionary<int, int>(); 
            foreach(IKeyData key in GetAllDEKs().Values)
            {
                dekList.Add(key.CategoryID, key.KeyID);
            }
            m_adapter.WriteFile(dekList, GetAllKeys());
            
        }
    }

    /// <summary>
    /// Base for the database adapters. It holds the connection string and builds SQL text and
    /// command parameters from the table and column constants. Subclasses supply an open connection
    /// and an identity query, and may change the parameter syntax.
    /// </summary>
    abstract internal class KeyVaultSQLAdapter
    {
        #region Constants for the Table names and Field names
        internal const string TBL_KEY = "KMSKey";
        internal const string TBL_CURRENTDEK = "KMSDEK";
        internal const string FLD_KEYID = "KeyID";
        internal const string FLD_CATEGORYID = "CategoryID";
        internal const string FLD_KEY = "KeyValue";
        internal const string FLD_IV = "IVValue";
        internal const string FLD_CHECKVALUE = "CheckValue";
        internal const string FLD_PARENTKEYID = "ParentKeyID";
        internal const string FLD_CREATIONDATE = "CreationDate";
        /// <summary>
        /// Parameter name used by the load queries, which filter on a single ID value.
        /// </summary>
        internal const string PARAM_ID = "ID";
        #endregion
        protected string m_connectionString = string.Empty;
        internal abstract IDbConnection GetConnection();
        
        internal KeyVaultSQLAdapter(string connString)
        {
            m_connectionString = connString;
        }

        #region Helper Methods for Command objects
        /// <summary>
        /// Adds the parameter to cmd.Parameters as a side effect. With the Pervasive adapter's
        /// positional markers, the order of these calls must match the order of the placeholders in
        /// the SQL.
        /// </summary>
        internal virtual IDbDataParameter CreateCommandParameter(IDbCommand cmd, string parmName, DbType parmType)
        {
            IDbDataParameter result = cmd.CreateParameter();
            result.DbType = parmType;
            result.ParameterName = parmName;

            cmd.Parameters.Add(result);
            return result;
        }

        internal virtual void AddIntParameter(IDbCommand cmd, string parmName, int value)
        {
            IDbDataParameter theParm = CreateCommandParameter(cmd, parmName, System.Data.DbType.Int32);            
            theParm.Value = value;
        }

        /// <summary>
        /// A null date is stored as DBNull, so the column receives SQL NULL.
        /// </summary>
        internal virtual void AddDateParameter(IDbCommand cmd, string parmName, Nullable<DateTime> value)
        {
            IDbDataParameter theParm = CreateCommandParameter(cmd, parmName, System.Data.DbType.DateTime);

            if (!value.HasValue)
            {
                theParm.Value = DBNull.Value;
            }
            else
            {
                theParm.Value = value;
            }
        }

        /// <summary>
        /// A null array becomes DBNull, so an unset Key, IV or CheckValue is written as SQL NULL.
        /// </summary>
        internal virtual void AddBinaryParameter(IDbCommand cmd, string parmName, byte[] value)
        {
            IDbDataParameter theParm = CreateCommandParameter(cmd, parmName, System.Data.DbType.Binary);
            if (value == null)
            {
                theParm.Value = DBNull.Value;
            }
            else
            { 
                theParm.Value = value;
            }
        }

        /// <summary>
        /// Query text each database uses to read back the last generated identity value.
        /// </summary>
        internal abstract string LastIDSQL { get; }

        #endregion
        internal virtual string DelimitIdentifier(string identifier)
        {
            // Double quotes are the standard SQL delimited-identifier form, so names are matched
            // as written.
            return String.Format("\"{0}\"", identifier);
        }

        internal virtual string FormatParameterName(string name)
        {
            return "@" + name;
        }

        /// <summary>
        /// The Conditional attribute makes the compiler drop calls to this method unless DEBUG is
        /// defined where the call is compiled.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        internal virtual void CleanTables()
        {
            //As we cannot delete these tables in a script they must be removed directly
            //via the KMS API.  We do this if the code is build in DEBUG mode
            using (IDbConnection cn = GetConnection())
            {
                IDbCommand cmd0 = cn.CreateCommand();
                cmd0.CommandText = "TRunCATE TABLE " + TBL_KEY;
                cmd0.ExecuteNonQuery();
                cmd0.CommandText = "TRunCATE TABLE " + TBL_CURRENTDEK;
                cmd0.ExecuteNonQuery();
            }
        }


        internal virtual string ConnectionString
        {
            get
            {
                return m_connectionString;
            }
        }


        internal virtual string LoadCategorySQL
        {
            get
            {
                // Selects the full key row of one category's current DEK by joining on KeyID. For
                // MS SQL the text is SELECT K.* FROM "KMSKey" K INNER JOIN "KMSDEK" DEK ON
                // K."KeyID" = DEK."KeyID" WHERE DEK."CategoryID"=@ID.
                return string.Format(" SELECT K.* FROM {0} K INNER JOIN {1} DEK ON K.{2} = DEK.{2}  WHERE DEK.{3}={4}",
                            DelimitIdentifier(TBL_KEY),
                            DelimitIdentifier(TBL_CURRENTDEK),
                            DelimitIdentifier(FLD_KEYID),
                            DelimitIdentifier(FLD_CATEGORYID),
                            FormatParameterName(PARAM_ID));
            }
        }

        internal virtual string LoadSQL
        {
            get
            {
                // Reads one key row by KeyID through @ID, or through ? for Pervasive.
                return string.Format("SELECT * FROM {0} K WHERE K.{1}={2}", DelimitIdentifier(TBL_KEY), DelimitIdentifier(FLD_KEYID), FormatParameterName(PARAM_ID));
            }
        }

        internal virtual string CheckExistsSQL
        {
            get
            {
                // The parameter is named after the column (@KeyID), unlike the load queries, which
                // use @ID.
                return string.Format("SELECT {0} FROM {1} WHERE {0} = {2}", DelimitIdentifier(FLD_KEYID), DelimitIdentifier(TBL_KEY), FormatParameterName(FLD_KEYID)); 
            }
        }

        internal virtual string CheckCurrentDEKSQL
        {
            get
            {
                return string.Format("SELECT {0} FROM {1} WHERE {0} = {2}", DelimitIdentifier(FLD_CATEGORYID), DelimitIdentifier(TBL_CURRENTDEK), FormatParameterName(FLD_CATEGORYID));
            }
        }

        internal virtual string UpdateCurrentDEKSQL
        {
            get
            {
                // KeyID is bound before CategoryID. With positional markers, parameters must be
                // added in that order.
                return string.Format("Update {0} Set {1}={2} WHERE {3}={4} ", DelimitIdentifier(TBL_CURRENTDEK),
                    DelimitIdentifier(FLD_KEYID), FormatParameterName(FLD_KEYID), DelimitIdentifier(FLD_CATEGORYID),
                     FormatParameterName(FLD_CATEGORYID));
            }
        }
        internal virtual string InsertCurrentDEKSQL
        {
            get
            {
                // Lists KeyID before CategoryID, in the same order as the update statement, so
                // both can bind parameters identically.
                return string.Format("INSERT INTO {0} ({1}, {2}) Values ({3}, {4})", DelimitIdentifier(TBL_CURRENTDEK),
                    DelimitIdentifier(FLD_KEYID), DelimitIdentifier(FLD_CATEGORYID), FormatParameterName(FLD_KEYID),
                     FormatParameterName(FLD_CATEGORYID));
            }
        }
        internal virtual string AllDEKsSQL
        {
            get
            {
                // Same join as LoadCategorySQL without a filter, giving one key row per current
                // DEK.
                return string.Format(
                @"SELECT K.* FROM {0} K INNER JOIN {1} DEK ON K.{2} = DEK.{2} ",
                DelimitIdentifier(TBL_KEY),
                DelimitIdentifier(TBL_CURRENTDEK),
                DelimitIdentifier(FLD_KEYID));
            }
        }

        internal virtual string AllKeysSQL
        {
            get
            {
                return string.Format("SELECT * FROM {0} ", DelimitIdentifier(TBL_KEY));
            }
        }

        internal virtual string InsertKeySQL
        {
            get
            { 
                // KeyID is not among the inserted columns, so this statement does not set it. The
                // six values must be bound in the listed column order for positional markers.
                return string.Format("INSERT INTO {0} ( {1},{2},{3},{4},{5},{6}) " +
                            " VALUES( {7}, {8}, {9}, {10}, {11}, {12})",
                            DelimitIdentifier(TBL_KEY),
                            DelimitIdentifier(FLD_CATEGORYID),
                            DelimitIdentifier(FLD_KEY),
                            DelimitIdentifier(FLD_IV),
                            DelimitIdentifier(FLD_CHECKVALUE),
                            DelimitIdentifier(FLD_PARENTKEYID),
                            DelimitIdentifier(FLD_CREATIONDATE),
                            FormatParameterName(FLD_CATEGORYID),
                            FormatParameterName(FLD_KEY),
                            FormatParameterName(FLD_IV),
                            FormatParameterName(FLD_CHECKVALUE),
                            FormatParameterName(FLD_PARENTKEYID),
                            FormatParameterName(FLD_CREATIONDATE));                                                                                                 
            }
        }       
    }

    internal class KeyVaultMSSqlAdapter : KeyVaultSQLAdapter
    {
        internal KeyVaultMSSqlAdapter(string connString)
            : base(connString)
        { 
        }
        
        internal override IDbConnection GetConnection()
        {
            // Returns a connection that is already open. The caller owns it and must dispose it,
            // as CleanTables does with using.
            System.Data.SqlClient.SqlConnection theConn = new System.Data.SqlClient.SqlConnection(
                ConnectionString);
            theConn.Open();

            return theConn;
        }

        internal override string LastIDSQL
        {
            get
            {
                // In SQL Server, @@IDENTITY is the last identity value generated on the current
                // connection, in any scope.
                return "SELECT @@IDENTITY";
            }
        }
    }
    internal class KeyVaultPervasiveAdapter : KeyVaultSQLAdapter
    {
        internal KeyVaultPervasiveAdapter(string connString)
            : base(connString)
        {
        }

        internal override IDbConnection GetConnection()
        {
            Pervasive.Data.SqlClient.PsqlConnection theConn = new Pervasive.Data.SqlClient.PsqlConnection (
                ConnectionString);
            theConn.Open();

            return theConn;
        }


        internal override string FormatParameterName(string name)
        {
            // Pervasive takes positional ? markers, so every parameter name collapses to ? and
            // values bind in the order the parameters were added.
            return "?";
        }

        /// <summary>
        /// Uses DELETE FROM with undelimited table names in place of the base TRUNCATE statements.
        /// </summary>
        internal override void CleanTables()
        {
            //As we cannot delete these tables in a script they must be removed directly
            //via the KMS API.  We do this if the code is build in DEBUG mode
            using (IDbConnection cn = GetConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                cmd.CommandText = "DELETE FROM " + KeyVaultSQLAdapter.TBL_KEY;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM " + KeyVaultSQLAdapter.TBL_CURRENTDEK;
                cmd.ExecuteNonQuery();
            }
        }

        internal override string LastIDSQL
        {
            get
            {
                return "SELECT @@IDENTITY";
            }
        }        
    }
}
