using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of user object properties.
    /// </summary>
    [Serializable]
    public enum UserProperty
    {
        /// <summary>
        /// Members have implicit values by position, so a new field appended at the end keeps every
        /// older value.
        /// </summary>
        Guid,
        Inactive,
        /// <summary>
        /// DeprecatedPassword, HashPassword and Salt are separate members, and each keeps its own
        /// position number.
        /// </summary>
        DeprecatedPassword,
        Revision,
        UserID,
        PasswordExpirationDate,
        AdminReset,
        LogoutDateTimeUTC,
        LogoutMessage,
        LogoutNagInterval,
        FailedLoginCount,
        LoginLockout,
        LoginLockoutTime,
        EarliestLoginTime,
        IsNonInteractiveUser,
        HashPassword,
        Salt,
        Email,
        IsCloudOwner,
        CloudUserId,
        HRBIAccepted,
        HRBIToken,
        IsCloudUser,
        // Members the callers in 018, 050 use; their values follow the highest above.
        AccessRightsDescription = 23,
        AccessRightsVersion = 24,
        FeatureRole = 25,
        IsValidUser = 26,
        Login = 27,
    }
}
