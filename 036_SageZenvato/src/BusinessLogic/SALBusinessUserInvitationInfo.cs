/*
 * Wraps a user's cloud business-invitation state and keeps the token, acceptance, email, cloud
 * user id, user id and name as per-user preferences. Each preference is keyed by category, UserId
 * and a key that ends in the product code. An instance built from a User reloads that user and
 * copies its fields into the preferences in memory, while one built from a user id has no User and
 * copies nothing. Preference objects are created lazily on first access and held in fields. Save
 * writes only the ones that exist, after storing the derived cloud-user flag on the user record,
 * and Delete removes stored preferences and clears their fields.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.BusinessLogic
{
    public class SALBusinessUserInvitationInfo : IUserBusinessInvitationInfo
    {
        /// <summary>
        /// Read once when the type is first used, and appended to every preference key below, so
        /// the stored keys change whenever this resource value differs.
        /// </summary>
        public static readonly string ProductCode = ResourceManager.Instance.GetString("ConnectedBridgeProductCode");
        public static readonly string CategoryId = "BusInvStatus";
        public static readonly string TokenPreferenceKey = "BIToken" + ProductCode;
        public static readonly string AcceptedPreferenceKey = "BIAccepted" + ProductCode;
        public static readonly string EmailPreferenceKey = "BIEmail" + ProductCode;
        public static readonly string CloudIdPreferenceKey = "BICloudId" + ProductCode;
        public static readonly string UserIdPreferenceKey = "BIUserId" + ProductCode;
        public static readonly string UserNamePreferenceKey = "BIName" + ProductCode;

        /// <summary>
        /// Creates the SALBusinessUserInvitationInfo object from a PBI User if possible.
        /// </summary>
        /// <remarks> if the user is not there just copy what we have to the object.
        /// </remarks>
        /// <param name="user"></param>
        public SALBusinessUserInvitationInfo(User user)
        {
            // Both checks run before anything is loaded, so a null user or one with an empty
            // UserID fails at once.
            if(user == null)
            {
                throw new ArgumentNullException("user");
            }
            if(string.IsNullOrEmpty(user.UserID))
            {
                throw new ArgumentException("'UserID' cannot be null or empty.", "UserID");
            }

            // Reloads the user by Guid so the copied fields come from the stored record. If
            // loading throws for any reason, the passed-in object is used as it is.
            try
            {
                m_user = new User();
                m_user.Load(user.Guid);
            }
            catch(Exception)
            {
                m_user = user;
            }

            // UserId must be set before UpdateFieldsFromUser runs, because each lazy preference
            // getter reads UserId when it first builds its preference. In the reverse order the
            // preferences would be keyed with a null id.
            UserId = m_user.UserID;
            UpdateFieldsFromUser();
        }

        /// <summary>
        /// Creates the SALBusinessUserInvitationInfo object from a user id.
        /// Intended for creating invitation info for an owner while still in setup. Setup user
        /// has no User object.
        /// </summary>
        /// <param name="userId"></param>
        public SALBusinessUserInvitationInfo(string userId)
        {
            // This path has no User, so m_user stays null: IsCloudOwner is false, Roles carries no
            // role names, and no fields are copied into preferences.
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("'userId' cannot be null or empty.", "userId");
            }

            m_user = null;
            UserId = userId;
        }


        /// <summary>
        /// The user's loginName
        /// </summary>
        public string UserId { get; private set; }

        /// <summary>
        /// Is this user the cloud owner.
        /// </summary>
        public bool IsCloudOwner => m_user != null && m_user.IsCloudOwner;

        /// <summary>
        /// The list of roles the user is participating in.
        /// </summary>
        public OrgUserRoleInfo Roles
        {
            get
            {
                // The tenant id comes from system preferences, and a missing or unparsable value
                // leaves it as Guid.Empty.
                CloudOnboardingSystemPreferences sysPref = new CloudOnboardingSystemPreferences();
                Guid tenId = Guid.Empty;
                Guid.TryParse(sysPref.CloudTenantID, out tenId);

                OrgUserRoleInfo roleInfo = new OrgUserRoleInfo()
                {
                    RoleName = new List<string>(),
                    TenantId = tenId,
                    ProductCode = ProductCode,
                };

                // A loaded user always gets the standard role, and gets the user-admin role only
                // when the Users permission is at Edit level. A user with lower access returns one
                // role name, and an instance built from a user id returns none.
                if (m_user != null)
                {
                    roleInfo.RoleName.Add(ResourceManager.Instance.GetString("ConnectedBridge.UserRole.Standard"));
                    if (m_user.GetAccessLevel(PermissionType.Users) == AccessLevel.Edit)
                    {
                        roleInfo.RoleName.Add(ResourceManager.Instance.GetString("ConnectedBridge.UserRole.UserAdmin"));
                    }
                }

                return roleInfo;
            }
        }

        /// <summary>
        /// The user's invitation accepted
        /// </summary>
        public bool Accepted
        {
            get { return AcceptedPreference.UserPreferenceValue; }
            set { AcceptedPreference.UserPreferenceValue = value; }
        }

        /// <summary>
        /// The user's invitation token
        /// </summary>
        public Guid Token
        {
            get
            {
                Guid token = Guid.Empty;
                // A missing or malformed stored value fails TryParse and yields Guid.Empty, which
                // IsCloudUser treats as no pending invitation.
                Guid.TryParse(TokenPreference.UserPreferenceValue, out token);
                return token;
            }
            set
            {
                TokenPreference.UserPreferenceValue = value.ToString();
            }
        }

        /// <summary>
        /// The user's invitation email
        /// </summary>
        public string Email => EmailPreference.UserPreferenceValue;

        /// <summary>
        /// The invited TBUser's cloud user id. Connected users have their cloud user id set here.
        /// </summary>
        public Guid CloudUserId
        {
            get
            {
                Guid cloudId = Guid.Empty;
                Guid.TryParse(CloudUserIdPreference.UserPreferenceValue, out cloudId);
                return cloudId;
            }
            set
            {
                // The value goes to the preference and is mirrored onto the User in memory. The
                // User is only persisted when Save runs and the user still exists.
                CloudUserIdPreference.UserPreferenceValue = value.ToString();
                if (m_user != null)
                {
                    m_user.CloudUserId = value;
                }
            }
        }

        /// <summary>
        /// The user's name
        /// </summary>
        public string UserName => UserNamePreference.UserPreferenceValue;


        /// <summary>
        /// The TB User object.
        /// </summary>
        public User User => m_user;

        /// <summary>
        /// Return whether the user is invited to or connected with the cloud.
        /// </summary>
        public bool IsCloudUser => Token != Guid.Empty || (Accepted == true && CloudUserId != Guid.Empty);

        /// <summary>
        /// Delete the user preferences.
        /// </summary>
        public void Delete()
        {
            // Each preference is deleted only if it is stored, and its field is cleared so that
            // Save skips it and the next access builds a new one. The check itself goes through
            // the lazy getter, so a preference that was never stored is created here and its field
            // stays set.
            if(AcceptedPreference.StoredPreferenceExists)
            {
                AcceptedPreference.Delete();
                m_acceptedPreference = null;
            }
            if (TokenPreference.StoredPreferenceExists)
            {
                TokenPreference.Delete();
                m_tokenPreference = null;
            }
            if (EmailPreference.StoredPreferenceExists)
            {
                EmailPreference.Delete();
                m_emailPreference = null;
            }
            if (CloudUserIdPreference.StoredPreferenceExists)
            {
                CloudUserIdPreference.Delete();
                m_cloudUserIdPreference = null;
            }
            if (UserIdPreference.StoredPreferenceExists)
            {
                UserIdPreference.Delete();
                m_userIdPreference = null;
            }
            if (UserNamePreference.StoredPreferenceExists)
            {
                UserNamePreference.Delete();
                m_userNamePreference = null;
            }
        }

        /// <summary>
        /// Save the user preferences.
        /// </summary>
        /// <remarks>
        /// Don't call destructive methods on Cloud Owner user.
        /// </remarks>
        public void Save()
        {
            // The cloud owner is never written: neither its User record nor any preference is
            // saved. For other users, a preference field that is still null was not touched since
            // construction or Delete, so nothing is written for it.
            if (!IsCloudOwner)
            {
                // Save the user is cloud state. Used by GetConnectedUsers
                if (m_user != null && User.DoesUserExist(m_user.Guid))
                {
                    // Evaluating IsCloudUser reads Token, Accepted and CloudUserId, which creates
                    // those preference fields if they are absent, so the checks below save them
                    // too. For example, an empty token with Accepted true and a non-empty cloud id
                    // gives true.
                    m_user.IsCloudUser = IsCloudUser;
                    m_user.Save();
                }
                // Save all the Preferences if they have been set (i.e. not null)
                if(m_acceptedPreference != null)
                {
                    AcceptedPreference.Save();
                }
                if (m_tokenPreference != null)
                {
                    TokenPreference.Save();
                }
                if (m_emailPreference != null)
                {
                    EmailPreference.Save();
                }
                if (m_cloudUserIdPreference != null)
                {
                    CloudUserIdPreference.Save();
                }
                if (m_userIdPreference != null)
                {
                    UserIdPreference.Save();
                }
                if (m_userNamePreference != null)
                {
                    UserNamePreference.Save();
                }
            }
        }

        private void UpdateFieldsFromUser()
        {
            // Values are only set in memory here. A null Email or Name becomes an empty string so
            // the string preferences never hold null. The CloudUserId Guid is stored as text,
            // which the CloudUserId getter parses back.
            if (m_user != null)
            {
                // Copy the things from the user that we can.
                EmailPreference.UserPreferenceValue = m_user.Email ?? String.Empty;
                CloudUserIdPreference.UserPreferenceValue = m_user.CloudUserId.ToString();
                UserIdPreference.UserPreferenceValue = m_user.UserID;
                UserNamePreference.UserPreferenceValue = m_user.Name ?? String.Empty;
            }
        }

        #region Lazy preference loading
        private StringUserPreference TokenPreference
        {
            get
            {
                // Each getter builds its preference on first use with the current UserId and
                // caches it in the field. That non-null field is what makes Save write the
                // preference.
                m_tokenPreference = m_tokenPreference ?? new StringUserPreference(CategoryId, UserId, TokenPreferenceKey);
                return m_tokenPreference;
            }
        }

        private BoolUserPreference AcceptedPreference
        {
            get
            {
                m_acceptedPreference = m_acceptedPreference ?? new BoolUserPreference(CategoryId, UserId, AcceptedPreferenceKey);
                return m_acceptedPreference;
            }
        }

        private StringUserPreference EmailPreference
        {
            get
            {
                m_emailPreference = m_emailPreference ?? new StringUserPreference(CategoryId, UserId, EmailPreferenceKey);
                return m_emailPreference;
            }
        }

        private StringUserPreference CloudUserIdPreference
        {
            get
            {
                m_cloudUserIdPreference = m_cloudUserIdPreference ?? new StringUserPreference(CategoryId, UserId, CloudIdPreferenceKey);
                return m_cloudUserIdPreference;
            }
        }

        private StringUserPreference UserIdPreference
        {
            get
            {
                m_userIdPreference = m_userIdPreference ?? new StringUserPreference(CategoryId, UserId, UserIdPreferenceKey);
                return m_userIdPreference;
            }
        }

        private StringUserPreference UserNamePreference
        {
            get
            {
                m_userNamePreference = m_userNamePreference ?? new StringUserPreference(CategoryId, UserId, UserNamePreferenceKey);
                return m_userNamePreference;
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Null when the instance is built from a user id alone. Every member that calls into the
        /// User first checks for this.
        /// </summary>
        private User m_user;
        private StringUserPreference m_tokenPreference;
        private BoolUserPreference m_acceptedPreference;
        private StringUserPreference m_emailPreference;
        private StringUserPreference m_cloudUserIdPreference;
        private StringUserPreference m_userIdPreference;
        private StringUserPreference m_userNamePreference;
        #endregion Private Members
    }
}
