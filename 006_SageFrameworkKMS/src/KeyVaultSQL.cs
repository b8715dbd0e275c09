using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Sage.Framework.KMS.Interfaces;


namespace Sage.Framework.KMS
{
    /// <summary>
    /// Key Data Providers using SQL stores. SQL type agnostic
    /// </summary>
    internal class KeyVaultSQL : IKeyVault
    {
        #region Private fields

        private IMasterKeys m_masterKeys;
        private KeyVaultSQLAdapter m_DAL;
        private List<int> m_categoryList;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Stores the references as given. Categories hands back this same list, so changes made
        /// through it are seen here.
        /// </summary>
        internal KeyVaultSQL(IMasterKeys masterKeys, List<int> categoryIDs, KeyVaultSQLAdapter sqlAdatper)
        {
            m_DAL = sqlAdatper;
            m_masterKeys = masterKeys;
            m_categoryList = categoryIDs;
        }

        #endregion

        #region IKeyVault Implementation

        /// <summary>
        /// Get the current KeyData in the data store
        /// for a given category
        /// </summary>
        /// <param name="categoryID">
        /// Category ID to get key
        /// </param>
        /// <returns>
        /// Current DEK with the given category
        /// </returns>
        public virtual IKeyData GetDEKByCategory(int categoryID)
        {
            // Only DbException is translated into KMSSqlIOException. KMS exceptions thrown inside
            // the try are not DbException, so they reach the caller unchanged.
            try
            {
                IKeyData data;

                using (IDbConnection conn = m_DAL.GetConnection())
                {
                    // Load reads only the first row the category query returns. Any further rows
                    // are ignored.
                    if (Load(conn, m_DAL.LoadCategorySQL, categoryID, out data) == false)
                    {
                        throw new KMSCategoryNotFoundException(categoryID);
                    }
                }

                return data;
            }
            catch (DbException dbEx)
            {
                throw CreateKMSException(dbEx);
            }
        }

        /// <summary>
        /// Get the KeyData under a given ID
        /// </summary>
        /// <param name="keyID">The key ID</param>
        /// <returns>IKeyData under the given ID</returns>
        public virtual IKeyData GetKey(int keyID)
        {
            try
            {
                IKeyData data;

                // Check if the ID given is of a master key
                if (this.m_masterKeys.IsAMasterKey(keyID))
                {
                    // An ArgumentOutOfRangeException from the master key source is reported as an
                    // unsupported master key operation, not as a missing key.
                    try
                    {
                        data = m_masterKeys.GetKey(keyID);
                    }
                    catch (ArgumentOutOfRangeException aoor)
                    {
                        throw new KMSMKeyNotSupportedException(aoor.Message, aoor);
                    }

                    // A null from the master key source is not returned to the caller. It becomes
                    // KMSMasterKeyNotFoundException.
                    if (data == null)
                    {
                        throw new KMSMasterKeyNotFoundException(keyID);
                    }
                }
                else
                {
                    // The connection is disposed when the using block ends. Load has finished
                    // reading the row before that happens.
                    using (IDbConnection conn = m_DAL.GetConnection())
                    {
                        if (Load(conn, m_DAL.LoadSQL, keyID, out data) == false)
                        {
                            throw new KMSKeyNotFoundException(keyID);
                        }
                    }
                }

                return data;

            }
            catch (DbException dbEx)
            {
                throw CreateKMSException(dbEx);
            }
        }

        /// <summary>
        /// Gets the current master key's versionID
        /// </summary>
        public virtual int CurrentMasterKeyId
        {
            get
            {
                return this.m_masterKeys.CurrentVersion;
            }
        }

        /// <summary>
        /// Insert a KeyData into the current datasource.
        /// </summary>
        /// <param name="keyData">KeyData to insert</param>
        public virtual void InsertKey(IKeyData keyData)
        {
            try
            {
                using (IDbConnection conn = m_DAL.GetConnection())
                {
                    KeyData data = keyData as KeyData;
                    // Insert binds every column as a parameter, so defaults must be filled first.
                    // KeyID is left to Insert, which sets it from the generated ID after the row
                    // is written.
                    data.FillDefaults();
                    Insert(conn, data);
                }
            }
            catch (DbException dbEx)
            {
                throw CreateKMSException(dbEx);
            }
        }

