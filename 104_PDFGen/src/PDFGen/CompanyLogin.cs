/*
 * Opens and closes a login to one company database through the process-wide CompanyContext
 * singleton. The server name is resolved once from the data path in the static constructor.
 * Callers use GetCompanyList to find databases on that server, construct a CompanyLogin to log in,
 * and call Dispose to log out. The instance holds no connection of its own, only the disposed
 * flag.
 */
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Text;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;

namespace PDFGen
{
    /// <summary>
    /// Logs in through the shared CompanyContext on construction. Any login failure ends the whole
    /// process with exit code 1. Dispose logs out.
    /// </summary>
    public class CompanyLogin : IDisposable
    {
        private bool disposedValue;
        /// <summary>
        /// Set by the static constructor before any member runs, so GetCompanyList and the
        /// two-argument constructor use the same server.
        /// </summary>
        private static readonly string s_ServerName;

        public static List<DatabaseInfo> GetCompanyList()
        {
            return CompanyDirectory.Instance.GetCompanyList(s_ServerName);
        }
        static CompanyLogin()
        {
            s_ServerName = Sage.Zenvato.DorveNix.ActivationManager.GetServerNameForPath(ZenvatoPaths.DataPath);
        }
        public CompanyLogin(string dbName, string dbPath)
        {
            bool success = false;
            try
            {
                // A thrown exception and a false result both end the process, so a constructed
                // instance always means a successful login.
                success = CompanyContext.Instance.LoginExternalTrustedUser(s_ServerName, dbName, string.Empty, dbPath);


            }
            catch (Exception ex)
            {
                // Exception handler implementation.
                StringBuilder bld = new StringBuilder();
                bld.Append(ex.Message).Append("\n").Append(ex.StackTrace);
                Debug.Assert(false, bld.ToString());
                // A non-zero exit code reports the failure to a calling script; the assert shows it
                // only in debug builds.
                System.Environment.Exit(1);
            }
            if (!success)
            {
                Console.WriteLine("Can't open company DB data {0} at path {1}.", dbName, dbPath);
                System.Environment.Exit(1);
            }
        }


        /// <summary>
        /// The parameter named s_ServerName hides the static field, so this overload logs in to the
        /// caller's server rather than the resolved one.
        /// </summary>
        public CompanyLogin(string s_ServerName, string s_DbName, string s_DbPath)
        {
            bool success = false;
            try
            {
                success = CompanyContext.Instance.LoginExternalTrustedUser(s_ServerName, s_DbName, string.Empty, s_DbPath);


            }
            catch (Exception ex)
            {
                // Exception handler implementation.
                StringBuilder bld = new StringBuilder();
                bld.Append(ex.Message).Append("\n").Append(ex.StackTrace);
                Debug.Assert(false, bld.ToString());
                System.Environment.Exit(1);
            }
            if (!success)
            {
                Console.WriteLine("Can't open company DB data {0} at path {1}.", s_DbName, s_DbPath);
                System.Environment.Exit(1);
            }
        }
            protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Logout happens only on an explicit Dispose. The class has no finalizer, so a
                    // login that is never disposed stays active.
                    CompanyContext.Instance.LogoutExternalUser();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
 }
