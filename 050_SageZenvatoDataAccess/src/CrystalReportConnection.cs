/*
 * Holds connection-string keyword names for an OLE DB connection, mostly paired with a _DEFAULT
 * field giving the value to use when none is supplied, plus three query-engine property keys and
 * the values stored under them. The class has no methods or instance state. Its members are static
 * readonly, so callers read their values from this assembly at run time instead of copying them in
 * at compile time.
 */
using System.Data.OleDb;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    public class CrystalReportConnection
    {
        /// <summary>
        /// Each keyword string here pairs with the _DEFAULT field that follows it. The same pattern
        /// holds for the impersonation, locale, services, encryption and protection-level entries
        /// below.
        /// </summary>
        public static readonly string CONNINFO_CONNECTION_TIMEOUT = "Connect Timeout";
        public static readonly int CONNINFO_CONNECTION_TIMEOUT_DEFAULT = 15;
        public static readonly string CONNINFO_CONNECTION_DATASOURCE = "Data Source";
        public static readonly string CONNINFO_CONNECTION_SERVER = "Server";
        public static readonly string CONNINFO_CONNECTION_IMPERSONATION = "Impersonation Level";
        public static readonly int CONNINFO_CONNECTION_IMPERSONATION_DEFAULT = 0;
        public static readonly string CONNINFO_CONNECTION_LOCALE = "Locale Identifier";
        public static readonly int CONNINFO_CONNECTION_LOCALE_DEFAULT = 0;
        public static readonly string CONNINFO_CONNECTION_OLEDB_SERVICES = "OLE DB Services";
        public static readonly int CONNINFO_CONNECTION_OLEDB_SERVICES_DEFAULT = -5;
        public static readonly string CONNINFO_CONNECTION_PERSIST_ENCRYPTED = "Persist Encrypted";
        public static readonly int CONNINFO_CONNECTION_PERSIST_ENCRYPTED_DEFAULT = 0;
        public static readonly string CONNINFO_CONNECTION_PROTECTION_LEVEL = "Protection Level";
        public static readonly int CONNINFO_CONNECTION_PROTECTION_LEVEL_DEFAULT = 0;
        public static readonly string CONNINFO_CONNECTION_PROVIDER = "Provider";
        public static readonly string CONNINFO_CONNECTION_PROVIDER_PERAVSIVE_OLEDB = "PervasiveOLEDB.";
        public static readonly string CONNINFO_CONNECTION_USE_DSN_DEFAULT = "Use DSN Default Properties";
        public static readonly bool CONNINFO_CONNECTION_USE_DSN_DEFAULT_DEFAULT = false;
        public static readonly string CONNINFO_CONNECTION_UDL = "Microsoft Data Link File";
        /// <summary>
        /// The default link file is a bare file name with no directory part.
        /// </summary>
        public static readonly string CONNINFO_CONNECTION_UDL_DEFAULT = @"CrystalReports.udl";
        /// <summary>
        /// This default has no matching keyword string in this class.
        /// </summary>
        public static readonly bool LOGONPROP_INTEGRATED_SECURITY_DEFAULT = false;

        // QE oledb properties
        public static readonly string QE_DATABASE_TYPE = "QE_DatabaseType";
        /// <summary>
        /// This is the value stored under QE_DATABASE_TYPE, just as QE_DATABASE_SQL_DEFAULT is the
        /// value for QE_DATABASE_SQL.
        /// </summary>
        public static readonly string QE_DATABASE_TYPE_OLEDB = "OLE DB (ADO)";
        public static readonly string QE_DATABASE_SQL = "QE_SQLDB";
        public static readonly bool QE_DATABASE_SQL_DEFAULT = true;
    }
}
