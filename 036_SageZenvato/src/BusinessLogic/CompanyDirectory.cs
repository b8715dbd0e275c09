using System.Collections.Generic;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The companies a database server holds (each database whose folder has the company files),
    /// read through DatabaseInfoDLO.
    /// </summary>
    public class CompanyDirectory
    {
        private static CompanyDirectory s_instance;

        public static CompanyDirectory Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new CompanyDirectory();
                }
                return s_instance;
            }
        }

        /// <summary>Every company of the server.</summary>
        public List<DatabaseInfo> GetCompanyList(string serverName)
        {
            List<DatabaseInfo> companies = new List<DatabaseInfo>();
            foreach (DatabaseInfoDHO dho in DatabaseInfoDLO.LoadCompanyDBInfo(serverName).Values)
            {
                companies.Add(new DatabaseInfo(serverName, dho));
            }
            return companies;
        }

        /// <summary>The company of the given database name, or null.</summary>
        public DatabaseInfo LookupCompanyInfo(string serverName, string databaseName)
        {
            DatabaseInfoDHO dho = DatabaseInfoDLO.LoadCompanyDBInfo(serverName, databaseName);
            return dho == null ? null : new DatabaseInfo(serverName, dho);
        }
    }
}
