using System;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One company database found on a database server: its name, folder, company name and guid,
    /// and the data version it holds.
    /// </summary>
    public partial class DatabaseInfo
    {
        private readonly DatabaseInfoDHO m_dho;

        public DatabaseInfo(string serverName, DatabaseInfoDHO dho)
        {
            ServerName = serverName;
            m_dho = dho;
        }

        public string ServerName { get; private set; }

        public Guid CompanyGuid { get { return m_dho.Id; } }

        public string CompanyName { get { return m_dho.CompanyName; } }

        public string DbName { get { return m_dho.DbName; } }

        public string DbPath { get { return m_dho.DbPath; } }

        public string Version { get { return m_dho.Version; } }
    }
}
