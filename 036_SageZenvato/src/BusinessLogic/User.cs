/*
 * Holds one user record as a change-tracked business object over a UserDHO data holder, and adds
 * role-based permissions, password hashing and history, login checks, validation and logout
 * timing. Each property setter skips equal values, calls PrePropertySet, writes the DHO and calls
 * PostPropertySet in a finally block, so change notification runs even when the write throws.
 * Loading, deleting and existence checks go through the UserDLO singleton by either a string user
 * ID key or a Guid key. Saving runs PreSave (password history shift and expiry date), PerformSave
 * (roles, when the Roles feature is off) and PostSave, and transmits insert, update or delete
 * notifications. Static caches for the interactive user count and the role permission list are
 * shared across instances and cleared by company open and close events and by saves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.EFT;
using System.Linq;

using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;

using System.Threading.Tasks;
using System.Net.Http;
using UserProperty = Sage.Zenvato.DataTypes.PropertyEnums.UserProperty;

namespace Sage.Zenvato.BusinessLogic
{
	#region User
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(UserDLO))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(UserFactory))]
	
	public partial class User : AuditedMaintenanceBusinessObject, IKeyedData<KeyInfo<Guid>>, IPermissions
	{
        #region Constants
	    /// <summary>
	    /// The MaxLength literals 17 and 16 on DeprecatedPassword and UserID repeat these values
	    /// instead of referencing the constants, so changing a constant here does not move those
	    /// limits.
	    /// </summary>
	    public const int LENGTH_DEPRECATED_PASSWORD = 17;	// 16 chars + Null
        public const int LENGTH_USER_ID = 16;				// 16 chars + Null
		public const int LENGTH_LOGOUT_MESSAGE = 520;		// 260 chars + Null
        /// <summary>
        /// These four 88-character limits feed the ValidateStringLength attributes on
        /// HashOldPasswords, HashPassword, OldSalts and Salt.
        /// </summary>
        public const int LENGTH_HASH_OLD_PASSWORDS = 88;    // Computed length of SHA256 as Base 64 string (32 chars length of hash, 88 length of string). 
        public const int LENGTH_HASH_PASSWORD = 88;         // Computed length of SHA256 as Base 64 string (32 chars length of hash, 88 length of string). 
        public const int LENGTH_OLD_SALTS = 88;             // Computed length of SHA256 as Base 64 string (32 chars length of hash, 88 length of string).
        public const int LENGTH_SALT = 88;                  // Computed length of SHA256 as Base 64 string (32 chars length of hash, 88 length of string). 
        /// <summary>
        /// Caps Email through its attribute; IsValidSageIDEmail separately accepts up to 189
        /// characters, so this attribute is the tighter bound on stored addresses.
        /// </summary>
        public const int LENGTH_EMAIL = 64;                 // CAAST-65907 PCI-DSS: UI Audit- Username entry field does not support the maximum supported length
		#endregion
		
        /// <summary>
        /// Lazily built wrapper over the DHO's roles. AttachToDataSource and DetachFromDataSource
        /// reset it to null so that the next Roles access rebuilds it against the current DHO.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.Collections.RoleList m_roles;
        /// <summary>
        /// Lazily created wrappers over the DHO's password history arrays. The two arrays are
        /// parallel: the salt at index i is the one that produced the hash at index i, and
        /// ShiftHistoricalHashAndSalt moves them in lockstep.
        /// </summary>
        PrimitiveOwnedArray<string> m_oldHashPasswords;
        PrimitiveOwnedArray<string> m_oldSalts;
        /// <summary>
        /// Set by callers before a save. PreSave reads it to decide whether to stamp a new
        /// PasswordExpirationDate, and PostSave clears it once the object is unchanged.
        /// </summary>
        private bool m_isPasswordChanging;

       	/// <summary>
       	/// Shared by the UserSaved and UserDeleted accessors, so OnLegacyNotificationEvent is
       	/// registered with the dispatcher only once however many handlers subscribe.
       	/// </summary>
       	private static bool s_registeredForLegacyEvents = false;

		public User()
		{
            // All constructors except the two Entity-parent ones set the Normal merge rule.
            this.MergeRule = TableMergeRule.Normal;
        }

		public User(KeyInfoBase key)
			: base(key)
		{
            this.MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// Constructor that sets the back pointer as well.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentPropertyName"></param>
        public User(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            this.MergeRule = TableMergeRule.Normal;
        }


		#region DHO Constructors & Accessors

		/// <summary>
		/// Constructor that assigns a DHO to the new component
		/// </summary>
		/// <param name="dho">The data holding object to use with the new object</param>
		public User(UserDHO dho)
		{
			// The DHO is attached before anything else reads MyDHO, because every property getter
			// dereferences it.
			SetDHO(dho);
            this.MergeRule = TableMergeRule.Normal;
        }

		/// <summary>
		/// Constructor that assigns a DHO and sets the back pointer as well
		/// </summary>
		/// <param name="parent">The business object that is the parent of this business object</param>
		/// <param name="parentPropertyName">The name of the parent's property that we are a part of</param>
		/// <param name="dho">The data holding object to use with the new object</param>
		public User(ITracksChanges parent, string parentPropertyName, UserDHO dho)
            : base(parent, parentPropertyName)
		{
			this.SetDHO(dho);
            this.MergeRule = TableMergeRule.Normal;
        }

		/// <summary>
		/// The data holding object contained by the business object
		/// </summary>
		protected UserDHO MyDHO
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return DHO as UserDHO; }
		}
		#endregion
		
		#region IKeyedData Members

	    /// <summary>
	    /// Null when the DHO's key is not a KeyInfo&lt;Guid&gt;, for example a key built from the
	    /// string user ID.
	    /// </summary>
	    public KeyInfo<Guid> Key
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return MyDHO.Key as KeyInfo<Guid>; }
		}

		protected override EntityDLO DLO
		{
			// Every User instance shares the one UserDLO singleton for storage access.
			get{ return UserDLO.Instance; }
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Required properties of _BusinessLogicObject
		/// </summary>
		public AccessLevel[] AccessLevels
		{
			get { return MyDHO.AccessLevels; }
			set 	
			{
				// The check compares array references, so changing an element in place (as the
				// IsAdmin setter does) does not pass through this setter or its notifications.
				if (AccessLevels != value)
				{
					// PrePropertySet receives the old and new value before the write; the finally
					// block below guarantees the matching PostPropertySet even if the DHO
					// assignment throws. Every scalar property in this class follows the same
					// pattern.
					PrePropertySet("AccessLevels",AccessLevels,value);
					try
					{
						MyDHO.AccessLevels = value;
					}
					finally
					{
						PostPropertySet("AccessLevels", value);
					}
				}
			}
		}
		public System.Guid Guid
		{
			get { return MyDHO.Guid; }
			set 	
			{
				if (Guid != value)
				{
					PrePropertySet("Guid",Guid,value);
					try
					{
						MyDHO.Guid = value;
					}
					finally
					{
						PostPropertySet("Guid", value);
					}
				}
			}
		}
		public bool Inactive
		{
			get { return MyDHO.Inactive; }
			set 	
			{
				if (Inactive != value)
				{
					PrePropertySet("Inactive",Inactive,value);
					try
					{
						MyDHO.Inactive = value;
					}
					finally
					{
						PostPropertySet("Inactive", value);
					}
				}
			}
		}
        [ValidateStringLength(MaxLength=17)]
        public string DeprecatedPassword
		{
			get { return MyDHO.DeprecatedPassword; }
			set 	
			{
				if (DeprecatedPassword != value)
				{
					PrePropertySet("DeprecatedPassword",DeprecatedPassword,value);
					try
					{
						MyDHO.DeprecatedPassword = value;
					}
					finally
					{
						PostPropertySet("DeprecatedPassword", value);
					}
				}
			}
		}

	    /// <summary>
	    /// UserID and Name both write MyDHO.UserID but report the change under different property
	    /// names, so listeners see "UserID" or "Name" depending on which one the caller used.
	    /// </summary>
	    [ValidateStringLength(MaxLength=16)]
        public string UserID
		{
			get { return MyDHO.UserID; }
			set 	
			{
				if (UserID != value)
				{
					PrePropertySet("UserID",UserID,value);
					try
					{
						MyDHO.UserID = value;
					}
					finally
					{
						PostPropertySet("UserID", value);
					}
				}
			}
		}
		/// <summary>
		/// Null means no expiry date is set. IsPasswordExpired writes either null or a default
		/// DateTime here, and PreSave fills it from the company's expiration interval.
		/// </summary>
		public System.DateTime? PasswordExpirationDate
		{
			get { return MyDHO.PasswordExpirationDate; }
			set 	
			{
				if (PasswordExpirationDate != value)
				{
					PrePropertySet("PasswordExpirationDate",PasswordExpirationDate,value);
					try
					{
						MyDHO.PasswordExpirationDate = value;
					}
					finally
					{
						PostPropertySet("PasswordExpirationDate", value);
					}
				}
			}
		}
		public bool AdminReset
		{
			get { return MyDHO.AdminReset; }
			set 	
			{
				if (AdminReset != value)
				{
					PrePropertySet("AdminReset",AdminReset,value);
					try
					{
						MyDHO.AdminReset = value;
					}
					finally
					{
						PostPropertySet("AdminReset", value);
					}
				}
			}
		}

        /// <summary>
        /// UTC DateTime representing when user should be logged out
        /// </summary>
		public System.DateTime? LogoutDateTimeUTC
		{
			get { return MyDHO.LogoutDateTimeUTC; }
			set 	
			{
				if (LogoutDateTimeUTC != value)
				{
					PrePropertySet("LogoutDateTimeUTC",LogoutDateTimeUTC,value);
					try
					{
						MyDHO.LogoutDateTimeUTC = value;
					}
					finally
					{
						PostPropertySet("LogoutDateTimeUTC", value);
					}
				}
			}
		}
		
		/// <summary>
		/// Limited to 520 through the LENGTH_LOGOUT_MESSAGE constant; GetUserLogoutInfo treats an
		/// empty message as "nothing to show".
		/// </summary>
		[ValidateStringLength(MaxLength=LENGTH_LOGOUT_MESSAGE)]
		public string LogoutMessage
		{
			get { return MyDHO.LogoutMessage; }
			set 	
			{
				if (LogoutMessage != value)
				{
					PrePropertySet("LogoutMessage",LogoutMessage,value);
					try
					{
						MyDHO.LogoutMessage = value;
					}
					finally
					{
						PostPropertySet("LogoutMessage", value);
					}
				}
			}
		}
		
		public int LogoutNagInterval
		{
			get { return MyDHO.LogoutNagInterval; }
			set 	
			{
				if (LogoutNagInterval != value)
				{
					PrePropertySet("LogoutNagInterval",LogoutNagInterval,value);
					try
					{
						MyDHO.LogoutNagInterval = value;
					}
					finally
					{
						PostPropertySet("LogoutNagInterval", value);
					}
				}
			}
		}
		
		/// <summary>
		/// Read and written as a plain count here; the lockout fields beside it are stored the same
		/// way with no logic in this class.
		/// </summary>
		public int FailedLoginCount
		{
			get { return MyDHO.FailedLoginCount; }
			set 	
			{
				if (FailedLoginCount != value)
				{
					PrePropertySet("FailedLoginCount",FailedLoginCount,value);
					try
					{
						MyDHO.FailedLoginCount = value;
					}
					finally
					{
						PostPropertySet("FailedLoginCount", value);
					}
				}
			}
		}
		
		public bool LoginLockout
		{
			get { return MyDHO.LoginLockout; }
			set 	
			{
				if (LoginLockout != value)
				{
					PrePropertySet("LoginLockout",LoginLockout,value);
					try
					{
						MyDHO.LoginLockout = value;
					}
					finally
					{
						PostPropertySet("LoginLockout", value);
					}
				}
			}
		}
		
        /// <summary>
        /// Local (DLO-determined) datetime when a user was locked out
        /// </summary>
		public System.DateTime? LoginLockoutTime
		{
			get { return MyDHO.LoginLockoutTime; }
			set 	
			{
				if (LoginLockoutTime != value)
				{
					PrePropertySet("LoginLockoutTime",LoginLockoutTime,value);
					try
					{
						MyDHO.LoginLockoutTime = value;
					}
					finally
					{
						PostPropertySet("LoginLockoutTime", value);
					}
				}
			}
		}
		
        /// <summary>
        /// Local (DLO-determined) datetime when a user can next login
        /// </summary>
		public System.DateTime? EarliestLoginTime
		{
			get { return MyDHO.EarliestLoginTime; }
			set 	
			{
				if (EarliestLoginTime != value)
				{
					PrePropertySet("EarliestLoginTime",EarliestLoginTime,value);
					try
					{
						MyDHO.EarliestLoginTime = value;
					}
					finally
					{
						PostPropertySet("EarliestLoginTime", value);
					}
				}
			}
		}
		
		public bool IsNonInteractiveUser
		{
			get { return MyDHO.IsNonInteractiveUser; }
			set 	
			{
				if (IsNonInteractiveUser != value)
				{
					PrePropertySet("IsNonInteractiveUser",IsNonInteractiveUser,value);
					try
					{
						MyDHO.IsNonInteractiveUser = value;
					}
					finally
					{
						PostPropertySet("IsNonInteractiveUser", value);
					}
				}
			}
		}

        /// <summary>
        /// The attribute applies the 88-character limit to the history array property; how it is
        /// checked per element depends on ValidateStringLength.
        /// </summary>
        [ValidateStringLength(MaxLength = LENGTH_HASH_OLD_PASSWORDS)]
        public PrimitiveOwnedArray<string> HashOldPasswords
		{
            get
            {
                // The wrapper is created on first read and passes this object and the property
                // name, so element writes such as HashOldPasswords[i] = x are reported as changes
                // to this user.
                if (m_oldHashPasswords == null)
                {
                    m_oldHashPasswords = new PrimitiveOwnedArray<string>(this, "HashOldPasswords", MyDHO.HashOldPasswords);
                }
                return m_oldHashPasswords;
            }
			set 	
			{
				// Compares against the cached wrapper field rather than the getter, while
				// PrePropertySet below reads the getter, which may create a wrapper first so the
				// old value passed is never null.
				if (m_oldHashPasswords != value)
				{
					PrePropertySet("HashOldPasswords", HashOldPasswords, value);
					try
					{
                        m_oldHashPasswords = value;
                        if (m_oldHashPasswords != null)
                        {
                            // Reparents the incoming wrapper so its element changes report to this
                            // user, then points the DHO at the same backing array so storage and
                            // wrapper stay in step.
                            m_oldHashPasswords.SetParentInfo(this, "HashOldPasswords");
                            MyDHO.HashOldPasswords = m_oldHashPasswords.Data;
                        }
                        else
                        {
                            MyDHO.HashOldPasswords = null;
                        }
					}
					finally
					{
						PostPropertySet("HashOldPasswords", value);
					}
				}
			}
		}
		[ValidateStringLength(MaxLength=LENGTH_HASH_PASSWORD)]
		public string HashPassword
		{
			get { return MyDHO.HashPassword; }
			set 	
			{
				if (HashPassword != value)
				{
					PrePropertySet("HashPassword",HashPassword,value);
					try
					{
						MyDHO.HashPassword = value;
					}
					finally
					{
						PostPropertySet("HashPassword", value);
					}
				}
			}
		}

        [ValidateStringLength(MaxLength = LENGTH_OLD_SALTS)]
        public PrimitiveOwnedArray<string> OldSalts
		{
            get
            {
                if (m_oldSalts == null)
                {
                    // Same lazy wrapping as HashOldPasswords; ShiftHistoricalHashAndSalt indexes
                    // both wrappers with the same positions.
                    m_oldSalts = new PrimitiveOwnedArray<string>(this, "OldSalts", MyDHO.OldSalts);
                }
                return m_oldSalts;
            }
			set 	
			{
				if (m_oldSalts != value)
				{
					PrePropertySet("OldSalts", OldSalts, value);
					try
					{
                        m_oldSalts = value;
                        if (m_oldSalts != null)
                        {
                            m_oldSalts.SetParentInfo(this, "OldSalts");
                            MyDHO.OldSalts = m_oldSalts.Data;
                        }
                        else
                        {
                            MyDHO.OldSalts = null;
                        }
					}
					finally
					{
						PostPropertySet("OldSalts", value);
					}
				}
			}
		}

		/// <summary>
		/// Paired with HashPassword: SetHashAndSalt replaces both together and
		/// IsValidUserTypedPassword hashes the typed password with this value.
		/// </summary>
		[ValidateStringLength(MaxLength=LENGTH_SALT)]
		public string Salt
		{
			get { return MyDHO.Salt; }
			set 	
			{
				if (Salt != value)
				{
					PrePropertySet("Salt",Salt,value);
					try
					{
						MyDHO.Salt = value;
					}
					finally
					{
						PostPropertySet("Salt", value);
					}
				}
			}
		}

        [ValidateStringLength(MaxLength = LENGTH_EMAIL)]
		public string Email
		{
			get { return MyDHO.Email; }
			set 	
			{
				if (Email != value)
				{
					PrePropertySet("Email",Email,value);
					try
					{
						MyDHO.Email = value;
					}
					finally
					{
						PostPropertySet("Email", value);
					}
				}
			}
		}

        /// <summary>
        /// The cloud and token properties below are stored values only; HasSageAccount,
        /// CanEditEmail and ValidateEmail combine them.
        /// </summary>
        public bool IsCloudOwner
        {
            get { return MyDHO.IsCloudOwner; }
            set
            {
                if (IsCloudOwner != value)
                {
                    PrePropertySet("IsCloudOwner", IsCloudOwner, value);
                    try
                    {
                        MyDHO.IsCloudOwner = value;
                    }
                    finally
                    {
                        PostPropertySet("IsCloudOwner", value);
                    }
                }
            }
        }

        public System.Guid CloudUserId
        {
            get { return MyDHO.CloudUserId; }
            set
            {
                if (CloudUserId != value)
                {
                    PrePropertySet("CloudUserId", CloudUserId, value);
                    try
                    {
                        MyDHO.CloudUserId = value;
                    }
                    finally
                    {
                        PostPropertySet("CloudUserId", value);
                    }
                }
            }
        }

        public bool HRBIAccepted
        {
            get { return MyDHO.HRBIAccepted; }
            set
            {
                if (HRBIAccepted != value)
                {
                    PrePropertySet("HRBIAccepted", HRBIAccepted, value);
                    try
                    {
                        MyDHO.HRBIAccepted = value;
                    }
                    finally
                    {
                        PostPropertySet("HRBIAccepted", value);
                    }
                }
            }
        }

        public System.Guid HRBIToken
        {
            get { return MyDHO.HRBIToken; }
            set
            {
                if (HRBIToken != value)
                {
                    PrePropertySet("HRBIToken", HRBIToken, value);
                    try
                    {
                        MyDHO.HRBIToken = value;
                    }
                    finally
                    {
                        PostPropertySet("HRBIToken", value);
                    }
                }
            }
        }

        public bool IsCloudUser
        {
            get { return MyDHO.IsCloudUser; }
            set
            {
                if (IsCloudUser != value)
                {
                    PrePropertySet("IsCloudUser", IsCloudUser, value);
                    try
                    {
                        MyDHO.IsCloudUser = value;
                    }
                    finally
                    {
                        PostPropertySet("IsCloudUser", value);
                    }
                }
            }
        }

		#endregion

		#region Type specific methods
		#region Overrides and Overridables

        /// <summary>
        /// Called by the base class when it needs a fresh data holder for this type.
        /// </summary>
        protected override EntityDHO CreateDHO()
		{  
			return new UserDHO();
		}

		/// <summary>
		/// Causes the business object to remove its info as an original save,
		/// keeping any other information it may have.
		/// </summary>
		protected override void ResetAsAddedInternal()
		{
			base.ResetAsAddedInternal();
			MyDHO.Guid = System.Guid.Empty;
			MyDHO.UserID = String.Empty;
		}
		
        /// <summary>
        /// Allows a business object to go through a merge and manually merge each prop
        /// </summary>
        /// <param name="fromDisk">The object that has the Information on disk</param>
        /// <param name="throwIfMergeRequired">If true, this method will throw an exception if there is a problem merging, otherwise the business data is loaded to match the disk</param>
        public override void Merge(object fromDisk, bool throwIfMergeRequired)
        {
            base.Merge(fromDisk, throwIfMergeRequired);
			User fromDiskSpecific = fromDisk as User;
			if ( null == fromDiskSpecific )
			{
				// A fromDisk that is not a User is reported as a merge failure with property
				// "none" rather than silently ignored.
				throw new MergePropertyException("User", "none", this, null); 
			}
			bool changed;
			object currentValue;
			
			// When the property is unchanged, currentValue is replaced by the live value so the
			// comparison below always uses the value the local edit started from.
			changed = GetOriginalFieldValue("AccessLevels", out currentValue); 
			if ( ! changed )
			{
				currentValue = AccessLevels;
			}
			// Object.Equals compares the AccessLevels arrays by reference, so two arrays with the
			// same levels still count as different here.
			if ( ! Object.Equals(currentValue, fromDiskSpecific.AccessLevels ))
			{
				if ( changed )
				{
					// Scalar conflicts throw regardless of throwIfMergeRequired, which is only
					// forwarded to the base merge and to PerformSpecialMerging.
					throw new MergePropertyException("User", "AccessLevels", AccessLevels, fromDiskSpecific.AccessLevels);
				}
				else
				{
					AccessLevels = fromDiskSpecific.AccessLevels; 
				}
			}
			
			changed = GetOriginalFieldValue("Guid", out currentValue); 
			if ( ! changed )
			{
				currentValue = Guid;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.Guid ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "Guid", Guid, fromDiskSpecific.Guid);
				}
				else
				{
					Guid = fromDiskSpecific.Guid; 
				}
			}
			
			changed = GetOriginalFieldValue("Inactive", out currentValue); 
			if ( ! changed )
			{
				currentValue = Inactive;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.Inactive ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "Inactive", Inactive, fromDiskSpecific.Inactive);
				}
				else
				{
					Inactive = fromDiskSpecific.Inactive; 
				}
			}
			
			changed = GetOriginalFieldValue("DeprecatedPassword", out currentValue); 
			if ( ! changed )
			{
				currentValue = DeprecatedPassword;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.DeprecatedPassword ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "DeprecatedPassword", DeprecatedPassword, fromDiskSpecific.DeprecatedPassword);
				}
				else
				{
					DeprecatedPassword = fromDiskSpecific.DeprecatedPassword; 
				}
			}
			
			changed = GetOriginalFieldValue("UserID", out currentValue); 
			if ( ! changed )
			{
				currentValue = UserID;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.UserID ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "UserID", UserID, fromDiskSpecific.UserID);
				}
				else
				{
					UserID = fromDiskSpecific.UserID; 
				}
			}
			
			changed = GetOriginalFieldValue("PasswordExpirationDate", out currentValue); 
			if ( ! changed )
			{
				currentValue = PasswordExpirationDate;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.PasswordExpirationDate ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "PasswordExpirationDate", PasswordExpirationDate, fromDiskSpecific.PasswordExpirationDate);
				}
				else
				{
					PasswordExpirationDate = fromDiskSpecific.PasswordExpirationDate; 
				}
			}
			
			changed = GetOriginalFieldValue("AdminReset", out currentValue); 
			if ( ! changed )
			{
				currentValue = AdminReset;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.AdminReset ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "AdminReset", AdminReset, fromDiskSpecific.AdminReset);
				}
				else
				{
					AdminReset = fromDiskSpecific.AdminReset; 
				}
			}
			
			changed = GetOriginalFieldValue("LogoutDateTimeUTC", out currentValue); 
			if ( ! changed )
			{
				currentValue = LogoutDateTimeUTC;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.LogoutDateTimeUTC ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "LogoutDateTimeUTC", LogoutDateTimeUTC, fromDiskSpecific.LogoutDateTimeUTC);
				}
				else
				{
					LogoutDateTimeUTC = fromDiskSpecific.LogoutDateTimeUTC; 
				}
			}
			
			changed = GetOriginalFieldValue("LogoutMessage", out currentValue); 
			if ( ! changed )
			{
				currentValue = LogoutMessage;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.LogoutMessage ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "LogoutMessage", LogoutMessage, fromDiskSpecific.LogoutMessage);
				}
				else
				{
					LogoutMessage = fromDiskSpecific.LogoutMessage; 
				}
			}
			
			changed = GetOriginalFieldValue("LogoutNagInterval", out currentValue); 
			if ( ! changed )
			{
				currentValue = LogoutNagInterval;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.LogoutNagInterval ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "LogoutNagInterval", LogoutNagInterval, fromDiskSpecific.LogoutNagInterval);
				}
				else
				{
					LogoutNagInterval = fromDiskSpecific.LogoutNagInterval; 
				}
			}
			
			changed = GetOriginalFieldValue("FailedLoginCount", out currentValue); 
			if ( ! changed )
			{
				currentValue = FailedLoginCount;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.FailedLoginCount ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "FailedLoginCount", FailedLoginCount, fromDiskSpecific.FailedLoginCount);
				}
				else
				{
					FailedLoginCount = fromDiskSpecific.FailedLoginCount; 
				}
			}
			
			changed = GetOriginalFieldValue("LoginLockout", out currentValue); 
			if ( ! changed )
			{
				currentValue = LoginLockout;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.LoginLockout ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "LoginLockout", LoginLockout, fromDiskSpecific.LoginLockout);
				}
				else
				{
					LoginLockout = fromDiskSpecific.LoginLockout; 
				}
			}
			
			changed = GetOriginalFieldValue("LoginLockoutTime", out currentValue); 
			if ( ! changed )
			{
				currentValue = LoginLockoutTime;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.LoginLockoutTime ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "LoginLockoutTime", LoginLockoutTime, fromDiskSpecific.LoginLockoutTime);
				}
				else
				{
					LoginLockoutTime = fromDiskSpecific.LoginLockoutTime; 
				}
			}
			
			changed = GetOriginalFieldValue("EarliestLoginTime", out currentValue); 
			if ( ! changed )
			{
				currentValue = EarliestLoginTime;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.EarliestLoginTime ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "EarliestLoginTime", EarliestLoginTime, fromDiskSpecific.EarliestLoginTime);
				}
				else
				{
					EarliestLoginTime = fromDiskSpecific.EarliestLoginTime; 
				}
			}
			
			changed = GetOriginalFieldValue("IsNonInteractiveUser", out currentValue); 
			if ( ! changed )
			{
				currentValue = IsNonInteractiveUser;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.IsNonInteractiveUser ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "IsNonInteractiveUser", IsNonInteractiveUser, fromDiskSpecific.IsNonInteractiveUser);
				}
				else
				{
					IsNonInteractiveUser = fromDiskSpecific.IsNonInteractiveUser; 
				}
			}
			
			// The array properties are not compared as a whole; the wrapper merges itself element
			// by element with throwIfMergeRequired false, and the changed flag from this call is
			// not consulted.
			changed = GetOriginalFieldValue("HashOldPasswords", out currentValue); 
			IMergeable mergeable = HashOldPasswords;
			if ( null != mergeable )
			{
				mergeable.Merge(fromDiskSpecific.HashOldPasswords, false);
			}
			else
			{
				throw new MergePropertyException("User", "HashOldPasswords", HashOldPasswords, fromDiskSpecific.HashOldPasswords); 
			}
			
			changed = GetOriginalFieldValue("HashPassword", out currentValue); 
			if ( ! changed )
			{
				currentValue = HashPassword;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.HashPassword ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "HashPassword", HashPassword, fromDiskSpecific.HashPassword);
				}
				else
				{
					HashPassword = fromDiskSpecific.HashPassword; 
				}
			}
			
			changed = GetOriginalFieldValue("OldSalts", out currentValue); 
			mergeable = OldSalts;
			if ( null != mergeable )
			{
				mergeable.Merge(fromDiskSpecific.OldSalts, false);
			}
			else
			{
				throw new MergePropertyException("User", "OldSalts", OldSalts, fromDiskSpecific.OldSalts); 
			}
			
			changed = GetOriginalFieldValue("Salt", out currentValue); 
			if ( ! changed )
			{
				currentValue = Salt;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.Salt ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "Salt", Salt, fromDiskSpecific.Salt);
				}
				else
				{
					Salt = fromDiskSpecific.Salt; 
				}
			}
			
			changed = GetOriginalFieldValue("Email", out currentValue); 
			if ( ! changed )
			{
				currentValue = Email;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.Email ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "Email", Email, fromDiskSpecific.Email);
				}
				else
				{
					Email = fromDiskSpecific.Email; 
				}
			}
			
			changed = GetOriginalFieldValue("IsCloudOwner", out currentValue); 
			if ( ! changed )
			{
				currentValue = IsCloudOwner;
			}
			if ( ! Object.Equals(currentValue, fromDiskSpecific.IsCloudOwner ))
			{
				if ( changed )
				{
					throw new MergePropertyException("User", "IsCloudOwner", IsCloudOwner, fromDiskSpecific.IsCloudOwner);
				}
				else
				{
					IsCloudOwner = fromDiskSpecific.IsCloudOwner; 
				}
			}

			changed = GetOriginalFieldValue("CloudUserId", out currentValue);
			if (!changed)
			{
				currentValue = CloudUserId;
			}
			if (!Object.Equals(currentValue, fromDiskSpecific.CloudUserId))
			{
				if (changed)
				{
					throw new MergePropertyException("User", "CloudUserId", CloudUserId, fromDiskSpecific.CloudUserId);
				}
				else
				{
					CloudUserId = fromDiskSpecific.CloudUserId;
				}
			}

			changed = GetOriginalFieldValue("HRBIAccepted", out currentValue);
			if (!changed)
			{
				currentValue = HRBIAccepted;
			}
			if (!Object.Equals(currentValue, fromDiskSpecific.HRBIAccepted))
			{
				if (changed)
				{
					throw new MergePropertyException("User", "HRBIAccepted", HRBIAccepted, fromDiskSpecific.HRBIAccepted);
				}
				else
				{
					HRBIAccepted = fromDiskSpecific.HRBIAccepted;
				}
			}

			changed = GetOriginalFieldValue("HRBIToken", out currentValue);
			if (!changed)
			{
				currentValue = HRBIToken;
			}
			if (!Object.Equals(currentValue, fromDiskSpecific.HRBIToken))
			{
				if (changed)
				{
					throw new MergePropertyException("User", "HRBIToken", HRBIToken, fromDiskSpecific.HRBIToken);
				}
				else
				{
					HRBIToken = fromDiskSpecific.HRBIToken;
				}
			}

			changed = GetOriginalFieldValue("IsCloudUser", out currentValue);
			if (!changed)
			{
				currentValue = IsCloudUser;
			}
			if (!Object.Equals(currentValue, fromDiskSpecific.IsCloudUser))
			{
				if (changed)
				{
					throw new MergePropertyException("User", "IsCloudUser", IsCloudUser, fromDiskSpecific.IsCloudUser);
				}
				else
				{
					IsCloudUser = fromDiskSpecific.IsCloudUser;
				}
			} 
			// Runs after every listed property has been reconciled, with the caller's fromDisk and
			// throwIfMergeRequired.
			this.PerformSpecialMerging(fromDisk, throwIfMergeRequired);
        }

		/// <summary>
		/// Creates a new business object of the same type
		/// and copies the keys from the current one.
		/// </summary>
        /// <returns>A new instance of the object you can save</returns>
		protected override Entity NewBasedOnCurrent() 
		{ 
            // The new instance is keyed the same as this one and gets its DHO from the key
            // constructor; the other values are not copied here.
            return new User(this.DHO.Key);
		}
        
		#region Key Support Methods
		/// <summary>
		/// Gets the keys for the current instance
		/// </summary>
		/// <returns>The keys for this entity</returns>
		public override List<KeyInfoBase> GetKeys()
		{
			// Builds the Guid key first and the string UserID key second, then appends any keys
			// the base class reports, so the entity can be located by either form.
			List<KeyInfoBase> keys = new List<KeyInfoBase>();

			keys.Add(new KeyInfo<Guid>(this.Guid));
            keys.Add(new KeyInfo<String>(this.UserID));

			List<KeyInfoBase> baseKeys = base.GetKeys();
			if ( baseKeys != null )
			{
				keys.AddRange(baseKeys);
			}

			return keys;
		}

        /// <summary>
        /// Maps property names to UserProperty values with a case-sensitive switch. AccessLevels,
        /// HashOldPasswords, OldSalts, Name and IsAdmin have no case and fall into the exception,
        /// while Revision is mapped although it is not declared in this class.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
			case "Guid":
				return UserProperty.Guid;
			case "Inactive":
				return UserProperty.Inactive;
			case "DeprecatedPassword":
				return UserProperty.DeprecatedPassword;
			case "Revision":
				return UserProperty.Revision;
			case "UserID":
				return UserProperty.UserID;
			case "PasswordExpirationDate":
				return UserProperty.PasswordExpirationDate;
			case "AdminReset":
				return UserProperty.AdminReset;
			case "LogoutDateTimeUTC":
				return UserProperty.LogoutDateTimeUTC;
			case "LogoutMessage":
				return UserProperty.LogoutMessage;
			case "LogoutNagInterval":
				return UserProperty.LogoutNagInterval;
			case "FailedLoginCount":
				return UserProperty.FailedLoginCount;
			case "LoginLockout":
				return UserProperty.LoginLockout;
			case "LoginLockoutTime":
				return UserProperty.LoginLockoutTime;
			case "EarliestLoginTime":
				return UserProperty.EarliestLoginTime;
			case "IsNonInteractiveUser":
				return UserProperty.IsNonInteractiveUser;
			case "HashPassword":
				return UserProperty.HashPassword;
			case "Salt":
				return UserProperty.Salt;
			case "Email":
				return UserProperty.Email;
			case "IsCloudOwner":
				return UserProperty.IsCloudOwner;
			case "CloudUserId":
				return UserProperty.CloudUserId;
			case "HRBIAccepted":
				return UserProperty.HRBIAccepted;
			case "HRBIToken":
				return UserProperty.HRBIToken;
			case "IsCloudUser":
				return UserProperty.IsCloudUser;
			default:
				// ArgumentOutOfRangeException's single string constructor takes its argument as
				// the parameter name, so this text ends up in ParamName.
				throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }
        #endregion
		#endregion

		
		#region Collections/References/Objects

        #region Delete methods
        public static void DeleteUser(string userID)
        {
            // Deletes by the string user ID key straight through the DLO without creating or
            // loading a User instance.
            UserDLO.Instance.Delete(new KeyInfo<string>(userID));
        }

		public void Load(string userID)
		{
			base.Load(new KeyInfo<string>(userID));
            // Once the whole record has been replaced, listeners are notified with an empty
            // property name and null value instead of one event per field.
            PostPropertySet("", null);
		}

        public static bool DoesUserExist(string userID)
        {
            // Existence by string user ID; the Guid overload below does the same with a Guid key.
            return DoesEntityExist(new KeyInfo<string>(userID), UserDLO.Instance); 
        }

        public static void DeleteUser(Guid guid)
        {
            UserDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

		public void Load(Guid guid)
		{
			base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet("", null);
		}

        public static bool DoesUserExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), UserDLO.Instance);
        }
        #endregion
        
        #region Does Any Exist methods
        public static bool DoesAnyExist()
        {
            return DoesAnyExist(UserDLO.Instance);
        }

        public static bool DoesAnyExist(DbOperationContext dbOperation)
        {
            return DoesAnyExist(UserDLO.Instance, dbOperation);
        }

        /// <summary>
        /// Opens a "DEFAULT" operation context (the true argument is passed through to DbManager)
        /// and disposes it through using once the query returns.
        /// </summary>
        private static bool DoesAnyExist(UserDLO dlo)
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            {
                return DoesAnyExist(dlo, dbOperation);
            }
        }

        private static bool DoesAnyExist(UserDLO dlo, DbOperationContext dbOperation)
        {
            return dlo.DoesAnyExist(dbOperation);
        }
        #endregion

        //The exposing of the key translation methods.
        /// <summary>
        /// Takes in a KeyInfoBase that is not a clone but could be.  This method takes the 
        /// values out of fromKey, loads the key from GetKeyForProtocol, copies the values 
        /// out of FromKey into this instance of the key and then calls GetKeyForProtocol again
        /// to load with the newly copied keys.
        /// </summary>
        /// <param name="fromKey">The key that is loaded.  It should not have the other values copied over to it.</param>
        /// <returns>A full key</returns>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            {
                return UserDLO.Instance.TranslateKeyTo<T>(fromKey, dbOperation);
            }
        }

        #region Static Event Handling
		
		/// <summary>
		/// Turns dispatcher notifications into the class's static events: insert raises a saved
		/// event with the added flag true, update raises it with false, delete raises the deleted
		/// event, each keyed by the notification's GuidKey and passing its Status. Any other
		/// notification type is dropped.
		/// </summary>
		private static void OnLegacyNotificationEvent( object sender, LegacyChangeNotificationEventArgs e )
		{
			Guid guidKey = e.Data.GuidKey;
			KeyInfo<Guid> key = new KeyInfo<Guid>( guidKey );
			
			switch (e.Type)
			{
				case AMNotificationType.AMInsert:
					OnStaticSavedEvent( typeof(User), true, key, e.Data.Status );
					break;

				case AMNotificationType.AMUpdate:
					OnStaticSavedEvent( typeof(User), false, key, e.Data.Status );
					break;

				case AMNotificationType.AMDelete:
					OnStaticDeletedEvent( typeof(User), key, e.Data.Status );
					break;

				default:
					// some events get ignored
					break;
			}
		}

        /// <summary>
        /// Called once the entity is done being saved
        /// </summary>
        /// <param name="sequence">The batch that the entity is being saved under</param>
        protected override void OnSaved(BatchSequence sequence)
        {
            // The base work runs first; IsAdded is then read to choose Insert over Update, and
            // both the string UserID key and the Guid key are sent.
            base.OnSaved(sequence);

            // Fire the static legacy notify event
			AMNotificationType notifyType = AMNotificationType.AMUpdate;
			if ( IsAdded )
			{
				notifyType = AMNotificationType.AMInsert;
			}
			EventDispatcher.Instance.TransmitAMNotification( typeof(User), notifyType, new KeyInfo<string>( UserID ), KeyAsBaseType as KeyInfo<Guid> );
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            // The delete notification carries this instance's UserID and Guid key as they stand
            // after base.OnDeleted.
            base.OnDeleted(key, sequence);

			EventDispatcher.Instance.TransmitAMNotification(typeof(User), AMNotificationType.AMDelete, new KeyInfo<string>(UserID), KeyAsBaseType as KeyInfo<Guid>);
		}


		/// <summary>
		/// Static event that fires that an account has been saved along with if the save batch completed or if it was rejected for some reason
		/// </summary>
		public static event SavedEventHandler UserSaved
		{
			add
			{
				AddStaticSavedEventHandler( value, typeof(User) );
				if ( ! s_registeredForLegacyEvents )
				{
					EventDispatcher.Instance.AddNotificationHandler( new LegacyChangeNotificationEventHandler( OnLegacyNotificationEvent ), typeof(User) );
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticSavedEventHandler( value, typeof(User) );
				if ( (! HasStaticSavedEventHandler( typeof(User) )) &&
				     (! HasStaticDeletedEventHandler( typeof(User) )) )
                {
					// A new delegate instance can remove the earlier registration because
					// delegates over the same static method compare equal.
					EventDispatcher.Instance.RemoveNotificationHandler( new LegacyChangeNotificationEventHandler( OnLegacyNotificationEvent ), typeof(User) );
					s_registeredForLegacyEvents = false;
				}
			}
		}
		/// <summary>
		/// Mirrors UserSaved and shares s_registeredForLegacyEvents, so subscribing to either event
		/// turns on the dispatcher listener for both.
		/// </summary>
		public static event DeletedEventHandler UserDeleted
		{
			add
			{
				AddStaticDeletedEventHandler( value, typeof(User) );
				if ( ! s_registeredForLegacyEvents )
				{
					EventDispatcher.Instance.AddNotificationHandler( new LegacyChangeNotificationEventHandler( OnLegacyNotificationEvent ), typeof(User) );
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticDeletedEventHandler( value, typeof(User) );
				if ( (! HasStaticSavedEventHandler( typeof(User) )) &&
				     (! HasStaticDeletedEventHandler( typeof(User) )) )
                {
					EventDispatcher.Instance.RemoveNotificationHandler( new LegacyChangeNotificationEventHandler( OnLegacyNotificationEvent ), typeof(User) );
					s_registeredForLegacyEvents = false;
				}
			}
		}
		#endregion
		#endregion
		#endregion

        /// <summary>
        /// Unlike the other constructors these two do not set MergeRule, and the second stores the
        /// DHO in m_dho directly instead of going through SetDHO.
        /// </summary>
        public User(Entity parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        { }

        public User(Entity parent, string parentPropertyName, UserDHO dho)
            : base(parent, parentPropertyName)
        {
            m_dho = dho;
        }
    }
    #endregion

    public partial class User
    {
        /// <summary>
        /// Fallback used by BuildThirdPartyUserName when the cleaned application name ends up
        /// empty; it is uppercased like any other name.
        /// </summary>
        private const string DEFAULT_SDK_USERNAME = "SDKUser";
        #region Constants
        /// <summary>
        /// Characters that ValidateUser rejects in a user name and that
        /// RemoveInvalidUserNameCharacters strips from generated names.
        /// </summary>
        private static char[] INVALID_USERNAME_CHARACTERS = { '?', '+', '/', '*' };
        /// <summary>
        /// Sentinel meaning the cached user count must be queried again; a real count is never
        /// negative.
        /// </summary>
        const int INVALID_USER_COUNT = -1;
        /// <summary>
        /// The preference key must match the stored key exactly, spelling included, or
        /// ValidatePassword skips the password history check.
        /// </summary>
        private const string CHECK_LAST_PASSWORDS_KEY = "CheckPreviousPaswords";
        #endregion

        #region Members
        /// <summary>
        /// Process-wide cache behind UserCount, shared by every instance and reset through
        /// InvalidateUserCount.
        /// </summary>
        private static int s_userCount = INVALID_USER_COUNT;
        /// <summary>
        /// Both 16-character limits are exposed as MaxPasswordLength and MaxNameLength and enforced
        /// by ValidatePassword, ValidateUser and BuildThirdPartyUserName.
        /// </summary>
        private const int s_MaxPasswordLength = 16;
        private const int s_MaxNameLength = 16;
        /// <summary>
        /// Static cache filled by LoadUserRolePermissions and dropped to null by PostSave,
        /// DetachFromDataSource and company close, so the next read reloads it.
        /// </summary>
        private static List<StatusUserRolePermission> m_userRolePermissions = null;
        /// <summary>
        /// Server time at which this instance last chose ShowMessage; MinValue means the message
        /// has not been shown yet.
        /// </summary>
        private DateTime m_lastLogoutMessageDateTime = DateTime.MinValue;
        #endregion

        /// <summary>
        /// Always reports false and ignores assignments, so change history is not recorded for
        /// users.
        /// </summary>
        public override bool TrackChanges
        {
            get
            {
                //If this rbo is not saved (it has no guid) then the history shows up under all new users.  This prevents this.
                return false;
            }
            set
            {

            }
        }

        #region State Related
        public bool IsPasswordChanging
        {
            get { return m_isPasswordChanging; }
            set { m_isPasswordChanging = value; }
        }

        /// <summary>
        /// Two steps before the base save. First, the password history is shifted when its first
        /// slot is empty or the DLO reports a password change; the || means the DLO is not asked
        /// when the slot is empty. Second, a real user whose password is changing gets an expiry
        /// date of server time plus the company interval in days, for example 90 days after now; an
        /// interval of 0 leaves the date alone. base.PreSave runs last so it sees both updates.
        /// </summary>
        protected override void PreSave()
        {
            if (MyDHO.HashOldPasswords[0] == string.Empty || ((UserDLO)DLO).PasswordHasChanged(MyDHO))
            {
                ShiftHistoricalHashAndSalt();
            }

            if ((UserID != string.Empty) && IsPasswordChanging &&(Company.Instance.PasswordExpirationInterval != 0) )
            {
                PasswordExpirationDate = ServerLocalDateTime.AddDays(Company.Instance.PasswordExpirationInterval);
            }

            base.PreSave();
        }
        
        protected override void PostSave()
        {
            // The flag is cleared only when the save left nothing pending, so a partially accepted
            // save keeps the password-changing state for the next attempt.
            base.PostSave();

            if (this.IsUnchanged)
            {
                IsPasswordChanging = false;
            }

            // Saving any user can change role assignments, so the shared permission list is
            // dropped and reloaded on the next request.
            m_userRolePermissions = null;
        }
        #endregion

        public override object Clone()
        {
            // The clone gets a RoleList over its own DHO's roles with itself as parent, so role
            // edits on the clone report to the clone rather than to this user.
            User clonedUser = base.Clone() as User;

            if (this.MyDHO.HasRoles == true)
            {
                clonedUser.m_roles = new RoleList(clonedUser.MyDHO.Roles);
                clonedUser.m_roles.SetParentInfo(clonedUser, "Roles");
            }

            return clonedUser;
        }
 
        protected override void PerformDelete(DbOperationContext dbOperation)
        {
		    // Without the Roles feature, roles belong to the user and are deleted first within the
		    // same operation context; with the feature on, roles are left in place.
		    if(!FeatureRoles)
            {
                Role.DeleteForParent(MyDHO, dbOperation);
            }
		
            base.PerformDelete(dbOperation);

            // Notifications for the user are removed only when that feature flag is on, after the
            // user row itself has been deleted.
            if (FlavorManager.FeatureEnabled("Task Process Flow") == true)
            {
                Sage.Zenvato.BusinessLogic.Notification.DeleteNotificationsForUser(dbOperation, this.Guid);
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);

            // The Roles getter may load roles lazily here, then saves them after the user row so
            // they follow their parent.
            if (!FeatureRoles)
            {
                Roles.Save();
            }
        }
        
        public override void RejectChanges()
        {
            base.RejectChanges();

            // Checking HasRoles first avoids forcing the lazy Roles getter to load roles that were
            // never touched.
            if(!FeatureRoles && MyDHO.HasRoles)
            {
                Roles.RejectChanges();
            }
        }

        public override void AcceptChanges(BatchSequence sequence)
        {
            // Adding or deleting a user changes the interactive user count, so the cache is
            // invalidated before the state flags are cleared.
            if (IsAdded || IsDeleted)
            {
                InvalidateUserCount();
            }

            PrepareToAcceptChanges();

            if(!FeatureRoles && MyDHO.HasRoles)
            {
                MyDHO.Roles.AcceptChanges();
            }

            base.AcceptChanges(sequence);
        }

        public override void MarkAsDeleted()
        {
            // Roles are marked before the user so they are removed along with it when roles are
            // owned per user.
            if(!FeatureRoles && MyDHO.HasRoles)
            {
                Roles.MarkAsDeleted();
            }

            base.MarkAsDeleted();
        }
	    
        protected override void AttachToDataSource(EntityDHO dho)
        {
            // Forgets the wrapper over the old DHO's roles before switching, so Roles rebuilds
            // against the new one.
            m_roles = null;

            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            m_roles = null;

            base.DetachFromDataSource();

            // The static permission list is cleared after the base detach as well, since it may
            // include this user's roles.
            m_userRolePermissions = null;
        }

        /// <summary>
        /// Moves every history entry one slot later and writes the current hash and salt into slot
        /// 0, dropping the oldest. Example with three slots [h1, h2, h3]: the loop gives [h1, h1,
        /// h2], then slot 0 becomes the current hash, giving [current, h1, h2]. OldSalts must be at
        /// least as long as HashOldPasswords because both are indexed with the same positions.
        /// </summary>
        private void ShiftHistoricalHashAndSalt()
        {
            //Shift all items in the hash array
            for (int iteration = HashOldPasswords.Length - 1; iteration > 0; iteration--)
            {
                HashOldPasswords[iteration] = HashOldPasswords[iteration - 1];
                OldSalts[iteration] = OldSalts[iteration - 1];
            }

            // Set the current hashed password to the hash Array
            HashOldPasswords[0] = this.HashPassword;
            OldSalts[0] = this.Salt;
        }

        #region Public methods
        /// <summary>
        /// Loads user and validates password.
        /// </summary>
        /// <returns>
		///  False if no user has this userID or if the password in incorrect. True if user has userID and password is correct.
        /// </returns>
        public bool LoadUserBasedOnCredentials(string userID, string passwordTypedByUser)
        {
            if (!string.IsNullOrEmpty(userID) && SafeLoadByUserID(userID))
            {
                if (IsValidUserTypedPassword(passwordTypedByUser))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
		/// Loads the user with the given userID without throwing.
        /// </summary>
        /// <returns>
		/// True if a user with this userID was loaded, false otherwise (including when loading fails).
        /// </returns>
        public bool SafeLoadByUserID(string userID)
        {
            try
            {
                if (!string.IsNullOrEmpty(userID))
                {
                    Load(userID);

                    // Case insensitive check ensures that the loaded user matches the requested userID
                    if (userID.Equals(this.Name, System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
		/// Compares password hash typed by user against hash stored. 
        /// </summary>
        /// <returns>
        /// True if the hashed typed password is equal to the hashed stored password
        /// </returns>
        public bool IsValidUserTypedPassword(string passwordTypedByUser)
        {
            if (String.IsNullOrEmpty(passwordTypedByUser))
            {
                return false;
            }
            return GeneratePasswordHash(passwordTypedByUser, this.Salt) == this.HashPassword;

        }

        
        /// <summary>
		/// Compares the typed password, hashed with each historical salt, against the previous password hashes.
        /// </summary>
        /// <returns>
        /// True if the typed password matches any of the previously used passwords.
        /// </returns>
        public bool IsPasswordAnyOfLastUsed(UserDHO userDHO, string passwordTypedByUser)
        {
            //Salts are created based on the time that the user is saved - so I match the hash with the salt that I generated at that time (while it was being saved)
            for (int iteration = 0; iteration < MyDHO.HashOldPasswords.Length; iteration++)
            {
                if (GeneratePasswordHash(passwordTypedByUser, userDHO.OldSalts[iteration]) == userDHO.HashOldPasswords[iteration])
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Performs a case insensitive load by userID and then does a .net compare against the name. 
        /// </summary>
        /// <returns>
        /// True if user has userID
        /// </returns>
        public bool LoadCaseSensitive(string userID)
        {
            bool foundMatchingUser = false;
            if (SafeLoadByUserID(userID))
            {
                if (userID == this.Name)
                {
                    foundMatchingUser = true;
                }
            }
            return foundMatchingUser;
        }

        /// <summary>
		/// Loads the current (as in company controller user) into this User.
        /// </summary>
        public void LoadCurrent()
        {
            m_dho = UserDLO.Instance.GetCurrentUserDHO();
            UserDHO userDHO = m_dho as UserDHO;

            Role role = new Role();
            for (int iteration = 0; Enum.IsDefined(typeof(PermissionType), iteration); iteration++)
            {
                if (iteration != (int)PermissionType.IsAdmin)
                {
                    role.SetAccessLevel((PermissionType)iteration, userDHO.AccessLevels[iteration]);
                }
            }
            // The current user ends up with exactly one role holding the copied levels.
            Roles.Clear();
            Roles.Add(role);

            Log.InfoFormat(LogFile.LogCategory.Trace, "User.LoadCurrent got UserDHO with ID {0}", MyDHO.UserID);
        }
        /// <summary>
		/// Transfers all roles and inactivity status and admin status to this entity from the given user.
        /// </summary>
        public void TransferFrom(User user)
        {
            foreach (Role role in user.Roles)
            {
                Role passedInTargetRole;
                if (FeatureRoles)
                {
                    passedInTargetRole = role;

                }
                else
                {
                    passedInTargetRole = new Role();
                    passedInTargetRole.RoleID = Name;
                    if (user.Roles.Count > 0)
                    {
                        for (int iteration = 0; Enum.IsDefined(typeof(PermissionType), iteration); iteration++)
                        {
                            passedInTargetRole.SetAccessLevel((PermissionType)iteration, role.GetAccessLevel((PermissionType)iteration));
                        }
                    }
                }
                Roles.Add(passedInTargetRole);

            }
            Inactive = user.Inactive;
            IsAdmin = user.IsAdmin;
        }

        /// <summary>
        /// Merges all roles into one new role holding, per permission, the highest level any role
        /// grants. Example: role A has Read and role B has Edit for a permission, so the result has
        /// Edit. The loop runs from LedgerReceivables upward until a value is undefined. With no
        /// roles the result keeps a new Role's default levels.
        /// </summary>
        public Role ConsolidatedRoles
        {
            get
            {
                Role role = new Role();
                role.RoleID = Name;
                role.Description = "Consolidated";

                foreach (Role targetRole in Roles)
                {
                    for (PermissionType permissionType = PermissionType.LedgerReceivables; Enum.IsDefined(typeof(PermissionType), (int)permissionType); permissionType++)
                    {
                        // Set it if in any of our roles (internally) it is "greater" according to ordinal (0-4)
                        AccessLevel currentAccessLevel = role.GetAccessLevel(permissionType);
                        AccessLevel targetAccessLevel = targetRole.GetAccessLevel(permissionType);

                        // Relies on AccessLevel ordering (Hidden lowest, Full highest), so < picks
                        // the stronger level.
                        if (currentAccessLevel < targetAccessLevel)
                        {
                            role.SetAccessLevel(permissionType, targetAccessLevel);
						}
                    }
                }
                return role;
            }
        }

        public RoleList Roles
        {
            // The first read builds the wrapper with this user as parent and loads every role from
            // storage; later reads reuse it until m_roles is reset.
            get
            {
                if (m_roles == null)
                {
                    m_roles = new RoleList(this.MyDHO.Roles);
                    m_roles.SetParentInfo(this, "Roles");
                    m_roles.LoadAll();
                }
                return m_roles;
            }
        }

		/// <summary>
		/// Returns a list of roles that the current user needs to be the Connected Bridge.
		/// </summary>
		public List<string> CurrentUsersConnectedBridgeRoles
		{
			get
			{
				// Each user gets the remote-user role name from resources, and admins also get the
				// user-management role name.
				List<string> userRolesList = new List<string> { ResourceManager.Instance.GetString("ConnectedBridge.UserRole.RemoteUser") };
				if (IsAdmin)
				{
					userRolesList.Add(ResourceManager.Instance.GetString("ConnectedBridge.UserRole.UserManagement"));
				}

				return userRolesList;
			}
		}

        /// <summary>
        /// Compares RoleID with case-sensitive string equality and loads roles on first use.
        /// </summary>
        public bool HasRole(string roleID)
        {
            foreach (Role role in this.Roles)
            {
                if (role.RoleID == roleID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// removes roles that are the same as the one passed one for the object.
        /// </summary>
        public void RemoveRole(Role targetRole)
        {
            for (int index = 0; index < Roles.Count; index++)
            {
                // Matches on the Guid's string form, so a different Role instance carrying the
                // same Guid is removed as well.
                if (Roles[index].Guid.ToString() == targetRole.Guid.ToString())
                {
                    Roles.RemoveAt(index);
                }
            }
        }

        #region Permissions
        /// <summary>
        /// Returns the highest access level any of the user's roles grants; the admin flag is read from the user itself.
        /// </summary>
        public AccessLevel GetAccessLevel(PermissionType permissionType)
        {
            if (permissionType == PermissionType.IsAdmin)
            {
                return MyDHO.AccessLevels[(int)permissionType];
            }

            AccessLevel highestAccessLevel = AccessLevel.Hidden;
            foreach (Role role in Roles)
            {
                if (role.GetAccessLevel(permissionType) > highestAccessLevel)
                {
                    highestAccessLevel = role.GetAccessLevel(permissionType);
                }
            }
            return highestAccessLevel;
        }

        /// <summary>
        /// These helpers compare against thresholds in AccessLevel order: a permission at Edit
        /// passes CanRead, CanAdd and CanEdit, while HasFullRights needs exactly Full.
        /// </summary>
        public bool CanRead(PermissionType permissionType)
        {
            return GetAccessLevel(permissionType) >= AccessLevel.Read;
        }

        public bool CanAdd(PermissionType permissionType)
        {
            return GetAccessLevel(permissionType) >= AccessLevel.Add;
        }

        public bool CanEdit(PermissionType permissionType)
        {
            return GetAccessLevel(permissionType) >= AccessLevel.Edit;
        }

        public bool HasFullRights(PermissionType permissionType)
        {
            return GetAccessLevel(permissionType) == AccessLevel.Full;
        }

        public bool HasNoRights(PermissionType permissionType)
        {
            return GetAccessLevel(permissionType) == AccessLevel.Hidden;
        }

        /// <summary>
        /// Only acts when the Roles feature is off. It reuses the first role or creates one,
        /// renames it after the user and grants full access; with the feature on, the call does
        /// nothing.
        /// </summary>
        public void SetFullAccess()
        {
            if (!FeatureRoles)
            {
                Role role = null;
                if (Roles.Count == 0)
                {
                    role = new Role();
                    Roles.Add(role);
                }
                else
                {
                    role = Roles[0];
                }
                role.RoleID = Name;
                role.Description = Name;
                role.FullAccess = true;
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Runs the name rules and then the email rules without forcing cloud treatment; both end
        /// with the role check, so a user with no roles gets NoRole from ValidateUser first.
        /// </summary>
        public void ValidateIdentifier()
        {
            ValidateUser();
            ValidateEmail(false);
        }

        /// <summary>
        /// Checks run in order and the first failure throws: blank, longer than 16, containing ? +
        /// / or *, already used (only for new records), and no roles. Example: "a/b" fails on
        /// illegal characters before the duplicate lookup runs. The duplicate check loads another
        /// User by name case-insensitively, so "BOB" clashes with "bob".
        /// </summary>
        public void ValidateUser()
        {
            if (Name.Length == 0)
            {
                throw new UserNameValidationException(UserValidationException.ErrorType.Blank);
            }
            if (MaxNameLength < Name.Length)
            {
                throw new UserNameValidationException(UserValidationException.ErrorType.TooLong);
            }
            if (Name.IndexOfAny(INVALID_USERNAME_CHARACTERS) != -1)
            {
                throw new UserNameValidationException(UserValidationException.ErrorType.IllegalCharacters);
            }
            if (IsAdded && new User().SafeLoadByUserID(Name))
            {
                throw new UserNameValidationException(UserValidationException.ErrorType.Duplicate);
            }
            if (Roles.Count == 0)
            {
                throw new UserValidationException(UserValidationException.ErrorType.NoRole);
            }
        }

        /// <summary>
        /// An empty email passes for ordinary users. For cloud accounts, or when forced, it throws
        /// Cleared if the email had a value before this edit and Blank otherwise. A non-empty email
        /// must pass both the framework's EmailAddressAttribute and IsValidSageIDEmail, and must
        /// not belong to another user. A final check requires at least one role.
        /// </summary>
        public void ValidateEmail(bool forceCloudUserOrOwner = false)
        {
            EmailAddressAttribute emailAddressAttribute = new EmailAddressAttribute();
            bool isCloudAccount = forceCloudUserOrOwner || IsCloudUser || IsCloudOwner;

            if (string.IsNullOrEmpty(Email))
            {
                if (isCloudAccount)
                {
                    object originalEmail;
                    if (GetOriginalFieldValue("Email", out originalEmail))
                    {
                        // The original value may be null, so it is converted only when present
                        // before the emptiness test.
                        if (!string.IsNullOrEmpty(originalEmail != null ? originalEmail.ToString() : null))
                        {
                            throw new UserEmailValidationException(UserValidationException.ErrorType.Cleared);
                        }
                    }
                    throw new UserEmailValidationException(UserValidationException.ErrorType.Blank);
                }
            }
            else
            {
                if (!emailAddressAttribute.IsValid(Email) || !IsValidSageIDEmail(Email))
                {
                    throw new UserEmailValidationException(UserValidationException.ErrorType.IllegalCharacters);
                }
                if (CheckForExistingEmail())
                {
                    throw new UserEmailValidationException(UserValidationException.ErrorType.Duplicate);
                }
            }

            if (Roles.Count == 0)
            {
                throw new UserValidationException(UserValidationException.ErrorType.NoRole);
            }
        }

        /// <summary>
        /// Checks whether another user already uses this user's email.
        /// </summary>
        public bool CheckForExistingEmail()
        {
            bool emailExists = false;
            UserList users = new UserList();
            PropertyFilter emailFilter = new PropertyFilter(UserProperty.Email, PropertyFilter.ComparisonOperator.EqualTo, Email);
            users.Load(emailFilter);

            if (IsAdded && users.Count > 0)
            {
                emailExists = true;
            }
            else
            {
                foreach (User user in users)
                {
                    if (!this.Guid.Equals(user.Guid))
                    {
                        emailExists = true;
                        break;
                    }
                }
            }
            return emailExists;
        }

        /// <summary>
        /// Rejects in order: empty, longer than MaxPasswordLength (16), containing '/', failing the
        /// length, letter and digit rule, then reusing a stored old password. The argument must not
        /// be null because Length is read first. Example: "abc1234" passes the first four checks;
        /// "abcdefg" fails the complexity rule.
        /// </summary>
        public void ValidatePassword(string passwordTypedByUser)
        {
            if (passwordTypedByUser.Length == 0)
            {
                throw new UserPasswordValidationException(UserValidationException.ErrorType.Blank);
            }
            if (MaxPasswordLength < passwordTypedByUser.Length)
            {
                throw new UserPasswordValidationException(UserValidationException.ErrorType.TooLong);
            }
            if (passwordTypedByUser.IndexOf("/") != -1)
            {
                throw new UserPasswordValidationException(UserValidationException.ErrorType.IllegalCharacters);
            }
            if (!IsPasswordPCICompliant(passwordTypedByUser))
            {
                throw new UserPasswordValidationException(UserValidationException.ErrorType.NonPCIPassword);
            }
            if (SystemPreference.DoesSystemPreferenceExist(CHECK_LAST_PASSWORDS_KEY))
            {
                SystemPreference checkLastPasswords = new SystemPreference();
                checkLastPasswords.Load(CHECK_LAST_PASSWORDS_KEY);
                // The history check runs only when the preference exists and its Number is
                // non-zero, and it compares against this user's stored history.
                if (checkLastPasswords.Number != 0 && IsPasswordAnyOfLastUsed(MyDHO, passwordTypedByUser))
                {
                    throw new UserPasswordValidationException(UserValidationException.ErrorType.RecentUsedPwd);
                }
            }
        }
        #endregion

        /// <summary>
        /// Generates a new salt and stores the hash of the typed password.
        /// </summary>
        /// <returns>The new password hash</returns>
        public string SetHashAndSalt(string passwordTypedByUser)
        {
            Salt = PTKmsServices.GetRandomSalt();
            HashPassword = GeneratePasswordHash(passwordTypedByUser, Salt);
            return HashPassword;
        }

        private static string GeneratePasswordHash(string password, string salt)
        {
            return PTKmsServices.HashData(password, salt);
        }

        /// <summary>
        /// Determines whether the user must be logged out now or shown the logout message.
        /// </summary>
        public UserLogoutInfo GetUserLogoutInfo()
        {
            UserLogoutInfo logoutInfo = ((UserDLO)DLO).GetLogoutInfo(MyDHO);
            logoutInfo.LogoutAction = UserLogoutAction.None;

            // Act one minute ahead of the scheduled times
            if (logoutInfo.LogoutDateTime != DateTime.MinValue)
            {
                logoutInfo.LogoutDateTime = logoutInfo.LogoutDateTime.AddSeconds(-60);
            }
            if (logoutInfo.LogoutMessageStartDateTime != DateTime.MinValue)
            {
                logoutInfo.LogoutMessageStartDateTime = logoutInfo.LogoutMessageStartDateTime.AddSeconds(-60);
            }

            uint logoutWindowSeconds = LicenseSessionManager.SesstionTimerIntervalSeconds + 10;
            if (DatabaseContextDLO.TimeWindowHitTest(logoutInfo.ServerDateTime, logoutInfo.LogoutDateTime, logoutWindowSeconds))
            {
                logoutInfo.LogoutAction = UserLogoutAction.Logout;
            }
            else if (logoutInfo.LogoutMessage != string.Empty)
            {
                // The message window is the gap between logout and message start minus one second,
                // floored at zero; both times moved by the same 60 seconds, so the gap is
                // unchanged. Example: message start 600 seconds before logout gives a 599-second
                // window.
                uint messageWindowSeconds = (uint)Math.Max(0, (logoutInfo.LogoutDateTime - logoutInfo.LogoutMessageStartDateTime).TotalSeconds - 1);
                // Shows the message only if the last showing does not already fall within this
                // window and the server time does, then records the showing so repeated calls in
                // the same window return None.
                if (messageWindowSeconds > 0
                    && !DatabaseContextDLO.TimeWindowHitTest(m_lastLogoutMessageDateTime, logoutInfo.LogoutMessageStartDateTime, messageWindowSeconds)
                    && DatabaseContextDLO.TimeWindowHitTest(logoutInfo.ServerDateTime, logoutInfo.LogoutMessageStartDateTime, messageWindowSeconds))
                {
                    logoutInfo.LogoutAction = UserLogoutAction.ShowMessage;
                    m_lastLogoutMessageDateTime = logoutInfo.ServerDateTime;
                }
            }

            return logoutInfo;
        }

        /// <summary>
        /// Requires a non-empty name, an interactive user and an active record.
        /// </summary>
        public bool IsEligibleForSageAccountLogin()
        {
            return !string.IsNullOrEmpty(Name) && !IsNonInteractiveUser && !Inactive;
        }

        /// <summary>
        /// True for a cloud user with a non-empty CloudUserId, and for any cloud owner regardless
        /// of CloudUserId.
        /// </summary>
        public bool HasSageAccount()
        {
            if (IsCloudUser && !System.Guid.Empty.Equals(CloudUserId))
            {
                return true;
            }
            return IsCloudOwner;
        }

        /// <summary>
        /// A cloud owner may edit the email only when the machine preference allows it; everyone
        /// else may edit it only without a linked account. Example: a cloud owner without the
        /// preference falls to the else branch, HasSageAccount is true, so the result is false.
        /// </summary>
        public bool CanEditEmail()
        {
            bool canEditEmail = false;
            if (IsCloudOwner && CanChangeCloudOwnerEmail)
            {
                canEditEmail = true;
            }
            else
            {
                canEditEmail = !HasSageAccount();
            }
            return canEditEmail;
        }

        /// <summary>
        /// Queried on every access, with no caching; many methods here branch on it to decide
        /// whether roles belong to the user.
        /// </summary>
        public static bool FeatureRoles
        {
            get { return FlavorManager.FeatureEnabled("Roles"); }
        }

        public static int MaxNameLength
        {
            get { return s_MaxNameLength; }
        }

        public static int MaxPasswordLength
        {
            get { return s_MaxPasswordLength; }
        }

        /// <summary>
        /// Queries the interactive user count once and caches it statically until
        /// InvalidateUserCount resets it, which happens after adds, deletes and company open.
        /// </summary>
        public static int UserCount
        {
            get
            {
                if (INVALID_USER_COUNT == s_userCount)
                {
                    s_userCount = UserDLO.Instance.QueryInteractiveUserCount();
                }
                return s_userCount;
            }
        }

        public static bool DoesCloudOwnerExist
        {
            get { return UserDLO.Instance.DoesCloudOwnerExist(); }
        }

        public static bool CanChangeCloudOwnerEmail
        {
            get { return MachineUserPreferences.GetValue(PreferenceGroup.Cloud, Preference.ChangeCloudOwnerEmail, false); }
        }

        /// <summary>
        /// Alias for UserID that reports its changes under the name "Name".
        /// </summary>
        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UserID; }
            set
            {
                if (Name != value)
                {
                    PrePropertySet("Name", Name, value);
                    try
                    {
                        MyDHO.UserID = value;
                    }
                    finally
                    {
                        PostPropertySet("Name", value);
                    }
                }
            }
        }

		#region IsAdmin
		/// <summary>
		/// Any level other than Hidden in the user's IsAdmin slot counts as admin. The setter
		/// writes Full or Hidden straight into the existing AccessLevels array, so the AccessLevels
		/// setter and its notifications do not run; the change is reported as "IsAdmin".
		/// </summary>
		public bool IsAdmin
		{
			get
			{
				return GetAccessLevel(PermissionType.IsAdmin) != AccessLevel.Hidden;
			}
			set
			{
				if (IsAdmin != value)
				{
					PrePropertySet("IsAdmin", IsAdmin, value);
					try
					{
						if (value)
						{
							this.MyDHO.AccessLevels[(int)PermissionType.IsAdmin] = AccessLevel.Full;
						}
						else
						{
							this.MyDHO.AccessLevels[(int)PermissionType.IsAdmin] = AccessLevel.Hidden;
						}
					}
					finally
					{
						PostPropertySet("IsAdmin", value);
					}
				}
			}
		}
		#endregion

        /// <summary>
        /// An empty UserID marks the company record. A null UserID makes IsUserRecord true and
        /// IsCompanyRecord false, since both compare with string.Empty.
        /// </summary>
        public bool IsUserRecord
        {
            get
            {
                return MyDHO.UserID != string.Empty;
            }
        }

        public bool IsCompanyRecord
        {
            get
            {
                return MyDHO.UserID == string.Empty;
            }
        }

        /// <summary>
        /// True only when the consolidated roles summarize as Full.
        /// </summary>
        public bool IsFullAccess
        {
            get
            {
                return AccessSummary == Role.AccessSummaryType.Full;
            }
        }

        public bool IsCurrentUser
        {
            get
            {
                // Case-sensitive comparison with the name of the context's current user.
                return Name == CompanyContext.Instance.CurrentUser.Name;
            }
        }

        /// <summary>
        /// None when the user has no roles; otherwise the summary of the merged highest levels from
        /// ConsolidatedRoles.
        /// </summary>
        public Role.AccessSummaryType AccessSummary
        {
            get
            {
                if (Roles.Count == 0)
				{
					return Role.AccessSummaryType.None;
				}
                return ConsolidatedRoles.AccessSummary;
            }
        }

        /// <summary>
        /// NumActiveAdmins is only evaluated when this user is an active admin, thanks to
        /// &amp;&amp; short-circuiting, and it queries storage on each call.
        /// </summary>
        public bool IsOnlyActiveAdmin
        {
            get
            {
				//The companyController users (all -1, and usernames that aren't in the User table) aren't represented by other users
				return IsAdmin && !Inactive && NumActiveAdmins == 1;
            }
        }

        public bool IsActive
        {
            get { return !Inactive; }
			// Inverse view of Inactive, so setting it runs the Inactive setter and its
			// notifications.
			set { Inactive = !value; }
        }

        /// <summary>
        /// Should return the # of users in the company who fall in the following category: 
        /// Are active users 
        /// Are administrators
        /// </summary>
        public static int NumActiveAdmins
        {
            get
            {
                //Active Admins are Interactive users who are not inactive
                int numResult = 0;
                UserList users = new UserList();
                users.Filter = UserList.ComposeNonInteractiveUserFilterGroup();
                users.Load(users.Filter);
                foreach (User user in users)
                {
                    if (user.IsAdmin && !user.Inactive)
                    {
                        numResult++;
                    }
                }
                return numResult;
            }
        }

		/// <summary>
		/// All four conditions must hold; whitespace-only names or emails count as missing.
		/// </summary>
		public bool IsInteractiveAdminWithEmail
		{
			get
			{
				return !string.IsNullOrWhiteSpace(Name) &&
					   !IsNonInteractiveUser &&
					   IsAdmin &&
					   !string.IsNullOrWhiteSpace(Email);
			}
		}

        /// <summary>
        /// NoSageID and SageIDReady reuse the values of Unknown and Ready, so Enum parsing,
        /// ToString and switch cases cannot tell each pair apart.
        /// </summary>
        public enum SageAccountStatusType
	    {
		    Unknown = 0,
		    Invited = 1,
		    Ready = 2,
            CloudOwner = 3,
            NoSageID = Unknown,
            SageIDReady = Ready,
            Inviting = 4,
            AccountCreated = 5,
            ReadyToUse = 6
	    }

        /// <summary>
        /// When getting this value, it means LoginService sets it to empty DateTime when it goes to the database and can't
        /// find a value.
        /// When setting it, if the time is already empty, it means LoginService determined this is not a temporary password
        /// and the minimum allowed for that particular password should carry on; if it is a Temporary PW, the timestamp has been
        /// set to something else and it has not expired.
        /// </summary>
        public bool IsPasswordExpired
        {
            get
            {
                bool isPasswordExpired = false;
                if (PasswordExpirationDate != null && ServerLocalDateTime >=  (System.DateTime)PasswordExpirationDate)
                {
                    isPasswordExpired = true; 
                }

                return isPasswordExpired;
            }
            set
            {
                if (value == true) // set it to empty DateTime so remote LoginService knows it is a temporary PW
                {
                    PasswordExpirationDate = new DateTime();
                }
                else
                {
                    PasswordExpirationDate = null; // set it to null  so LoginService's validity criteria will be the same as when user was added.
                }
            }
        }

        /// <summary>
        /// Opens an operation context and asks the database for its local time on every read, so
        /// each access costs a round trip.
        /// </summary>
        public DateTime ServerLocalDateTime
        {
            get
            {
                using (DbOperationContext dbOperation = GetDbOperationContext(true))
                {
                    return DatabaseContextDLO.GetServerLocalDateTime(dbOperation);
                }
            }
        }

        protected static void InvalidateUserCount()
        {
            s_userCount = INVALID_USER_COUNT;
        }

        #region Property Changed Support
        /// <summary>
        /// The audit trail labels user entries "User ID", names the UserID property and records
        /// this user's UserID as the identifier.
        /// </summary>
        protected override string AuditTrailIDName
        {
            get
            {
                return "User ID";
            }
        }

        protected override string AuditTrailIDProperty
        {
            get
            {
                return "UserID";
            }
        }

        protected override string AuditTrailID
        {
            get
            {
                return this.UserID;
            }
        }

        protected override AuditTrailType AuditTrailClass
        {
            get
            {
                // We will log User AuditTrails
                return AuditTrailType.User;
            }
        }
        #endregion
        #endregion

        #region Static Method and Event Handlers 
        /// <summary>
        /// Runs once when the type is first used, so every open and close of a company after that
        /// reaches these handlers; they are never unsubscribed.
        /// </summary>
        static User()
        {
            CompanyContext.Instance.CompanyOpened += new CompanyOpenedEventHandler(User_OnCompanyOpened);
            CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(User_OnCompanyClosed);
        }

        /// <summary>
        /// Logs out the current user, reads CurrentUser so it is built right away, and invalidates
        /// the user count because the new company has different users. The idle handler then loads
        /// permissions once.
        /// </summary>
        private static void User_OnCompanyOpened(object sender, CompanyOpenedEventArgs e)
        {
            CompanyContext.Instance.LogoutCurrentUser();
            User dummy = CompanyContext.Instance.CurrentUser; // force it to be built right away so we don't take extra time on the next line(s)
            InvalidateUserCount();

            // next is to force our permissions to be loaded only if we have permissions (have a company open)
            IdleTaskManager.Instance.Idle += new IdleEventHandler(LoadUserRolePermissionsOnIdle);
        }

        private static void User_OnCompanyClosed(object sender, EventArgs e)
        {
            // Removing with a new delegate instance works because delegates over the same static
            // method compare equal.
            IdleTaskManager.Instance.Idle -= new IdleEventHandler(LoadUserRolePermissionsOnIdle);
        }

        /// <summary>
        /// This method will be used by Administration to enforce the same rule as the Login Screen of PA
		///	"PCI requires that all passwords: consist of a minimum of seven characters and contain a combination of alphabetic and numeric characters;"
        /// </summary>
        public static bool IsPasswordPCICompliant(string password)
        {
            bool result = false;
            bool hasNumeric = false;
            bool hasAlpha = false;
            bool hasMinLength = false;

            // The password must contain at least seven (7) characters, with no maximum limit
			hasMinLength = password.Length >= 7;

            //The password must contain a combination of alphabetic and numeric characters
            foreach (char character in password.ToCharArray())
            {
                hasNumeric |= Char.IsDigit(character);
                hasAlpha |= Char.IsLetter(character);
            }

            result = hasMinLength && hasNumeric && hasAlpha;

            return result;
        }

        /// <summary>
        /// Thin pass-through to the DLO using the caller's operation context.
        /// </summary>
        public static string GetCompanyUserPassword(DbOperationContext dbOperation)
        {
            return UserDLO.Instance.GetCompanyUserPassword(dbOperation);
        }

        public static bool IsUserSecurityEnabled(DbOperationContext dbOperation)
        {
            return UserDLO.Instance.IsUserSecurityEnabled(dbOperation);
        }

        public static bool IsUserSecurityEnabled()
        {
            // Opens its own context, queries, and closes it explicitly rather than through using.
            DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true);
            bool result = UserDLO.Instance.IsUserSecurityEnabled(dbOperation);
            dbOperation.Close();
            return result;
        }

        /// <summary>
		/// Loads the given user and asks it if the password is correct.
        /// </summary>
        /// <returns>True if the user is valid in the given company and the password is right.</returns>
        public static bool IsValidUser(string zenvatoUser, string passwordTypedByUser, DbOperationContext dbOperation)
        {
            User user = new User();
            try
            {
                user.Load(new KeyInfo<string>(zenvatoUser), dbOperation);
            }
            catch (Exception)
            {
                return false;
            }

            if (user.IsActive)
            {
                return user.IsValidUserTypedPassword(passwordTypedByUser);
            }
            return false;
        }

        /// <summary>
        /// Returns the shared static list itself after making sure it is loaded, so every caller
        /// gets the same instance.
        /// </summary>
        public static List<StatusUserRolePermission> GetUserRolePermissionList()
        {
            LoadUserRolePermissions();
            return m_userRolePermissions;
        }

		/// <summary>
		/// Loads every user and collects the role Guids of non-interactive users. Each user's Roles
		/// getter loads its roles separately, and the HashSet removes roles that several users
		/// share.
		/// </summary>
		public static HashSet<Guid> GetNonInteractiveRoleGuids()
		{
			HashSet<Guid> result = new HashSet<Guid>();

			UserList users = new UserList();
			users.LoadAll();
			foreach (User user in users)
			{
				if (user.IsNonInteractiveUser)
				{
					foreach (Role role in user.Roles)
					{
						result.Add(role.Guid);
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Clears the cache and unsubscribes itself, so it runs once for each time
        /// LoadUserRolePermissions filled the cache.
        /// </summary>
        private static void Instance_CompanyClosed(object sender, EventArgs e)
        {
            m_userRolePermissions = null;
            CompanyContext.Instance.CompanyClosed -= new CompanyClosedEventHandler(Instance_CompanyClosed);
        }

        /// <summary>
        /// Subscribes to company close each time the cache is filled, which pairs with the
        /// self-removal in Instance_CompanyClosed.
        /// </summary>
        private static void LoadUserRolePermissions()
        {
            if (m_userRolePermissions == null)
            {
                m_userRolePermissions = UserRoleDLO.GetUserRolePermissions();
                CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(Instance_CompanyClosed);
            }
        }

        private static void LoadUserRolePermissionsOnIdle(object sender, IdleEventArgs e)
        {
            LoadUserRolePermissions();
            // Turning off further idle events makes the load run once per subscription made at
            // company open.
            e.ContinueReceivingIdleEvents = false;
        }
		/// <summary>
		/// Keeps any existing Guid and only assigns a new random one to a record whose Guid is
		/// empty.
		/// </summary>
		public void GenerateUniqueUserGuid()
		{
			if (this.Guid.Equals(Guid.Empty))
			{
				this.Guid = Guid.NewGuid();
			}
		}

		/// <summary>
		/// Creates a non-interactive user with a generated unique name and an empty deprecated
		/// password, then grants full access. With the Roles feature on, a full-access role named
		/// after the user is saved before the user; otherwise SetFullAccess builds the user's own
		/// role. Returns the name that was saved.
		/// </summary>
		public static string CreateThirdPartyUser(string applicationName)
		{
			User user = new User();
			string proposedName = BuildThirdPartyUserName(applicationName);
			user.Name = proposedName;
			user.DeprecatedPassword = String.Empty;
			user.IsNonInteractiveUser = true;

			if (FeatureRoles)
			{
				Role role = new Role();
				role.FullAccess = true;
				role.RoleID = user.Name;
				role.Save();
				user.Roles.Add(role);
			}
			else
			{
				user.SetFullAccess();
			}
			user.Save();

			return proposedName;
		}

		/// <summary>
		/// Strips ".exe" (case-sensitive, every occurrence), trims, removes ? + / *, cuts to 16
		/// characters, falls back to DEFAULT_SDK_USERNAME when empty, and uppercases. Example: "My
		/// App.exe" becomes "MY APP"; if that exists, "MY APP1", "MY APP2" and so on are tried
		/// until DoesUserExist says no.
		/// </summary>
		public static string BuildThirdPartyUserName(string applicationName)
		{
			applicationName = applicationName.Replace(".exe", String.Empty).Trim();
			applicationName = RemoveInvalidUserNameCharacters(applicationName);

			if (applicationName.Length > MaxNameLength)
			{
				applicationName = applicationName.Substring(0, MaxNameLength);
			}

			if (String.IsNullOrEmpty(applicationName))
			{
				applicationName = DEFAULT_SDK_USERNAME;
			}

			string proposedName = applicationName.ToUpper();
			if (DoesUserExist(proposedName))
			{
				int index = 1;

				// Start with base name (will be truncated as required) append index, uppercase it and then check to
				// see if a user with that name exists. Repeat this process until we have the next available name.
				string targetName = String.Empty;
				string append = String.Empty;
				do
				{
					targetName = applicationName;
					append = String.Format("{0}", index++);
					// Shortens the base so name plus index stays within 16. Example: a
					// 16-character base with index 1 keeps 15 characters plus "1"; index 10 keeps
					// 14 plus "10".
					if (targetName.Length + append.Length > MaxNameLength)
					{
						// need to trim the actual application name so that when you append with the index you don't exceed MaxLength
						int charsToSave = MaxNameLength - append.Length;
						targetName = targetName.Substring(0, charsToSave);
					}
					proposedName = targetName + append;
					proposedName = proposedName.ToUpper();

				} while (DoesUserExist(proposedName));
			}

			return proposedName;
		}

		/// <summary>
		/// Removes every occurrence of each invalid character; the IndexOfAny pre-check skips the
		/// replacements when none is present.
		/// </summary>
		private static string RemoveInvalidUserNameCharacters(string proposedName)
		{
			if (proposedName.IndexOfAny(INVALID_USERNAME_CHARACTERS) != -1)
			{
				foreach (char c in INVALID_USERNAME_CHARACTERS)
				{
					proposedName = proposedName.Replace(c.ToString(), "");
				}
			}

			return proposedName;
		}
        /// <summary>
        /// Gets cloud owner email for company. Assumes that there is only one cloud owner.
        /// </summary>
        public static string GetCloudOwnerEmail()
        {
            // Straight DLO query; the result when there is no cloud owner depends on UserDLO.
            return UserDLO.Instance.GetCloudOwnerEmail();
        }

        /// <summary>
        /// Returns a full user object of the current user.
        /// </summary>
        public static User GetFullCurrentUser()
        {
            User currentUser = CompanyContext.Instance.CurrentUser;

            if (Company.HasUsers)
            {
                currentUser = new User();
                currentUser.Load(CompanyContext.Instance.CurrentUser.Guid);
            }

            return currentUser;
        }

        /// <summary>
        /// Static, compiled once and shared. The local part is 1 to 64 letters, digits, '.', '_',
        /// '+' or '-', starting and ending with a letter or digit, with no two of '.', '_', '+',
        /// '-' in a row. The domain is 1 to 187 non-@ characters of dot-terminated labels of
        /// letters, digits and hyphens, ending in a label that starts and ends with a letter.
        /// </summary>
        private static Regex s_emailSageIDRegex = new Regex(
                @"^(?<local>(?=[A-Za-z0-9])(?![^@]*[._+-]{2})[A-Za-z0-9._+-]{1,64}(?<=[A-Za-z0-9]))@(?<domain>(?=[^@]{1,187}$)([\p{L}0-9-]+\.)+([\p{L}][\p{L}0-9-]*[\p{L}]|\p{L}))$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled);

        /// <summary>
        /// Rejects null or empty, anything over 189 characters, anything the regex refuses, and any
        /// domain label over 63 characters or starting or ending with a hyphen. The regex lets
        /// hyphens sit at the edges of labels before the last one, which is why the label loop is
        /// needed. Example: "a@-x.com" matches the regex but is rejected because of the label "-x".
        /// </summary>
        public static bool IsValidSageIDEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            // The Local portion is 64 characters letters, PT adds 1 to the length accounting for thw @ symbol.Maximum length 64.
            // The Domain portion is 187 characters
            // The seperator (@) takes up 1       
            if((email.Length > 189))
            {
                return false;
            }

            //Using code from regex to check that valid email is entered. Regex defined per status decision made in CAAST-61626
            Match emailMatched = s_emailSageIDRegex.Match(email);

            if (emailMatched.Success == false)
            {
                return false;
            }

            // Check each label of the domain portion
            foreach (string label in emailMatched.Groups["domain"].Value.Split('.'))
            {
                // A domain label may not exceed 63 characters
                if (label.Length > 63)
                {
                    return false;
                }

                // To catch values that start or end with hyphen character
                if (label.StartsWith("-") || label.EndsWith("-"))
                {
                    return false;
                }
            }

            return true;
        }


        #endregion
    }
}
