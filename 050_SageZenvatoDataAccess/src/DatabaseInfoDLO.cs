/*
 * Finds, creates and describes the Pervasive databases registered on a server. GetDatabaseList
 * opens a PervasiveDTISession and pairs each database name with its data path. The two global-name
 * methods scan that list for a name starting with ZENVATO_GLOBAL_DB_NAME_PREFIX whose path matches
 * the given path in UNC form, and call CreateDatabase when nothing matches. The LoadCompanyDBInfo
 * overloads pass databases to GatherCompanyData, which keeps only non-global databases holding
 * four marker files and then calls ReadZenvatoCompany to read the company row and user security.
 * Each session is opened, connected and disposed within a single call, so calls need no particular
 * order.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Win32;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Access Layer for Database Info related tasks - Get database list, Create database, Load CompanyInfo, etc.
    /// ******************************************************************
    /// Class: DatabaseInfoDLO - 
    /// Derived Classes: None
    /// ******************************************************************
    /// </summary>
    public class DatabaseInfoDLO
    {
        #region file names

        /// <summary>
        /// These four names are the marker set: GatherCompanyData treats a database as a company
        /// only when all four files exist directly in its data path.
        /// </summary>
        private const string COMPANY_FILE = "COMPANY.DAT";
        private const string VERSION_FILE = "VERSION.TXT";
        private const string ATTRIB_FILE = "ATTRIB.DDF";
        private const string CHART_FILE = "CHART.DAT";
        /// <summary>
        /// Kept as the company name when the marker files exist but ReadZenvatoCompany cannot read
        /// a company row.
        /// </summary>
        private const string UNKNOWN_COMPANY_NAME = "Unknown";

        #endregion

        #region Constructors

        public DatabaseInfoDLO()
        {
        }

        #endregion


        #region Constants

        /// <summary>
        /// The prefix is "SyveVik" plus the first dot-separated part of the version string. For
        /// "2026.2.00.0234" that gives "SyveVik2026". A global database is recognised by this
        /// prefix alone, so changing it stops existing global databases from being found.
        /// </summary>
        public static string ZENVATO_GLOBAL_DB_NAME_PREFIX = "SyveVik" + "2026.2.00.0234".Split('.').GetValue(0)?.ToString();

        #endregion

        #region singleton implementation

        /// <summary>
        /// All the public methods are static and the class has no instance fields, so this instance
        /// carries no state.
        /// </summary>
        private static volatile DatabaseInfoDLO s_DLO;

        public static DatabaseInfoDLO Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                if (s_DLO == null)
                {
                    s_DLO = new DatabaseInfoDLO();
                }
                return s_DLO;
            }
        }

        #endregion singleton implementation

        #region public methods

        /// <summary>
        /// Gets global ADS database for Smart Posting transactions for the given system database.
        /// The global database is traced through the Smart Posting system database. If there is no such
        /// global a new one is created with unique name and the same data path as the given system database.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="systemDBPath">Smart Posting system database data path.</param>
        /// <returns>Reference to a new (or existing) global database.</returns>
        public static string GetSmartPostingSystemDBName(string serverName, string systemDBPath)
        {
            string pervasiveGlobalDBName = String.Empty;
            // Trailing backslashes are trimmed and the path is lower-cased before conversion, so
            // "C:\Data\" and "c:\data" give the same input; the comparison below is also
            // case-insensitive.
            string systemDLUNCPath = Win32UNC.GetUNCPath(systemDBPath.TrimEnd('\\').ToLower());
            // Fetched once and used twice: scanned here, then passed to CreateDatabase as the
            // names to skip.
            IList<PervasiveDBInfo> databases = GetDatabaseList(serverName);
            foreach (PervasiveDBInfo db in databases)
            {
                string dbName = db.DBName.ToLower();
                // Both the prefix and the data path must match, so a global database registered on
                // another path is never reused for this one.
                if ((dbName.StartsWith(ZENVATO_GLOBAL_DB_NAME_PREFIX, StringComparison.CurrentCultureIgnoreCase))
                    && (String.Compare(db.DBDataPath, systemDLUNCPath, true) == 0))
                {
                    // The lower-cased name is returned, not the spelling the server reported.
                    pervasiveGlobalDBName = dbName;
                    break;
                }
            }

            if (String.IsNullOrEmpty(pervasiveGlobalDBName))
            {
                // No match, so a new global database is registered at the UNC path; CreateDatabase
                // either returns a name or throws.
                pervasiveGlobalDBName = CreateDatabase(serverName, ZENVATO_GLOBAL_DB_NAME_PREFIX, systemDLUNCPath, databases);
            }
            return pervasiveGlobalDBName;
        }

        /// <summary>
        /// Same find-or-create steps as GetSmartPostingSystemDBName, applied to any data path.
        /// </summary>
        public static string GetZenvatoGlobalDbName(string serverName, string dataPath)
        {
			string pervasiveGlobalDBName = String.Empty;
			string valueUNC = Win32UNC.GetUNCPath(dataPath.TrimEnd('\\').ToLower());
			IList<PervasiveDBInfo> databases = GetDatabaseList(serverName);
			foreach( PervasiveDBInfo db in databases )
			{
                string dbName = db.DBName.ToLower();
                if (dbName.StartsWith(ZENVATO_GLOBAL_DB_NAME_PREFIX, StringComparison.CurrentCultureIgnoreCase) &&
					String.Compare( db.DBDataPath, valueUNC, true ) == 0 )
				{
					pervasiveGlobalDBName = dbName;
					break;
				}
			}

			if (String.IsNullOrEmpty(pervasiveGlobalDBName))
			{
                pervasiveGlobalDBName = CreateDatabase(serverName, ZENVATO_GLOBAL_DB_NAME_PREFIX, valueUNC, databases);
			}
			return pervasiveGlobalDBName;
        }

        /// <summary>
        /// Any exception, such as a failed connect or an unknown database name, yields null instead
        /// of propagating; null is also returned when GatherCompanyData rejects the database.
        /// </summary>
        public static DatabaseInfoDHO LoadCompanyDBInfo(string serverName, string databaseName)
        {
            DatabaseInfoDHO result = null;
            try
            {
                using (PervasiveDTISession adsSession = new PervasiveDTISession())
                {
                    adsSession.Connect(serverName);
                    string dbPath = adsSession.GetDbDataPath(databaseName);

                    PervasiveDBInfo db = new PervasiveDBInfo() { DBName = databaseName, DBDataPath = dbPath };
                    result = GatherCompanyData(serverName, db);
                }
            }
            catch
            {
                // do not fail
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Keys are lower-case database names because GatherCompanyData lower-cases them. Global
        /// and non-company databases are left out. There is no catch here, so errors from
        /// GetDatabaseList reach the caller.
        /// </summary>
        public static Dictionary<string, DatabaseInfoDHO> LoadCompanyDBInfo(string serverName)
        {
            Dictionary<string, DatabaseInfoDHO> result = new Dictionary<string, DatabaseInfoDHO>();
            IList<PervasiveDBInfo> databaseList = GetDatabaseList(serverName);
            foreach (PervasiveDBInfo db in databaseList)
            {
                DatabaseInfoDHO companyData = GatherCompanyData(serverName, db);
                if (companyData != null)
                {
                    // Indexer assignment means a repeated key overwrites the earlier entry instead
                    // of throwing.
                    result[companyData.DbName] = companyData;
                }
            }
            return result;
        }


        /// <summary>
        /// Returns null for names with the global prefix, for missing directories, and when any of
        /// the four marker files is absent. The name and path are lower-cased first, so DbName and
        /// DbPath hold lower-case values.
        /// </summary>
        private static DatabaseInfoDHO GatherCompanyData(string serverName, PervasiveDBInfo db)
        {
            string dbName = db.DBName.ToLower();
            string dbPath = db.DBDataPath.ToLower();
            DatabaseInfoDHO resultDHO = null;

            if (!dbName.StartsWith(ZENVATO_GLOBAL_DB_NAME_PREFIX, StringComparison.CurrentCultureIgnoreCase) &&
                Directory.Exists(dbPath))
            {
                string companyFileName = Path.Combine(dbPath, COMPANY_FILE);
                string chartFileName = Path.Combine(dbPath, CHART_FILE);
                string versionFileName = Path.Combine(dbPath, VERSION_FILE);
                string attribFileName = Path.Combine(dbPath, ATTRIB_FILE);

                if (File.Exists(companyFileName) &&
                    File.Exists(chartFileName) &&
                    File.Exists(versionFileName) &&
                    File.Exists(attribFileName))
                {
                    // Defaults are filled in before the query, so a failed read still yields a
                    // company entry named "Unknown" with no archive date or id.
                    resultDHO = new DatabaseInfoDHO();
                    resultDHO.CompanyName = UNKNOWN_COMPANY_NAME;
                    resultDHO.IsZenvatoCompany = true;
                    resultDHO.DbName = dbName;
                    resultDHO.DbPath = dbPath;
                }

                if (resultDHO != null)
                {
                    // Starts as false and becomes true only if the user count query in
                    // ReadZenvatoCompany succeeds; that method's bool result is ignored here.
                    resultDHO.HasSecurity = false;
                    ReadZenvatoCompany(serverName, resultDHO);
                }
            }

            return resultDHO;
        }

        #endregion 

        /// <summary>
        /// Connects to the database named by the upper-cased DbName. Every exception is swallowed
        /// and false is returned, but fields already written to resultDHO before the failure stay
        /// set.
        /// </summary>
        private static bool ReadZenvatoCompany(string serverName, DatabaseInfoDHO resultDHO)
        {
            bool sucess = false;

            ConnectionParameters connParams = new ConnectionParameters(serverName, resultDHO.DbName.ToUpper());
            connParams.User = "<db-user>";
            connParams.Password = "<db-password>";
            
            try
            {
                // If DbManager.Instance is null, dbOperation is null, nothing runs, and the method
                // returns false.
                using (DbOperationContext dbOperation = DbManager.Instance?.GetOperationContext(true, connParams))
                {
                    if (dbOperation != null)
                    {
                        StringBuilder sbSql = new StringBuilder(128);
                        string columnName = String.Empty;

                        // Only the first company row is read. The name, archive date and id
                        // columns are read back by position 0, 1 and 2, so their order in the
                        // select list must match those reads.
                        using (IDbCommand cmd = dbOperation.CreateCommand())
                        {
                            // Find name, archive date, Id
                            cmd.CommandText = string.Format(EntityDLO.SqlStringManager.GetString("Select"),
                                "TOP 1 " + DbManager.Instance.FormatIdentifier(CompanyDLO.Instance.ColumnNameFromEnum(PropertyEnums.CompanyProperty.Name)) + ", " +
                                DbManager.Instance.FormatIdentifier(CompanyDLO.Instance.ColumnNameFromEnum(PropertyEnums.CompanyProperty.ArchiveDate)) + ", " +
                                DbManager.Instance.FormatIdentifier(CompanyDLO.Instance.ColumnNameFromEnum(PropertyEnums.CompanyProperty.Id)),
                                CompanyDLO.Instance.TableName);

                            cmd.CommandType = CommandType.Text;
                            using (IDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow))
                            {
                                // An empty company table leaves CompanyName as "Unknown" and still
                                // counts as success.
                                if (dr.Read())
                                {
                                    resultDHO.CompanyName = dr.GetString(0);
                                    resultDHO.ArchiveDate = EntityDLO.GetNullableDateTime(dr, 1);
                                    resultDHO.Id = EntityDLO.GetGuid(dr, 2);
                                }
                                dr.Close();
                            }
                        }

                        using (IDbCommand cmd = dbOperation.CreateCommand())
                        {
                            // Check if there are other users besides the built-in users
                            sbSql.Length = 0;
                            // The conditions are appended after the formatted count template and
                            // joined with the "And" string: a non-blank access rights description,
                            // with both IsValidUser and AccessRightsVersion equal to 0.
                            sbSql.AppendFormat(EntityDLO.SqlStringManager.GetString("SelectCountWhere"), UserDLO.Instance.TableName);

                            columnName = UserDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserProperty.AccessRightsDescription);
                            sbSql.AppendFormat(" RTRIM({0}) <> '' ", DbManager.Instance.FormatIdentifier(columnName));

                            sbSql.Append(EntityDLO.SqlStringManager.GetString("And"));
                            columnName = UserDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserProperty.IsValidUser);
                            sbSql.AppendFormat(" 0 = {0} ", DbManager.Instance.FormatIdentifier(columnName));

                            sbSql.Append(EntityDLO.SqlStringManager.GetString("And"));
                            columnName = UserDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserProperty.AccessRightsVersion);
                            sbSql.AppendFormat(" 0 = {0} ", DbManager.Instance.FormatIdentifier(columnName));


                            cmd.CommandText = sbSql.ToString();

                            cmd.CommandType = CommandType.Text;
                            // A count of one or more matching users sets HasSecurity; zero leaves
                            // it false.
                            resultDHO.HasSecurity = 1 <= Convert.ToInt32(cmd.ExecuteScalar());
                        }

                        // Reached only after both queries have run without an exception.
                        sucess = true;
                    }
                }
            }
            catch { }

            return sucess;
        }

        #region protected/private static methods
        
        /// <summary>
        /// Lists every database registered on the server together with its data path. Errors from
        /// connecting or from the path lookups are passed to the caller.
        /// </summary>
        protected static IList<PervasiveDBInfo> GetDatabaseList(string serverName)
        {
            List<PervasiveDBInfo> databases = new List<PervasiveDBInfo>();
            using (PervasiveDTISession adsSession = new PervasiveDTISession())
            {
                adsSession.Connect(serverName);
                foreach( string dbName in adsSession.DBNames )
                {
                    string dbPath = adsSession.GetDbDataPath(dbName);

                    databases.Add(new PervasiveDBInfo() { DBName = dbName, DBDataPath = dbPath } );
                }
            }
            return databases;
        }

        /// <summary>
        /// Candidate names are the prefix, then prefix1, prefix2 and so on; for example, if the
        /// skip list holds the bare prefix in any case, the first name actually tried ends in "1".
        /// The loop has no upper bound. It ends only when a name is created or an existing one with
        /// the same path is found, and other exceptions propagate.
        /// </summary>
        protected static string CreateDatabase(string serverName, string dbNamePrefix, string uncDataPath, IList<PervasiveDBInfo> dbListToSkip)
        {
            string dbName = String.Empty;
            using (PervasiveDTISession adsSession = new PervasiveDTISession())
            {
                adsSession.Connect(serverName);
                int ix = 0;

                while (String.IsNullOrEmpty(dbName))
                {
                    string candidate = dbNamePrefix + (ix > 0 ? ix.ToString() : String.Empty);
                    // Incremented before the skip check so that continue moves on to the next
                    // suffix.
                    ++ix;
                    // Names in the skip list are compared case-insensitively.
                    if (dbListToSkip != null && dbListToSkip.Any(delegate(PervasiveDBInfo db) { return String.Compare(db.DBName, candidate, true) == 0; }))
                    {
                        continue;
                    }
                    try
                    {
                        adsSession.CreateDBName(candidate, uncDataPath);
                        dbName = candidate;
                    }
                    catch (DuplicateDBNException) // Duplicated DBN - try reload and check for new one
                    {
                        // The server already has this name, for instance one registered after the
                        // list was fetched. It is reused only if its path matches; otherwise the
                        // loop tries the next suffix.
                        string path = adsSession.GetDbDataPath(candidate);
                        if (String.Compare(path, uncDataPath, true) == 0)
                        {
                            dbName = candidate;
                        }
                    }
                }
            }
            return dbName;
        }
        #endregion

    }
}
