namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;

    using Sage.Zenvato.DataAccess.Collections;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Provides a strongly-typed representation of a User.
    /// </summary>
    [Serializable]
    public class UserDHO : ZenvatoDHO
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserDHO"/> class.
        /// </summary>
        public UserDHO()
            : base()
        {
        }
        #endregion

        #region UserDHO Overrides
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// A <see cref="KeyInfoBase"/>.
        /// </value>
        public override KeyInfoBase Key
        {
            // The key is rebuilt from Guid on every read, so it follows the lazy Guid rule: it can
            // be Guid.Empty for a user with no UserID, and reading it may mint a Guid.
            get { return new KeyInfo<Guid>(this.Guid); }
        }
        #endregion

        #region Data Properties
        /// <summary>
        /// Gets or sets the AccessLevels.
        /// </summary>
        /// <value>
        /// AccessLevel[]
        /// </value>
        public AccessLevel[] AccessLevels
        {
            get
            {
                // A null array is replaced on first read by 180 entries all set to
                // AccessLevel.None, so a user with nothing loaded has no access rather than a null
                // array. The setter stores whatever array it is given, including null or another
                // length, and a later null brings the default back on the next read.
                if (this.m_accessLevels == null)
                {
                    // This length must stay the same as the 180 used in Clone.
                    int count = 180;
                    this.m_accessLevels = new AccessLevel[count];
                    for (int i = 0; i < count; ++i)
                    {
                        this.m_accessLevels[i] = AccessLevel.None;
                    }
                }
                return this.m_accessLevels;
            }

            [DebuggerStepThrough]
            set { m_accessLevels = value; }
        }
        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        /// <value>
        /// System.Guid
        /// </value>
        public System.Guid Guid
        {
            get
            {
                // A Guid is minted lazily only once a UserID has been set, so a blank new user
                // keeps Guid.Empty. Reading Guid on a named user with no stored key changes the
                // object, and each fresh instance gets a different value, so a stored key should
                // be assigned before this getter is read.
                if (this.m_Guid == System.Guid.Empty && !string.IsNullOrEmpty(this.UserID))
                {
                    this.m_Guid = System.Guid.NewGuid();
                }
                return this.m_Guid;
            }

            [DebuggerStepThrough]
            set { m_Guid = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Inactive"/> is or will be inactive.
        /// </summary>
        /// <value>
        /// Boolean
        /// </value>
        public bool Inactive
        {
            [DebuggerStepThrough]
            get { return m_inactive; }

            [DebuggerStepThrough]
            set { m_inactive = value; }
        }
        /// <summary>
        /// Gets or sets the DeprecatedPassword.
        /// </summary>
        /// <value>
        /// String
        /// </value>
        public string DeprecatedPassword
        {
            [DebuggerStepThrough]
            get { return m_deprecatedPassword; }

            [DebuggerStepThrough]
            set { m_deprecatedPassword = value; }
        }
        /// <summary>
        /// Gets or sets the UserID.
        /// </summary>
        /// <value>
        /// String
        /// </value>
        public string UserID
        {
            [DebuggerStepThrough]
            get { return m_userID; }

            [DebuggerStepThrough]
            set { m_userID = value; }
        }
        /// <summary>
        /// Gets or sets the PasswordExpirationDate.
        /// </summary>
        /// <value>
        /// DateTime?
        /// </value>
        public DateTime? PasswordExpirationDate
        {
            [DebuggerStepThrough]
            get { return m_passwordExpirationDate; }

            [DebuggerStepThrough]
            set { m_passwordExpirationDate = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [admin reset].
        /// </summary>
        /// <value>
        /// Boolean
        /// </value>
        public bool AdminReset
        {
            [DebuggerStepThrough]
            get { return m_adminReset; }

            [DebuggerStepThrough]
            set { m_adminReset = value; }
        }
        /// <summary>
        /// Gets or sets the LogoutDateTimeUTC.
        /// </summary>
        /// <value>
        /// DateTime?
        /// </value>
        public DateTime? LogoutDateTimeUTC
        {
            [DebuggerStepThrough]
            get { return m_logoutDateTimeUTC; }

            [DebuggerStepThrough]
            set { m_logoutDateTimeUTC = value; }
        }
        /// <summary>
        /// Gets or sets the LogoutMessage.
        /// </summary>
        /// <value>
        /// String
        /// </value>
        public string LogoutMessage
        {
            [DebuggerStepThrough]
            get { return m_logoutMessage; }

            [DebuggerStepThrough]
            set { m_logoutMessage = value; }
        }
        /// <summary>
        /// Gets or sets the LogoutNagInterval.
        /// </summary>
        /// <value>
        /// Int32
        /// </value>
        public int LogoutNagInterval
        {
            [DebuggerStepThrough]
            get { return m_logoutNagInterval; }

            [DebuggerStepThrough]
            set { m_logoutNagInterval = value; }
        }
        /// <summary>
        /// Gets or sets the FailedLoginCount.
        /// </summary>
        /// <value>
        /// Int32
        /// </value>
        public int FailedLoginCount
        {
            [DebuggerStepThrough]
            get { return m_failedLoginCount; }

            [DebuggerStepThrough]
            set { m_failedLoginCount = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [login lockout].
        /// </summary>
        /// <value>
        /// Boolean
        /// </value>
        public bool LoginLockout
        {
            [DebuggerStepThrough]
            get { return m_loginLockout; }

            [DebuggerStepThrough]
            set { m_loginLockout = value; }
        }
        /// <summary>
        /// Gets or sets the LoginLockoutTime.
        /// </summary>
        /// <value>
        /// DateTime?
        /// </value>
        public DateTime? LoginLockoutTime
        {
            [DebuggerStepThrough]
            get { return m_loginLockoutTime; }

            [DebuggerStepThrough]
            set { m_loginLockoutTime = value; }
        }
        /// <summary>
        /// Gets or sets the EarliestLoginTime.
        /// </summary>
        /// <value>
        /// DateTime?
        /// </value>
        public DateTime? EarliestLoginTime
        {
            [DebuggerStepThrough]
            get { return m_earliestLoginTime; }

            [DebuggerStepThrough]
            set { m_earliestLoginTime = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [a user that is unable to login interactively].
        /// </summary>
        /// <value>
        /// Boolean
        /// </value>
        public bool IsNonInteractiveUser
        {
            [DebuggerStepThrough]
            get { return m_isNonInteractiveUser; }

            [DebuggerStepThrough]
            set { m_isNonInteractiveUser = value; }
        }
        /// <summary>
        /// Gets or sets the Hash Old passwords.
        /// </summary>
        /// <value>
        /// The Hash Old Passwords.
        /// </value>
        public string[] HashOldPasswords
        {
            get
            {
                // Password history holds four previous hashes, matched slot by slot with the four
                // entries of OldSalts. Empty strings rather than nulls mark unused slots, so
                // callers can compare without null checks.
                if (m_oldHashPasswords == null) 
                {
                    m_oldHashPasswords = new string[4];
                    for (int i = 0; i < 4; ++i) 
                    {
                        this.m_oldHashPasswords[i] = string.Empty;
                    }
                }
                return m_oldHashPasswords;
            }

            [DebuggerStepThrough]
            set { m_oldHashPasswords = value; }
        }
        /// <summary>
        /// Gets or sets the Hash password.
        /// </summary>
        /// <value>
        /// The Hash Password.
        /// </value>
        public string HashPassword
        {
            [DebuggerStepThrough]
            get{ return m_hashPassword; }

            [DebuggerStepThrough]
            set { m_hashPassword = value; }
        }
        /// <summary>
        /// Gets or sets the Old salts.
        /// </summary>
        /// <value>
        /// The Hash Old Salt.
        /// </value>
        public string[] OldSalts
        {
            get
            {
                // Kept the same length as HashOldPasswords so each old salt lines up with the old
                // hash at the same index.
                if (m_oldSalts == null)
                {
                    m_oldSalts = new string[4];
                    for (int i = 0; i < 4; ++i)
                    {
                        this.m_oldSalts[i] = string.Empty;
                    }
                }
                return m_oldSalts;
            }

            [DebuggerStepThrough]
            set { m_oldSalts = value; }
        }
        /// <summary>
        /// Gets or sets the Salt.
        /// </summary>
        /// <value>
        /// The Salt.
        /// </value>
        public string Salt
        {
            [DebuggerStepThrough]
            get { return m_salt; }

            [DebuggerStepThrough]
            set { m_salt = value; }
        }

        /// <summary>
        /// Gets or sets the Email.
        /// </summary>
        /// <value>
        /// String
        /// </value>
        public string Email
        {
            [DebuggerStepThrough]
            get { return m_email; }

            [DebuggerStepThrough]
            set { m_email = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is a cloud owner.
        /// </summary>
        public bool IsCloudOwner
        {
            [DebuggerStepThrough]
            get { return m_isCloudOwner; }

            [DebuggerStepThrough]
            set { m_isCloudOwner = value; }
        }

        /// <summary>
        /// Gets or sets the Cloud Id.
        /// </summary>
        public Guid CloudUserId
        {
            [DebuggerStepThrough]
            get { return m_cloudUserId; }

            [DebuggerStepThrough]
            set { m_cloudUserId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has accepted HR via BI or not.
        /// </summary>
        public bool HRBIAccepted
        {
            [DebuggerStepThrough]
            get { return m_biAccepted; }

            [DebuggerStepThrough]
            set { m_biAccepted = value; }
        }

        /// <summary>
        /// Gets or sets token needed for encrypted communication to HR BI .
        /// </summary>
        public Guid HRBIToken
        {
            [DebuggerStepThrough]
            get { return m_biToken; }

            [DebuggerStepThrough]
            set { m_biToken = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is a cloud user. This is set based on 
        /// query information that doesn't exist/isn't known to the business layer.
        /// </summary>
        public bool IsCloudUser
        {
            // The flag comes from query results rather than from user input, so setting it
            // directly only changes this in-memory copy.
            [DebuggerStepThrough]
            get { return m_isCloudUser; }

            [DebuggerStepThrough]
            set { m_isCloudUser = value; }
        }
        #endregion

        #region Method Overrides

        /// <summary>
        /// Gets the group number that the property belongs to.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property to check.
        /// </param>
        /// <returns>
        /// The group number of the property, or -1 if the property belongs to no group.
        /// </returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Every data property, plus "Revision", which is declared outside this class, falls in
            // group 0 and is therefore loaded as one unit. A new persisted property needs a case
            // added here, or IsPropertyLoaded falls back to per-property tracking for it.
            switch (propertyName)
            {
                case "AccessLevels":
                case "Guid":
                case "Inactive":
                case "DeprecatedPassword":
                case "Revision":
                case "UserID":
                case "PasswordExpirationDate":
                case "AdminReset":
                case "LogoutDateTimeUTC":
                case "LogoutMessage":
                case "LogoutNagInterval":
                case "FailedLoginCount":
                case "LoginLockout":
                case "LoginLockoutTime":
                case "EarliestLoginTime":
                case "IsNonInteractiveUser":
                case "HashOldPasswords":
                case "HashPassword":
                case "OldSalts":
                case "Salt":
                case "Email":
                case "IsCloudOwner":
                case "CloudUserId":
                case "HRBIAccepted":
                case "HRBIToken":
                case "IsCloudUser":
                    return 0;
            }
            return -1;
        }
        /// <summary>
        /// Determines whether [is property loaded] [the specified property name].
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property.
        /// </param>
        /// <returns>
        /// <c>true</c> if [is property loaded] [the specified property name]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);

            // Names not in a group, which returns -1, are answered by the base class's
            // per-property check; grouped names are loaded once their whole group has been.
            return groupNumber < 0
                ? base.IsPropertyLoaded(propertyName)
                : base.HasGroupBeenLoaded(groupNumber);
        }
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public override object Clone()
        {
            // base.Clone() is expected to copy fields member by member, so the array fields below
            // would otherwise still point at this instance's arrays; each is replaced with its own
            // copy so edits to the clone's access levels, old hashes or salts do not show through
            // on the original.
            UserDHO dho = (UserDHO)base.Clone();
            if (this.m_accessLevels != null)
            {
                // The copy is always 180 long whatever the source length; a source array set
                // through the AccessLevels setter that is longer than 180 would throw
                // IndexOutOfRangeException in the loop, and a shorter one leaves the tail of the
                // copy at the enum's default value.
                dho.m_accessLevels = new AccessLevel[180];
                for (int i = 0; i < this.m_accessLevels.Length; ++i)
                {
                    // Boxing the element lets the ICloneable test run on a value type; an enum
                    // value never implements ICloneable, so the plain assignment below is the path
                    // taken.
                    object item = this.m_accessLevels[i];
                    if (item is ICloneable)
                    {
                        // All the values in this array are read-only
                        // so this branch should never execute.
                        dho.m_accessLevels[i] = (AccessLevel)((ICloneable)item).Clone();
                    }
                    else
                    {
                        dho.m_accessLevels[i] = this.m_accessLevels[i];
                    }
                }
            }
            // Array.Clone is a shallow copy, which is enough here because strings are immutable. A
            // null array stays null on the clone so its getter can build the default on first use.
            if (this.m_oldHashPasswords != null)
            {
                dho.m_oldHashPasswords = (string[])this.m_oldHashPasswords.Clone();
            }
            if (this.m_oldSalts != null)
            {
                dho.m_oldSalts = (string[])this.m_oldSalts.Clone();
            }
            return dho;
           }
        #endregion

        #region DHO Collections
        /// <summary>
        /// Gets the RoleDHO Collection.
        /// </summary>
        public EntityDHOList Roles
        {
            [DebuggerStepThrough]
            get
            {
                // The role list is created lazily and cached; HasRoles reports whether this has
                // happened, so checking it avoids building a data source just to ask.
                if (this.m_roles == null)
                {
                    RoleDHODataSource source = new RoleDHODataSource();
                    // The role data source captures the Guid at the moment the list is first
                    // built, and reading it here can mint a new Guid as described on the Guid
                    // getter. Setting Guid afterwards does not update an already-created Roles
                    // list.
                    source.UserGuid = this.Guid;

                    this.m_roles = new EntityDHOList(source);
                }
                return this.m_roles;
            }
        }

        /// <summary>
        /// Gets a bool indicating whether the RoleDHO collection has been created.
        /// </summary>
        public bool HasRoles
        {
            [DebuggerStepThrough]
            get { return (this.m_roles != null); }
        }
        #endregion

        #region Member Variables
        private Sage.Zenvato.DataTypes.AccessLevel[] m_accessLevels;
        private System.Guid m_Guid = Guid.Empty;
        private bool m_inactive = false;
        private string m_deprecatedPassword = string.Empty;
        private string m_userID = string.Empty;
        private DateTime? m_passwordExpirationDate = null;
        private bool m_adminReset = false;
        private DateTime? m_logoutDateTimeUTC = null;
        private string m_logoutMessage = string.Empty;
        private int m_logoutNagInterval = 0;
        private int m_failedLoginCount = 0;
        private bool m_loginLockout = false;
        private DateTime? m_loginLockoutTime = null;
        private DateTime? m_earliestLoginTime = null;
        private bool m_isNonInteractiveUser = false;
        private string[] m_oldHashPasswords;
        private string m_hashPassword = string.Empty;
        private string[] m_oldSalts;
        private string m_salt = string.Empty;
        private string m_email = string.Empty;
        private bool m_isCloudOwner = false;
        private System.Guid m_cloudUserId = Guid.Empty;
        private bool m_biAccepted = false;
        private System.Guid m_biToken = Guid.Empty;
        private bool m_isCloudUser = false;

        /// <summary>
        /// The RoleDHO collection
        /// </summary>
        private EntityDHOList m_roles = null;

        #endregion
    }
}
