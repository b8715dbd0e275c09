using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// The SDK session an outside application (069's data collector) works through: Begin opens
    /// the API global context under the application's key, companies are listed, their access
    /// checked, opened and closed through APICompanyContext, and End closes the global context.
    /// </summary>
    public sealed class ZenvatoSession
    {
        private ApplicationIdentifierData m_appId;
        private APIGlobalContext m_globalContext;
        private APICompanyContext m_companyContext;

        public void Begin(string applicationKey)
        {
            m_appId = new ApplicationIdentifierData { ApplicationIdentifier = applicationKey };
            m_globalContext = new APIGlobalContext();
            m_globalContext.Open();
        }

        public void End()
        {
            Close(null);
            m_globalContext?.Dispose();
            m_globalContext = null;
        }

        public IEnumerable<CompanyIdentifier> CompanyList()
        {
            return CompanyDirectory.Instance.GetCompanyList(m_globalContext.ServerName);
        }

        /// <summary>
        /// Checks, and asks where none is recorded, the application's access to the company;
        /// access granted (always or once) is Authorized.
        /// </summary>
        public AuthorizationResult RequestAccess(CompanyIdentifier companyId)
        {
            // VerifyAccess opens the company for the check only and closes it again.
            AuthorizationResult result = new APICompanyContext(m_appId, m_globalContext, companyId).VerifyAccess(true);
            return result == AuthorizationResult.Granted || result == AuthorizationResult.Once
                ? AuthorizationResult.Authorized : result;
        }

        /// <summary>Opens the company under the application's key; its record is returned.</summary>
        public Company Open(CompanyIdentifier companyId)
        {
            m_companyContext = new APICompanyContext(m_appId, m_globalContext, companyId);
            m_companyContext.Open();
            return Company.Instance;
        }

        public void Close(Company company)
        {
            m_companyContext?.Close();
            m_companyContext = null;
        }
    }
}
