using System;
using System.Collections.Generic;
using bll = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Provides access to the list of company databases and lookup of their identifying information.
    /// </summary>
    public class CompanyDirectory
    {
        /// <summary>
        /// Intent of this method is to retrieve a List of CompanyIdentifiers for specific Server
        /// </summary>
        /// <param name="serverName">Name of the Server that is to be used for retrieval of associated Company Identifiers</param>
        /// <returns>List of CompanyIdentifers for the specific server</returns>
        public List<CompanyIdentifier> GetCompanyList(string serverName)
        {
            // serverName is passed through unchanged; the returned list is converted into new
            // identifier objects on every call.
            List<bll.DatabaseInfo> dbInfoList = bll.CompanyDirectory.Instance.GetCompanyList(serverName);
            return ConvertDbInfoListToCompanyList(dbInfoList);
        }

        /// <summary>
        /// Attempts to find the company in the registry and return the <see cref="CompanyIdentifier"/>.
        /// </summary>
        /// <param name="serverName"> Not Used internally - Retained for API compatibility </param>
        /// <param name="databaseName"> The name of the database/company to lookup - not the company's path (i.e. "Quick Start Pro 2014" not "UserDocs\QuickStart Pro 2014.ADD") </param>
        /// <returns> The <see cref="CompanyIdentifier"/> for <paramref name="databaseName"/> or null. </returns>
        public CompanyIdentifier LookupCompanyIdentifier(string serverName, string databaseName)
        {
            CompanyIdentifier ci = null;

            // Returns null when the business layer finds no matching database.
            bll.DatabaseInfo dbInfo = bll.CompanyDirectory.Instance.LookupCompanyInfo(serverName, databaseName);
            if (dbInfo != null)
            {
                ci = new CompanyIdentifier(dbInfo.CompanyGuid, dbInfo.DbName, dbInfo.DbPath, dbInfo.CompanyName, dbInfo.ServerName);
                ci.SchemaVersion = dbInfo.Version;
            }

            return ci;
        }

        #region Public Properties

        private static CompanyDirectory s_instance;
        /// <summary>
        /// Lazy creation is not synchronized, so concurrent first access can create more than one
        /// instance; the setter allows swapping the instance outright.
        /// </summary>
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
            set { s_instance = value; }
        }

        #endregion

        #region Private Methods
        internal List<CompanyIdentifier> ConvertDbInfoListToCompanyList(List<bll.DatabaseInfo> dbInfoList)
        {
            List<CompanyIdentifier> newCis = new List<CompanyIdentifier>();
            // A null list throws here.
            foreach (bll.DatabaseInfo dbInfo in dbInfoList)
            {
                CompanyIdentifier ci = new CompanyIdentifier(dbInfo.CompanyGuid, dbInfo.DbName, 
                    dbInfo.DbPath, dbInfo.CompanyName, dbInfo.ServerName);
                ci.SchemaVersion = dbInfo.Version;
                newCis.Add(ci);
            }
            return newCis;
        }
        #endregion
    }
}