        /// <summary>
        /// Sets the CurrentDEK with a given KeyData.
        /// Inserts the value if the category doesn't exist in the source yet
        /// </summary>
        /// <param name="category">KeyDatas category to set as current DEK</param>
        /// <param name="keyID">KeyDatas keyID to set as current DEK</param>
        public virtual void SetCurrentDEK(int category, int keyID)
        {
            try
            {
                using (IDbConnection conn = m_DAL.GetConnection())
                {
                    // Fails with KMSKeyNotFoundException if keyID is not in the key table.
                    // Otherwise inserts or updates the category's current DEK row.
                    SetCurrentDEKInternal(conn, category, keyID);
                }
            }
            catch (DbException dbEx)
            {
                throw CreateKMSException(dbEx);
            }
        }

        /// <summary>
        /// Gets all current data encryption keys
        /// </summary>
        /// <returns>Dictionary with category as key and KeyData as value</returns>
        public virtual Dictionary<int, IKeyData> GetAllDEKs()
        {
            try
            {
                using (IDbConnection conn = m_DAL.GetConnection())
                {
                    Dictionary<int, IKeyData> idLookup = LoadBySql(conn, m_DAL.AllDEKsSQL);
                    Dictionary<int, IKeyData> categoryLookup = new Dictionary<int, IKeyData>();

                    // The rows are re-keyed from KeyID to CategoryID. Two current DEKs sharing a
                    // category make Add throw ArgumentException, which is not wrapped as a KMS
                    // exception.
                    foreach (int keyID in idLookup.Keys)
                    {
                        IKeyData data = idLookup[keyID];
                        categoryLookup.Add(data.CategoryID, data);
                    }

                    return categoryLookup;
                }
            }
            catch (DbException dbEx)
            {
                throw CreateKMSException(dbEx);
            }
        }

        /// <summary>
        /// Gets all the key data
        /// </summary>
        /// <returns>Dictionary with the keyID as key and KeyData as value</returns>
        public virtual Dictionary<int, IKeyData> GetAllKeys()
        {
            try
            {
                using (IDbConnection conn = m_DAL.GetConnection())
                {
                    return LoadBySql(conn, m_DAL.AllKeysSQL);
                }
            }
            catch (DbException dbEx)
            {
                throw CreateKMSException(dbEx);
            }
        }

        /// <summary>
        /// Gets a list of available key category ID's
        /// </summary>
        public virtual List<int> Categories
        {
            get
            {
                return this.m_categoryList;
            }
        }

        /// <summary>
        /// Create a blank DEK to use.
        /// </summary>
        /// <returns>KeyData: A blank DEK object</returns>
        public virtual IKeyData CreateBlankDEKData()
        {
            return new KeyData();
        }

        /// <summary>
        /// Create a blank KEK Data
        /// </summary>
        /// <returns>KeyData: A KEK with no key values but correct category and parentKeyID</returns>
        public virtual IKeyData CreateBlankKEKData()
        {
            IKeyData key = CreateBlankDEKData();
            // A KEK is always parented to the master key version that is current when it is
            // created.
            key.ParentKeyID = this.m_masterKeys.CurrentVersion;
            return key;
        }

        public void BeginUpdate()
        {
            
        }

