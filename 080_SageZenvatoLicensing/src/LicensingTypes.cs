using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Licensing
{
    /// <summary>Which licensing certificates and server level the client uses (app setting LicenseCertificateLevel: 1, 2, else production).</summary>
    public enum CertificateLevel
    {
        Production,
        Staging,
        Development
    }

    /// <summary>State of a workstation activation kept in ClientInfo.xml; entries read back from the file are Pending.</summary>
    public enum ActivationStatusEnum
    {
        None = 0,
        Pending
    }

    /// <summary>Authorisation of one registered installation, as the service's installation list tells it.</summary>
    public enum AuthorizationStatus
    {
        [Description("Authorized")]
        Authorized,
        [Description("Authorized (locked by user)")]
        Authorized_LockedByUser,
        [Description("Not authorized")]
        Not_Authorized,
        [Description("Not authorized (locked by user)")]
        Not_Authorized_LockedByUser,
        [Description("Not authorized (locked by Sage)")]
        Not_Authorized_LockedBySage
    }

    /// <summary>Raised when the cached entitlement and installation files are reset.</summary>
    public delegate void ResetEventHandler();

    /// <summary>Log categories of the activation code.</summary>
    public static class MacpacLogCategory
    {
        public const LogFile.LogCategory Macpac_SBSActivation = LogFile.LogCategory.Licensing;
    }
}
