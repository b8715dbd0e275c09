/*
 * Holds one company's settings as a serializable data object keyed by a Guid, including contact
 * and tax identifiers, direct-deposit and payroll values, login lockout and password rules,
 * archive details and cloud identifiers. Most properties read and write their backing field with
 * no checks. Guid and DBNGuidKey create a random value the first time they are read while empty,
 * and ModuleIsSetUp and Name create their object on first read. GetGroupNumber puts every property
 * name it knows in group 0, so IsPropertyLoaded answers for all of them from one base flag. Clone
 * copies the array and the name object on top of the base shallow copy.
 */
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    #region Using Directives
	using System.Runtime.CompilerServices;
	using Sage.Zenvato.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.Common;
	#endregion Using Directives

    /// <summary>
    /// Field-based serialization writes the fields as they stand, so a Guid or DBNGuidKey that was
    /// never read is stored as Guid.Empty. It then gets a fresh random value the first time it is
    /// read after being restored.
    /// </summary>
    [Serializable]
    public class CompanyDHO : ZenvatoDHO
    {
        /// <summary>
        /// This is the only date that can be absent; it is null until set. The other DateTime
        /// fields default to DateTime.MinValue.
        /// </summary>
        private DateTime? m_archiveDate;
        /// <summary>
        /// String fields start as string.Empty, so a new object returns "" rather than null. The
        /// setters accept null, however, and a null set there is returned as null.
        /// </summary>
        private string m_archiveDescription = string.Empty;
        private uint m_companyElectronicBillPaymentStatus;
        private string m_companyName = string.Empty;
        private uint m_companyType;
        private string m_contact = string.Empty;
        private DateTime m_dateLastAccessTest;
        private string m_dbn = string.Empty;
        /// <summary>
        /// Guid.Empty here means not assigned yet; the DBNGuidKey getter replaces it on first read.
        /// </summary>
        private Guid m_dbnGuidKey;
        private string m_dbnServer = string.Empty;
        private string m_directDepositAccountNumber = string.Empty;
        private uint m_directDepositAccountType;
        private bool m_directDepositActive;
        private uint m_directDepositAuthorized;
        private uint m_directDepositCashAccount;
        private decimal m_directDepositCreditLimit;
        private uint m_directDepositFeeExpenseAccount;
        private DateTime m_directDepositNextPayrollDate;
        private short m_directDepositPayrollDay;
        private short m_directDepositPayrollDayTwo;
        private short m_directDepositPayrollFrequency;
        private Guid m_directDepositPreNoteGuid;
        private PrenoteStatus m_directDepositPreNoteStatus;
        private DateTime m_directDepositPreNoteStatusDate;
        private string m_DirectDepositRoutingNumber = string.Empty;
        /// <summary>
        /// Kept separate from the decimal m_directDepositCreditLimit; nothing in this class
        /// converts between the two fields.
        /// </summary>
        private ulong m_dontUseOldDirectDepositCreditLimit;
        private string m_email = string.Empty;
        private string m_eTImeIndex = string.Empty;
        private uint m_expirationIntervalType;
        private short m_extendedType;
        private string m_faxNumber = string.Empty;
        private string m_federalEIN = string.Empty;
        /// <summary>
        /// Backs both Guid and Key; Guid.Empty means no identity has been fixed yet.
        /// </summary>
        private Guid m_guid;
        private bool m_isCashBasis;
        private DateTime m_lastArchiveDate;
        private bool m_loginAdminResetOnly;
        private ushort m_loginAttempts;
        private bool m_loginIsLockoutInHours;
        private ushort m_loginLockoutDuraton;
        private bool m_loginLockoutEnabled;
        private string m_masterKeyAsmVer = string.Empty;
        /// <summary>
        /// Allocated lazily with 20 slots by ModuleIsSetUp; it stays null until that getter runs or
        /// a value is assigned.
        /// </summary>
        private bool[] m_moduleIsSetUp;
        /// <summary>
        /// Allocated lazily by Name; Clone copies it separately because the base copy would
        /// otherwise share it.
        /// </summary>
        private CompanyNameAddrTypeData m_name;
        private uint m_passwordExpirationInterval;
        private uint m_zenvatoPayrollServicesEnabled;
        private string m_phoneNumber = string.Empty;
        private ushort m_postingType;
        private uint m_SageDriveStatus;
        private string m_SageDriveDataSetID = string.Empty;
        private string m_SageDriveKey = string.Empty;
        private string m_stateEmployerID = string.Empty;
        private string m_stateUnemployementID = string.Empty;
        private bool m_useAuditTrail;
        private bool m_useETime;
        private string m_version = string.Empty;
        private string m_webSite = string.Empty;
        private Guid m_cloudAccountId;
        private Guid m_cloudBusinessId;

        /// <summary>
        /// Only field initializers run, so both Guid fields stay empty until read or set, and the
        /// array and name object stay null.
        /// </summary>
        public CompanyDHO():base()
        {
        }

        /// <summary>
        /// The key wraps the Guid property, not the field, so reading Key on a new object fixes its
        /// Guid. Each read builds a new KeyInfo around that same value.
        /// </summary>
        public override KeyInfoBase Key
        {
            get { return new KeyInfo<Guid>(Guid); }
        }
        public DateTime? ArchiveDate
        {
            [DebuggerStepThrough()]
            get { return m_archiveDate; }
            [DebuggerStepThrough()]
            set { m_archiveDate = value; }
        }
        public string ArchiveDescription
        {
            [DebuggerStepThrough()]
            get { return m_archiveDescription; }
            [DebuggerStepThrough()]
            set { m_archiveDescription = value; }
        }
        public uint CompanyElectronicBillPaymentStatus
        {
            [DebuggerStepThrough()]
            get { return m_companyElectronicBillPaymentStatus; }
            [DebuggerStepThrough()]
            set { m_companyElectronicBillPaymentStatus = value; }
        }
        public string CompanyName
        {
            [DebuggerStepThrough()]
            get { return m_companyName; }
            [DebuggerStepThrough()]
            set { m_companyName = value; }
        }
        public uint CompanyType
        {
            [DebuggerStepThrough()]
            get { return m_companyType; }
            [DebuggerStepThrough()]
            set { m_companyType = value; }
        }
        public string Contact
        {
            [DebuggerStepThrough()]
            get { return m_contact; }
            [DebuggerStepThrough()]
            set { m_contact = value; }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue until assigned.
        /// </summary>
        public DateTime DateLastAccessTest
        {
            [DebuggerStepThrough()]
            get { return m_dateLastAccessTest; }
            [DebuggerStepThrough()]
            set { m_dateLastAccessTest = value; }
        }
        public string DBN
        {
            [DebuggerStepThrough()]
            get { return m_dbn; }
            [DebuggerStepThrough()]
            set { m_dbn = value; }
        }
        /// <summary>
        /// The getter has a side effect: it writes a new random Guid into the field when the field
        /// is Guid.Empty.
        /// </summary>
        public Guid DBNGuidKey
        {
            // Example: after DBNGuidKey = Guid.Empty, the next read returns a new random Guid and
            // keeps it, so Guid.Empty can never be read back from this property.
            get { if (m_dbnGuidKey == Guid.Empty) { m_dbnGuidKey = System.Guid.NewGuid(); } return m_dbnGuidKey; }
            [DebuggerStepThrough()]
            set { m_dbnGuidKey = value; }
        }
        public string DBNServer
        {
            [DebuggerStepThrough()]
            get { return m_dbnServer; }
            [DebuggerStepThrough()]
            set { m_dbnServer = value; }
        }
        public string DirectDepositAccountNumber
        {
            [DebuggerStepThrough()]
            get { return m_directDepositAccountNumber; }
            [DebuggerStepThrough()]
            set { m_directDepositAccountNumber = value; }
        }
        public uint DirectDepositAccountType
        {
            [DebuggerStepThrough()]
            get { return m_directDepositAccountType; }
            [DebuggerStepThrough()]
            set { m_directDepositAccountType = value; }
        }
        public bool DirectDepositActive
        {
            [DebuggerStepThrough()]
            get { return m_directDepositActive; }
            [DebuggerStepThrough()]
            set { m_directDepositActive = value; }
        }
        public uint DirectDepositAuthorized
        {
            [DebuggerStepThrough()]
            get { return m_directDepositAuthorized; }
            [DebuggerStepThrough()]
            set { m_directDepositAuthorized = value; }
        }
        public uint DirectDepositCashAccount
        {
            [DebuggerStepThrough()]
            get { return m_directDepositCashAccount; }
            [DebuggerStepThrough()]
            set { m_directDepositCashAccount = value; }
        }
        public decimal DirectDepositCreditLimit
        {
            [DebuggerStepThrough()]
            get { return m_directDepositCreditLimit; }
            [DebuggerStepThrough()]
            set { m_directDepositCreditLimit = value; }
        }
        public uint DirectDepositFeeExpenseAccount
        {
            [DebuggerStepThrough()]
            get { return m_directDepositFeeExpenseAccount; }
            [DebuggerStepThrough()]
            set { m_directDepositFeeExpenseAccount = value; }
        }
        public DateTime DirectDepositNextPayrollDate
        {
            [DebuggerStepThrough()]
            get { return m_directDepositNextPayrollDate; }
            [DebuggerStepThrough()]
            set { m_directDepositNextPayrollDate = value; }
        }
        public short DirectDepositPayrollDay
        {
            [DebuggerStepThrough()]
            get { return m_directDepositPayrollDay; }
            [DebuggerStepThrough()]
            set { m_directDepositPayrollDay = value; }
        }
        public short DirectDepositPayrollDayTwo
        {
            [DebuggerStepThrough()]
            get { return m_directDepositPayrollDayTwo; }
            [DebuggerStepThrough()]
            set { m_directDepositPayrollDayTwo = value; }
        }
        public short DirectDepositPayrollFrequency
        {
            [DebuggerStepThrough()]
            get { return m_directDepositPayrollFrequency; }
            [DebuggerStepThrough()]
            set { m_directDepositPayrollFrequency = value; }
        }
        public Guid DirectDepositPreNoteGuid
        {
            [DebuggerStepThrough()]
            get { return m_directDepositPreNoteGuid; }
            [DebuggerStepThrough()]
            set { m_directDepositPreNoteGuid = value; }
        }
        /// <summary>
        /// Starts at the enum's zero value until assigned.
        /// </summary>
        public PrenoteStatus DirectDepositPreNoteStatus
        {
            [DebuggerStepThrough()]
            get { return m_directDepositPreNoteStatus; }
            [DebuggerStepThrough()]
            set { m_directDepositPreNoteStatus = value; }
        }
        public DateTime DirectDepositPreNoteStatusDate
        {
            [DebuggerStepThrough()]
            get { return m_directDepositPreNoteStatusDate; }
            [DebuggerStepThrough()]
            set { m_directDepositPreNoteStatusDate = value; }
        }
        public string DirectDepositRoutingNumber
        {
            [DebuggerStepThrough()]
            get { return m_DirectDepositRoutingNumber; }
            [DebuggerStepThrough()]
            set { m_DirectDepositRoutingNumber = value; }
        }
        public ulong DontUseOldDirectDepositCreditLimit
        {
            [DebuggerStepThrough()]
            get { return m_dontUseOldDirectDepositCreditLimit; }
            [DebuggerStepThrough()]
            set { m_dontUseOldDirectDepositCreditLimit = value; }
        }
        public string Email
        {
            [DebuggerStepThrough()]
            get { return m_email; }
            [DebuggerStepThrough()]
            set { m_email = value; }
        }
        public string ETImeIndex
        {
            [DebuggerStepThrough()]
            get { return m_eTImeIndex; }
            [DebuggerStepThrough()]
            set { m_eTImeIndex = value; }
        }
        public uint ExpirationIntervalType
        {
            [DebuggerStepThrough()]
            get { return m_expirationIntervalType; }
            [DebuggerStepThrough()]
            set { m_expirationIntervalType = value; }
        }
        public short ExtendedType
        {
            [DebuggerStepThrough()]
            get { return m_extendedType; }
            [DebuggerStepThrough()]
            set { m_extendedType = value; }
        }
        public string FAXNumber
        {
            [DebuggerStepThrough()]
            get { return m_faxNumber; }
            [DebuggerStepThrough()]
            set { m_faxNumber = value; }
        }
        public string FederalEIN
        {
            [DebuggerStepThrough()]
            get { return m_federalEIN; }
            [DebuggerStepThrough()]
            set { m_federalEIN = value; }
        }
        /// <summary>
        /// Company identity used by Key. It is generated on first read when unset, so two fresh
        /// objects get different identities unless one is assigned.
        /// </summary>
        public Guid Guid
        {
            // Lazy assignment: the first read of an empty field stores a new random Guid, and
            // every later read returns that same value.
            get { if (m_guid == Guid.Empty) { m_guid = System.Guid.NewGuid(); } return m_guid; }
            // Setting a specific Guid makes this object match a stored record. Setting Guid.Empty
            // only defers generation to the next read.
            [DebuggerStepThrough()]
            set { m_guid = value; }
        }
        public bool IsCashBasis
        {
            [DebuggerStepThrough()]
            get { return m_isCashBasis; }
            [DebuggerStepThrough()]
            set { m_isCashBasis = value; }
        }
        public DateTime LastArchiveDate
        {
            [DebuggerStepThrough()]
            get { return m_lastArchiveDate; }
            [DebuggerStepThrough()]
            set { m_lastArchiveDate = value; }
        }
        public bool LoginAdminResetOnly
        {
            [DebuggerStepThrough()]
            get { return m_loginAdminResetOnly; }
            [DebuggerStepThrough()]
            set { m_loginAdminResetOnly = value; }
        }
        public ushort LoginAttempts
        {
            [DebuggerStepThrough()]
            get { return m_loginAttempts; }
            [DebuggerStepThrough()]
            set { m_loginAttempts = value; }
        }
        public bool LoginIsLockoutInHours
        {
            [DebuggerStepThrough()]
            get { return m_loginIsLockoutInHours; }
            [DebuggerStepThrough()]
            set { m_loginIsLockoutInHours = value; }
        }
        /// <summary>
        /// Lockout length; whether it counts hours is held separately in LoginIsLockoutInHours.
        /// </summary>
        public ushort LoginLockoutDuraton
        {
            [DebuggerStepThrough()]
            get { return m_loginLockoutDuraton; }
            [DebuggerStepThrough()]
            set { m_loginLockoutDuraton = value; }
        }
        public bool LoginLockoutEnabled
        {
            [DebuggerStepThrough()]
            get { return m_loginLockoutEnabled; }
            [DebuggerStepThrough()]
            set { m_loginLockoutEnabled = value; }
        }
        public string MasterKeyAsmVer
        {
            [DebuggerStepThrough()]
            get { return m_masterKeyAsmVer; }
            [DebuggerStepThrough()]
            set { m_masterKeyAsmVer = value; }
        }
        /// <summary>
        /// Returns the live array, so writing an element such as ModuleIsSetUp[3] = true changes
        /// this object's state directly.
        /// </summary>
        public bool[] ModuleIsSetUp
        {
            get
            {
                // Only a null field triggers allocation. An assigned array of another length is
                // kept as is, and indexing past its end throws.
                if (m_moduleIsSetUp == null) { m_moduleIsSetUp = new bool[20]; }
                return m_moduleIsSetUp;
            }
            // Accepts any array, including null; null makes the next read allocate a fresh 20-slot
            // array of false.
            [DebuggerStepThrough()]
            set { m_moduleIsSetUp = value; }
        }
        /// <summary>
        /// Always returns a non-null object, creating an empty one on first read. Changes made
        /// through it are changes to this company.
        /// </summary>
        public CompanyNameAddrTypeData Name
        {
            get
            {
                if (m_name == null) { m_name = new CompanyNameAddrTypeData(); }
                return m_name;
            }
            // Assigning null is allowed; the next read replaces it with a new empty
            // CompanyNameAddrTypeData.
            [DebuggerStepThrough()]
            set { m_name = value; }
        }
        public uint PasswordExpirationInterval
        {
            [DebuggerStepThrough()]
            get { return m_passwordExpirationInterval; }
            [DebuggerStepThrough()]
            set { m_passwordExpirationInterval = value; }
        }
        public uint ZenvatoPayrollServicesEnabled
        {
            [DebuggerStepThrough()]
            get { return m_zenvatoPayrollServicesEnabled; }
            [DebuggerStepThrough()]
            set { m_zenvatoPayrollServicesEnabled = value; }
        }
        public string PhoneNumber
        {
            [DebuggerStepThrough()]
            get { return m_phoneNumber; }
            [DebuggerStepThrough()]
            set { m_phoneNumber = value; }
        }
        public ushort PostingType
        {
            [DebuggerStepThrough()]
            get { return m_postingType; }
            [DebuggerStepThrough()]
            set { m_postingType = value; }
        }
        public uint SageDriveStatus
        {
            [DebuggerStepThrough()]
            get { return m_SageDriveStatus; }
            [DebuggerStepThrough()]
            set { m_SageDriveStatus = value; }
        }
        public string SageDriveDataSetID
        {
            [DebuggerStepThrough()]
            get { return m_SageDriveDataSetID; }
            [DebuggerStepThrough()]
            set { m_SageDriveDataSetID = value; }
        }
        public string SageDriveKey
        {
            [DebuggerStepThrough()]
            get { return m_SageDriveKey; }
            [DebuggerStepThrough()]
            set { m_SageDriveKey = value; }
        }
        public string StateEmployerID
        {
            [DebuggerStepThrough()]
            get { return m_stateEmployerID; }
            [DebuggerStepThrough()]
            set { m_stateEmployerID = value; }
        }
        public string StateUnemployementID
        {
            [DebuggerStepThrough()]
            get { return m_stateUnemployementID; }
            [DebuggerStepThrough()]
            set { m_stateUnemployementID = value; }
        }
        public bool UseAuditTrail
        {
            [DebuggerStepThrough()]
            get { return m_useAuditTrail; }
            [DebuggerStepThrough()]
            set { m_useAuditTrail = value; }
        }
        public bool UseETime
        {
            [DebuggerStepThrough()]
            get { return m_useETime; }
            [DebuggerStepThrough()]
            set { m_useETime = value; }
        }
        public string Version
        {
            [DebuggerStepThrough()]
            get { return m_version; }
            [DebuggerStepThrough()]
            set { m_version = value; }
        }
        public string WebSite
        {
            [DebuggerStepThrough()]
            get { return m_webSite; }
            [DebuggerStepThrough()]
            set { m_webSite = value; }
        }

        /// <summary>
        /// Guid.Empty until assigned; unlike Guid, this getter never generates a value.
        /// </summary>
        public Guid CloudAccountId
        {
            [DebuggerStepThrough()]
            get { return m_cloudAccountId; }
            [DebuggerStepThrough()]
            set { m_cloudAccountId = value; }
        }

        /// <summary>
        /// Like CloudAccountId, this has no lazy generation and reads Guid.Empty until set.
        /// </summary>
        public Guid CloudBusinessId
        {
            [DebuggerStepThrough()]
            get { return m_cloudBusinessId; }
            [DebuggerStepThrough()]
            set { m_cloudBusinessId = value; }
        }
		
        /// <summary>
        /// Maps a property name to the load group that holds it. Every listed name returns 0 and
        /// any other name returns -1.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            // Matching is exact and case-sensitive: "companyname" returns -1. A null name matches
            // no case and also returns -1.
            switch (propertyName)
            {
                case "ArchiveDate":
                case "ArchiveDescription":
                case "CompanyElectronicBillPaymentStatus":
                case "CompanyName":
                case "CompanyType":
                case "Contact":
                case "DateLastAccessTest":
                case "DBN":
                case "DBNGuidKey":
                case "DBNServer":
                case "DirectDepositAccountNumber":
                case "DirectDepositAccountType":
                case "DirectDepositActive":
                case "DirectDepositAuthorized":
                case "DirectDepositCashAccount":
                case "DirectDepositCreditLimit":
                case "DirectDepositFeeExpenseAccount":
                case "DirectDepositNextPayrollDate":
                case "DirectDepositPayrollDay":
                case "DirectDepositPayrollDayTwo":
                case "DirectDepositPayrollFrequency":
                case "DirectDepositPreNoteGuid":
                case "DirectDepositPreNoteStatus":
                case "DirectDepositPreNoteStatusDate":
                case "DirectDepositRoutingNumber":
                case "DontUseOldDirectDepositCreditLimit":
                case "Email":
                case "ETImeIndex":
                case "ExpirationIntervalType":
                case "ExtendedType":
                case "FAXNumber":
                case "FederalEIN":
                case "Guid":
                case "IsCashBasis":
                case "LastArchiveDate":
                case "LoginAdminResetOnly":
                case "LoginAttempts":
                case "LoginIsLockoutInHours":
                case "LoginLockoutDuraton":
                case "LoginLockoutEnabled":
                case "MasterKeyAsmVer":
                case "ModuleIsSetUp":
                case "Name":
                case "PasswordExpirationInterval":
                case "ZenvatoPayrollServicesEnabled":
                case "PhoneNumber":
                case "PostingType":
                // "Revision" is listed here even though this class does not declare it, so it
                // shares group 0 with the rest.
                case "Revision":
                case "SageDriveStatus":
                case "SageDriveDataSetID":
                case "SageDriveKey":
                case "StateEmployerID":
                case "StateUnemployementID":
                case "UseAuditTrail":
                case "UseETime":
                case "Version":
                case "WebSite":
                case "CloudAccountId":
                case "CloudBusinessId":
                    // A single group means all these properties are loaded, or not loaded,
                    // together.
                    return 0;
            }
            // -1 tells IsPropertyLoaded to defer to the base class for this name.
            return -1;
        }

        /// <summary>
        /// Decides whether a property's value has been loaded. Known names are answered by their
        /// group's flag and other names by the base rule.
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                // For any name in the list this is the flag for group 0. Example: once group 0 is
                // marked loaded, both IsPropertyLoaded("Email") and IsPropertyLoaded("Guid")
                // return true.
                return base.HasGroupBeenLoaded(groupNumber);
            }
            // Reached only for names GetGroupNumber does not know, including null and wrongly
            // cased names.
            return base.IsPropertyLoaded(propertyName);
        }
        /// <summary>
        /// The fields are read directly rather than through the properties, so cloning does not
        /// trigger lazy allocation or Guid generation. Both Guid fields are value types and are
        /// duplicated by the shallow copy. If m_guid is still empty when cloning, the source and
        /// the clone each generate their own Guid on first read, so they end up with different
        /// keys. Reading Guid before cloning gives both the same key.
        /// </summary>
        public override object Clone()
        {
            // make a shallow copy
            CompanyDHO dho = (CompanyDHO)base.Clone();
            // now do deep copy as needed
            if (m_moduleIsSetUp != null)
            {
                // Without this copy, setting an element on the clone would also change the source,
                // because the shallow copy shares the array.
                dho.m_moduleIsSetUp = (bool[])m_moduleIsSetUp.Clone();
            }
            if (m_name != null)
            {
                // Copies the name object so that address edits on the clone do not reach the
                // source. How deep that copy goes is decided by CompanyNameAddrTypeData.Clone.
                dho.m_name = (CompanyNameAddrTypeData)m_name.Clone();

            }
            // A null array or name in the source stays null in the clone, and the clone's getters
            // allocate its own on first read.
            return dho;

        }

    }
}