        public void EndUpdate()
        {

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Create KeyData from a datareader
        /// </summary>
        /// <param name="reader">Datareader filled with proper key values</param>
        /// <returns>Filled KeyData with values from datareader</returns>
        private IKeyData CreateKeyDataFromReader(IDataReader reader)
        {
            KeyData data = new KeyData();

            // Null integer columns read as 0 and a null date as DateTime.MinValue. Validate below
            // must reject records where those defaults are not acceptable.
            data.KeyID = ReadIntegerField(reader, "KeyID");
            data.CategoryID = ReadIntegerField(reader, "CategoryID");
            data.Key = ReadBinaryField(reader, "KeyValue");
            data.IV = ReadBinaryField(reader, "IVValue");
            data.CheckValue = ReadBinaryField(reader, "CheckValue");
            data.ParentKeyID = ReadIntegerField(reader, "ParentKeyID");
            data.CreationDate = ReadDateField(reader, "CreationDate");

            // Validation runs after every field is read, so one bad row fails the whole Load or
            // LoadBySql call.
            if (!data.Validate())
            {
                throw new KMSSqlDataException("Invalid data read from DB", null);
            }

            return data;
        }

        /// <summary>
        /// Data providers differ on which of these two exceptions an unknown column name raises.
        /// Both are reported as KMSSQLFieldNotFoundException.
        /// </summary>
        private static int GetFieldPosition(IDataReader reader, string fieldName)
        {
            try
            {
                return reader.GetOrdinal(fieldName);
            }
            catch (ArgumentException aex)
            {
                throw new KMSSQLFieldNotFoundException(fieldName, aex);
            }
            catch (IndexOutOfRangeException ioorex)
            {
                throw new KMSSQLFieldNotFoundException(fieldName, ioorex);
            }
        }

        private static DateTime ReadDateField(IDataReader reader, string fieldName)
        {
            int fieldPos = GetFieldPosition(reader, fieldName);

            if (reader.IsDBNull(fieldPos))
            {
                return DateTime.MinValue;
            }

            return reader.GetDateTime(fieldPos);
        }

        private static int ReadIntegerField(IDataReader reader, string fieldName)
        {
            int fieldPos = GetFieldPosition(reader, fieldName);

            if (reader.IsDBNull(fieldPos))
            {
                return 0;
            }

            return reader.GetInt32(fieldPos);
        }

        private static byte[] ReadBinaryField(IDataReader reader, string fieldName)
        {
            int fieldPos = GetFieldPosition(reader, fieldName);

            // Calling GetBytes with a null buffer returns the field length only. The second call
            // copies that many bytes, so a 16-byte value gives len = 16 and a 16-byte array. An
            // empty value gives an empty array.
            long len = reader.GetBytes(fieldPos, 0, null, 0, 0);
            byte[] blob = new byte[len];

            // The cast to int limits a single value to int.MaxValue bytes.
            reader.GetBytes(fieldPos, 0, blob, 0, (int)len);

            return blob;
        }

        /// <summary>
        /// Create the KeyData from a sql given command and key ID
        /// and fills it with the values from the reader
        /// </summary>
        /// <param name="conn">Active Database connection</param>
        /// <param name="sql">Command for preped statement</param>
        /// <param name="id">ID to look up in DB</param>
        /// <param name="keyData">The output KeyData</param>
        /// <returns>Boolean: If keydata was found in data source</returns>
        private bool Load(IDbConnection conn, string sql, int id, out IKeyData keyData)
        {
            IDbCommand cmd = conn.CreateCommand();

            cmd.CommandText = sql;

            // The parameter name "ID" must match the placeholder in whichever SQL text the adapter
            // supplies, for both LoadSQL and LoadCategorySQL.
            m_DAL.AddIntParameter(cmd, "ID", id);

            using (IDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    keyData = CreateKeyDataFromReader(reader);
                    return true;
                }
                else
                {
                    keyData = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// Insert the KeyData into the data source.
        /// Partial data WILL throw exception! Use Fill Default
        /// BEFORE passing it to this function
        /// </summary>
        /// <param name="conn">Active Database connection</param>
        /// <param name="theData">Data to be inserted</param>
        private void Insert(IDbConnection conn, KeyData theData)
        {
            IDbCommand cmd = conn.CreateCommand();

            cmd.CommandText = m_DAL.InsertKeySQL;

            m_DAL.AddIntParameter(cmd, "CategoryID", theData.CategoryID);
            m_DAL.AddBinaryParameter(cmd, "KeyValue", theData.Key);
            m_DAL.AddBinaryParameter(cmd, "IVValue", theData.IV);
            m_DAL.AddBinaryParameter(cmd, "CheckValue", theData.CheckValue);
            m_DAL.AddIntParameter(cmd, "ParentKeyID", theData.ParentKeyID);
            m_DAL.AddDateParameter(cmd, "CreationDate", theData.CreationDate);

            // Exactly one affected row counts as success. Any other count falls through to
            // KMSSqlIOException.
            int rows = cmd.ExecuteNonQuery();

            if (rows == 1)
            {// Success

                // LastIDSQL runs on the same command and connection right after the insert, so a
                // session-scoped last-identity query sees this insert's ID.
                cmd.CommandText = m_DAL.LastIDSQL;
                theData.KeyID = Convert.ToInt32(cmd.ExecuteScalar());

                return;
            }

            string ex = string.Format("Fail to insert KeyData with category = {0} and parentKeyID = {1}", theData.CategoryID, theData.ParentKeyID);
            throw new KMSSqlIOException(ex, null);
        }

        /// <summary>
        /// Sets the CurrentDEK with a given KeyData. 
        /// Inserts the value if no current key exists
        /// </summary>
        /// <param name="conn">Active Database connection</param>
        /// <param name="categoryID">KeyDatas category to set as current DEK</param>
        /// <param name="keyID">KeyDatas keyID to set as current DEK</param>
        private void SetCurrentDEKInternal(IDbConnection conn, int categoryID, int keyID)
        {
            IDbCommand cmd = conn.CreateCommand();
            cmd.CommandText = m_DAL.CheckExistsSQL;

            m_DAL.AddIntParameter(cmd, "KeyID", keyID);

            // A count of zero or less means keyID is not in the key table. The current DEK is then
            // left untouched.
            int keyCount = Convert.ToInt32(cmd.ExecuteScalar());

            if (keyCount <= 0)
            {
                throw new KMSKeyNotFoundException(keyID);
            }

            // Parameters are cleared before the command is reused because each statement expects
            // its own parameter set.
            cmd.Parameters.Clear();
            cmd.CommandText = m_DAL.CheckCurrentDEKSQL;

            m_DAL.AddIntParameter(cmd, "CategoryID", categoryID);

            keyCount = Convert.ToInt32(cmd.ExecuteScalar());

            cmd.Parameters.Clear();

            // No current DEK row for the category means insert. An existing row means update.
            if (keyCount <= 0)
            {
                cmd.CommandText = m_DAL.InsertCurrentDEKSQL;
            }
            else
            {
                cmd.CommandText = m_DAL.UpdateCurrentDEKSQL;
            }

            // Both insert and update statements take KeyID and CategoryID. They are added in that
            // order for providers that bind by position.
            m_DAL.AddIntParameter(cmd, "KeyID", keyID);
            m_DAL.AddIntParameter(cmd, "CategoryID", categoryID);

            int rowsChanged = cmd.ExecuteNonQuery();

            // Insert or update must touch exactly one row. Zero or several rows raise
            // KMSSqlIOException.
            if (rowsChanged != 1)
            {
                string exMessage = string.Format("Fail to insert/update currentDEK with category = {0}", categoryID);
                throw new KMSSqlIOException(exMessage, null);
            }
        }

        /// <summary>
        /// Runs a SQL command that returns a result set
        /// containing KeyData records.
        /// </summary>
        /// <param name="conn">IDbConnection</param>
        /// <param name="sql">SQL command to execute</param>
        /// <returns>Dictionary with the keyID as key and KeyData as value</returns>
        private Dictionary<int, IKeyData> LoadBySql(IDbConnection conn, string sql)
        {
            Dictionary<int, IKeyData> keyList = new Dictionary<int, IKeyData>();

            IDbCommand cmd = conn.CreateCommand();

            cmd.CommandText = sql;

            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    IKeyData keyData = CreateKeyDataFromReader(reader);
                    // Results are keyed by KeyID. A duplicate KeyID in the result set makes Add
                    // throw ArgumentException.
                    keyList.Add(keyData.KeyID, keyData);
                }
            }

            return keyList;
        }

        private static KMSException CreateKMSException(DbException dbEx)
        {
            // The provider message is appended after a fixed prefix, and the original DbException
            // is kept as the inner exception.
            return new KMSSqlIOException("Problem acessing key store : " + dbEx.Message, dbEx);
        }

        internal KeyVaultSQLAdapter Adapter
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
