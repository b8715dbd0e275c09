/*
 * Binds the entitlements document to the application's data folder, logs signature failures under
 * the security log category, and clears the read-only flag so an existing Entitlements.xml can be
 * overwritten.
 */
namespace Sage.Zenvato.Licensing
{
    using System.Security.AccessControl;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using Sage.Zenvato.Common;
    using Sage.DALRONO.RALNONO.Framework.Common;

    public class Entitlements : EntitlementsBase
    {
        internal Entitlements(X509Certificate2 certificate) : base(certificate) { }

        protected override string GetEntitlementsFilePath
        {
            get { return ZenvatoPaths.DataPath; }
        }

        protected override void LogEntitlementError(string errorMessage)
        {
            ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Security, "{0}", errorMessage);
        }

        protected override void RemoveReadOnlyFlag(string filePath)
        {
            ZenvatoPaths.RemoveReadOnlyFlag(filePath); 
        }
    }
}
