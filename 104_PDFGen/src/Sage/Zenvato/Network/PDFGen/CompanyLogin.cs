/*
 * Logs in to one company database as a trusted external user for the lifetime of the object,
 * through the shared CompanyContext singleton, and logs out on Dispose. Construction either
 * succeeds with an active login or throws CompanyLoginException, so callers should wrap the
 * instance in a using block.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.Network.DataCollector;
using Sage.Zenvato.Network.DataCollector.Extensions;

namespace Sage.Zenvato.Network.PDFGen
{
    internal class CompanyLogin : IDisposable
    {
        #region Public

        public static List<DatabaseInfo> GetCompanyList()
        {
            return CompanyDirectory.Instance.GetCompanyList(ApplicationLogic.FileUtilities.GetServerNameForPath(ZenvatoPaths.DataPath));
        }

        public CompanyLogin(DatabaseInfo companyInfo)
        {
            bool loginSuccess = false;
            try
            {
                loginSuccess = CompanyContext.Instance.LoginExternalTrustedUser(companyInfo.ServerName, companyInfo.DbName, string.Empty, companyInfo.DbPath);
            }
            catch (Exception e)
            {
                throw new CompanyLoginException(companyInfo.ServerName, companyInfo, e);
            }

            if (!loginSuccess)
            {
                // A login that returns false without throwing still fails, but with a null inner
                // exception, which tells it apart from a login call that threw.
                throw new CompanyLoginException(companyInfo.ServerName, companyInfo, (Exception)null);
            }
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Logout runs only on the Dispose() path, and the disposedValue flag keeps
                    // repeated Dispose calls from logging out twice.
                    CompanyContext.Instance.LogoutExternalUser();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
