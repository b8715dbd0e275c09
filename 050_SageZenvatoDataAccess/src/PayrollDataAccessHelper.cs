/*
 * Holds data objects for payroll defaults and job estimates, plus small value types used as
 * journal keys, date ranges and field settings. PRDefaultsDHO and JobEstDHO derive from ZenvatoDHO
 * and key themselves by a Guid created on first read. Each maps property names to a single load
 * group in GetGroupNumber, and IsPropertyLoaded asks HasGroupBeenLoaded about that group, falling
 * back to the base rule for unlisted names. The other classes are serializable value holders whose
 * Equals compares every field and whose Clone returns an independent copy. PRDefaultsDHO fills its
 * arrays with default entries the first time they are read, and copies them in Clone so a clone
 * never shares those arrays with its source.
 */
using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Payroll default settings. Every property named in GetGroupNumber belongs to the
    /// PayrollDefaults group, so its loaded state is tracked as a group rather than one property at
    /// a time.
    /// </summary>
    [Serializable]
    public class PRDefaultsDHO: ZenvatoDHO
    {
        public const int NUMBER_OF_EMPLOYEE_PR_FIELDS = 40;
        public const int NUMBER_OF_COMPANY_PR_FIELDS = 40;


        /// <summary>
        /// The field list is not written when this object is serialized. After deserialization
        /// m_fields is null, HasFieldsBeenLoaded reports false, and the next read of Fields builds
        /// a new list.
        /// </summary>
        [NonSerialized]
        private EntityDHOList m_fields;
        private ushort m_accountingModule;
        private uint m_cashAccount;
        private CustomFieldData[] m_customFields;
        /// <summary>
        /// Starting as an empty string means NextCheck returns a non-null value until a caller
        /// explicitly assigns null.
        /// </summary>
        private string m_nextCheck = String.Empty;
        private string[] m_employeeStatusDescriptions;
        /// <summary>
        /// Holds Guid.Empty until assigned or first read; the Guid getter treats Guid.Empty as "not
        /// yet assigned".
        /// </summary>
        private Guid m_guid;
        private int m_nameOrder;
        private short[] m_prDeductAddOrder;
        private int m_prWizBookmark;
        private int m_prWizHighBookmark;
        private bool m_reclassificationRequired;
        private string[] m_reviewRatingDescriptions;

        public PRDefaultsDHO()
            : base() { }

        /// <summary>
        /// Reads the Guid property rather than the field, so asking a new object for its Key
        /// assigns a fresh Guid as a side effect, and later reads return that same key.
        /// </summary>
        public override KeyInfoBase Key
        {
            get { return new KeyInfo<System.Guid>(Guid); }
        }

        // Public Accessors

        public ushort AccountingModule
        {
            get { return m_accountingModule; }
            set { m_accountingModule = value; }
        }
        public uint CashAccount
        {
            get { return m_cashAccount; }
            set { m_cashAccount = value; }
        }
        public string[] EmployeeStatusDescriptions
        {
            get {
                // On a read with no stored array, ten empty-string entries are created and kept,
                // so callers can index 0 to 9 without null checks. Assigning null through the
                // setter makes the next read recreate the ten empty entries.
                if (m_employeeStatusDescriptions == null)
                {
                    m_employeeStatusDescriptions = new string[10];
                    for (int i = 0; i < 10; i++)
                    {
                        m_employeeStatusDescriptions[i] = string.Empty;
                    }
                }
                return m_employeeStatusDescriptions; 
            }
            // Stores the caller's array reference as is, so later changes to that array show
            // through this object; its length is not checked against ten.
            set { m_employeeStatusDescriptions = value; }
        }
        public Guid Guid
        {
            get
            {
                // An empty Guid means none has been assigned, so a new random one is generated and
                // stored, and every later read returns it. Setting Guid.Empty makes the next read
                // generate a different Guid.
                if (m_guid.CompareTo(Guid.Empty) == 0)
                {
                    m_guid = System.Guid.NewGuid();
                }
                return m_guid;
            }
            set { m_guid = value; }
        }
        public int NameOrder
        {
            get { return m_nameOrder; }
            set { m_nameOrder = value; }
        }
        public string NextCheck
        {
            get { return m_nextCheck; }
            set { m_nextCheck = value; }
        }
        public short[] PRDeductAddOrder
        {
            get 
            {
                if (m_prDeductAddOrder == null)
                {
                    // The array is created on first read with 81 entries, all zero. A null
                    // assigned through the setter is replaced the same way on the next read.
                    m_prDeductAddOrder = new short[81];
                }
                return m_prDeductAddOrder; 
            }
            set { m_prDeductAddOrder = value; }
        }
        public int PRWizBookmark
        {
            get { return m_prWizBookmark; }
            set { m_prWizBookmark = value; }
        }
        public int PRWizHighBookmark
        {
            get { return m_prWizHighBookmark; }
            set { m_prWizHighBookmark = value; }
        }
        public bool ReclassificationRequired
        {
            get { return m_reclassificationRequired; }
            set { m_reclassificationRequired = value; }
        }
        public string[] ReviewRatingDescriptions
        {
            get {
                // Same lazy rule as EmployeeStatusDescriptions: ten empty strings are created the
                // first time no array is stored.
                if (m_reviewRatingDescriptions == null)
                {
                    m_reviewRatingDescriptions = new string[10];
                    for (int i = 0; i < 10; i++)
                    {
                        m_reviewRatingDescriptions[i] = string.Empty;
                    }
                }
                return m_reviewRatingDescriptions; 
            }
            set { m_reviewRatingDescriptions = value; }
        }        
        public CustomFieldData[] CustomFields
        {
            get 
            { 
                if( m_customFields == null )
                {
                    // Five entries are made with the parameterless constructor, so each starts
                    // with a null Label and Enabled false. Callers can rely on five non-null
                    // elements only until an array is assigned through the setter.
                    m_customFields = new CustomFieldData[5];
                    for( int i = 0; i < 5; ++i )
                    {
                        m_customFields[i] = new CustomFieldData();
                    }
                }
                return m_customFields; 
            }
            set { m_customFields = value; }
        }

        // Non Serialized proerties

        public bool HasFieldsBeenLoaded
        {
            // True once Fields has been read on this instance. False on a new object and after
            // deserialization, because m_fields is not serialized.
            get { return (m_fields != null); }
        }
        /// <summary>
        /// Gets a collection of the PR defaults
        /// </summary>
        public EntityDHOList Fields
        {
            get
            {
                if( m_fields == null )
                {
                    // The list is created once and reused on later reads. Its data source is given
                    // this object so the list is tied to this instance.
                    m_fields = new EntityDHOList( new Sage.Zenvato.DataAccess.Collections.DefaultPayrollFieldDHODataSource( this ) );
                }                
                return m_fields;
            }
        }

        /// <summary>
        /// This method will return the group number of this property.  
        /// If it is -1 then it does not have a group number.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            // Matching is by exact, case-sensitive string. Every name listed, including Revision
            // and Fields, returns the PayrollDefaults group; any other name returns -1.
            switch (propertyName)
            {
                case "Revision":
                case "AccountingModule":
                case "CashAccount":
                case "Guid":
                case "NextCheck":
                case "NameOrder":
                case "PRDeductAddOrder":
                case "PRWizBookmark":
                case "PRWizHighBookmark":
                case "ReclassificationRequired":
                case "EmployeeStatusDescriptions":
                case "ReviewRatingDescriptions":
                case "CustomFields":
                case "Fields": 
                    return (int)PayrollDefaultsGroup.PayrollDefaults;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// This method will check if this propety need to be loaded or
        /// if it's already in memory
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // For example, "CashAccount" maps to the PayrollDefaults group, so the answer comes
            // from HasGroupBeenLoaded for that group. A name such as "cashaccount" maps to -1 and
            // goes to the base rule instead.
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }
        /// <summary>
        /// Clones this object
        /// </summary>
        public override Object Clone()
        {
            // The cast needs base.Clone to return a PRDefaultsDHO; any other type throws
            // InvalidCastException. Every array field created on this object is then replaced on
            // the clone with its own copy, so edits to the clone's arrays do not reach this
            // object. Fields still null here are not touched.
            PRDefaultsDHO clone = (PRDefaultsDHO)base.Clone();

            if (m_customFields != null)
            {
                // The helper builds a new array for the clone, so replacing an element in the
                // clone's array does not affect this object's array.
                clone.m_customFields = Helpers.DeepCopyArrayUsingClone<CustomFieldData>(m_customFields);
            }

            if (m_employeeStatusDescriptions != null)
            {
                // Array.Clone copies only the element references, but strings are immutable, so
                // the copied array behaves as a fully separate value.
                clone.m_employeeStatusDescriptions = (string[])m_employeeStatusDescriptions.Clone();
            }

            if (m_prDeductAddOrder != null)
            {
                // Elements are shorts, a value type, so the copied array shares nothing with the
                // original.
                clone.m_prDeductAddOrder = (short[])m_prDeductAddOrder.Clone();
            }

            if (m_reviewRatingDescriptions != null)
            {
                clone.m_reviewRatingDescriptions = (string[])m_reviewRatingDescriptions.Clone();
            }

            if (m_fields != null)
            {
                // The copied field list gets its own data source built from the clone with false
                // passed, and CopyFrom fills it from the current list, so the clone never shares
                // m_fields with the original.
                Sage.Zenvato.DataAccess.Collections.DefaultPayrollFieldDHODataSource ds = new Sage.Zenvato.DataAccess.Collections.DefaultPayrollFieldDHODataSource(clone, false);
                clone.m_fields = new EntityDHOList(ds);
                clone.m_fields.CopyFrom(this.m_fields);
            }

            return clone;
        }
    }

    /// <summary>
    /// This class represents a RecordList's key 1.
    /// </summary>
    [Serializable]
    public sealed class JournalKey1Data: ICloneable
    {
        #region Constructors

        /// <summary>
        /// All key parts start at zero, with the journal set to (JournalType)0.
        /// </summary>
        public JournalKey1Data()
            : this((JournalType)0, 0, 0, 0, 0)
        {
        }

        public JournalKey1Data(JournalType journal, ushort partner, 
            uint period, ushort shadow, uint trxNumber)
        {
            m_journal = journal;
            m_partner = partner;
            m_period = period;
            m_shadow = shadow;
            m_trxNumber = trxNumber;
        }

        /// <summary>
        /// Reads a 10-byte key: partner from byte 0, transaction number from bytes 1 to 4, period
        /// from bytes 5 and 6, journal from bytes 7 and 8 as a signed 16-bit value, and shadow from
        /// byte 9. BitConverter uses the machine's byte order; on a little-endian machine, bytes 5
        /// and 6 holding 0x0C and 0x00 give period 12. An array shorter than 10 bytes throws.
        /// </summary>
        public JournalKey1Data(byte[] bytes)
        {
            // PRTNR
            m_partner = Convert.ToUInt16(bytes[0]);
            // TRXNO
            m_trxNumber = BitConverter.ToUInt32(bytes, 1);
            // PERIOD
            m_period = BitConverter.ToUInt16(bytes, 5);
            // JRNL
            m_journal = (JournalType)BitConverter.ToInt16(bytes, 7);
            // SHADOW
            m_shadow = Convert.ToUInt16(bytes[9]);
        }

        #endregion

        #region Properties

        public JournalType Journal
        {
            get { return m_journal; }
            set { m_journal = value; }
        }

        public ushort Partner
        {
            get { return m_partner; }
            set { m_partner = value; }
        }

        public uint Period
        {
            get { return m_period; }
            set { m_period = value; }
        }

        public ushort Shadow
        {
            get { return m_shadow; }
            set { m_shadow = value; }
        }

        public uint TrxNumber
        {
            get { return m_trxNumber; }
            set { m_trxNumber = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>An identical copy of this object.</returns>
        public object Clone()
        {
            // All five fields are value types, so the shallow copy is already fully independent of
            // this object.
            return this.MemberwiseClone();
        }

        #endregion

        #region Override methods
        public override int GetHashCode()
        {
            // The hash is built from the same fields compared in Equals, so two equal keys hash
            // alike.
            unchecked
            {
                // The unchecked block lets the multiply-and-add steps wrap on overflow instead of
                // throwing when the code is compiled as checked.
                int hash = 17;
                hash = hash * 31 + m_journal.GetHashCode();
                hash = hash * 31 + m_partner.GetHashCode();
                hash = hash * 31 + m_period.GetHashCode();
                hash = hash * 31 + m_shadow.GetHashCode();
                hash = hash * 31 + m_trxNumber.GetHashCode();
                return hash;
            }
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or any other type, so comparing with either returns
            // false.
            JournalKey1Data other = obj as JournalKey1Data;
            if (obj == null || other == null)
            {
                return false;
            }

            // Two keys are equal only when all five parts match. The same five parts feed
            // GetHashCode, so equal keys hash alike.
            bool ret = (
                    (this.m_journal == other.m_journal)
                )
                && (
                    (this.m_partner == other.m_partner)
                )
                && (
                    (this.m_period == other.m_period)
                )
                && (
                    (this.m_shadow == other.m_shadow)
                )
                && (
                    (this.m_trxNumber == other.m_trxNumber)
                );
            return ret;
        }
        #endregion

        #region Data Members

        private JournalType m_journal;
        private ushort m_partner;
        private uint m_period;
        private ushort m_shadow;
        private uint m_trxNumber;

        #endregion
    }
    /// <summary>
    /// This class represents a RecordList's key 2.
    /// </summary>
    [Serializable]
    public sealed class JournalKey2Data: ICloneable
    {
        #region Constructors

        /// <summary>
        /// Module starts as a space character. Date keeps its default value, DateTime.MinValue, and
        /// RecordNumber stays 0.
        /// </summary>
        public JournalKey2Data()
        {
            m_module = ' ';
        }

        public JournalKey2Data(DateTime date, char module,
            int recordNumber)
        {
            m_date = date;
            m_module = module;
            m_recordNumber = recordNumber;
        }
        #endregion

        #region Properties

        public DateTime Date
        {
            get { return m_date; }
            set { m_date = value; }
        }
        public char Module
        {
            get { return m_module; }
            set { m_module = value; }
        }
        public int RecordNumber
        {
            get { return m_recordNumber; }
            set { m_recordNumber = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>An identical copy of this object.</returns>
        public object Clone()
        {
            // All three fields are value types, so the copy shares no state with this object.
            return this.MemberwiseClone();
        }

        #endregion

        #region Override methods
        public override bool Equals(object obj)
        {
            // The same instance is equal to itself without comparing any fields.
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }
            JournalKey2Data other = obj as JournalKey2Data;
            if (other == null)
            {
                return false;
            }
            // DateTime equality compares ticks only, so two dates with the same ticks but a
            // different Kind still count as equal here.
            return (
                    (this.m_date == other.m_date)
                    && (this.m_module == other.m_module)
                    && (this.m_recordNumber == other.m_recordNumber)
                );
        }
        public override int GetHashCode()
        {
            // The hash adds the three parts together, so equal keys give equal sums. Different
            // keys can also collide, for example when one record number is higher and another
            // part's hash is lower by the same amount.
            return m_date.GetHashCode() + m_module.GetHashCode() + m_recordNumber;
        }
        #endregion

        #region Data Members

        private DateTime m_date;
        private char m_module;
        private int m_recordNumber;

        #endregion
    }
    /// <summary>
    /// This class encapsulates a date range that can contain null values.
    /// </summary>
    [Serializable]
    public class NullableFromToDateData: System.ICloneable
    {
        #region Constructors

        public NullableFromToDateData()
        { }
        /// <summary>
        /// Either bound may be null, and no check is made that From is not later than To.
        /// </summary>
        public NullableFromToDateData(DateTime? from, DateTime? to)
        {
            m_from = from;
            m_to = to;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Represents the value of the beginning date of this range. If set 
        /// to NULL, it implies that there is no restriction on the beginning 
        /// of the range (i.e., the earliest date, a full-closed intervel).
        /// </summary>
        public DateTime? From
        {
            get { return m_from; }
            set { m_from = value; }
        }
        /// <summary>
        /// Represents the value of the ending date of this range. If set 
        /// to NULL, it implies that there is no restriction on the ending 
        /// of the range (i.e., the latest date, an open interval).
        /// </summary>
        public DateTime? To
        {
            get { return m_to; }
            set { m_to = value; }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // A null DateTime? prints as an empty string. A range with only To set therefore
            // prints as "From()  To(" followed by the date and ")".
            return "From(" + From.ToString() + ")  To(" + To.ToString() + ")";
        }

        #endregion

        #region ICloneable implementation

        /// <summary>
        /// This method will deep copies this object.
        /// </summary>
        /// <returns>An identical copy of this object.</returns>
        public object Clone()
        {
            // Both bounds are nullable value types, so the new object shares no state with this
            // one.
            return new NullableFromToDateData(From, To);
        }

        #endregion
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }
            NullableFromToDateData other = obj as NullableFromToDateData;
            if (other == null)
            {
                return false;
            }
            // Nullable comparison treats two nulls as equal, a null and a date as unequal, and two
            // dates as equal when their ticks match.
            return ((m_from == other.m_from) && (m_to == other.m_to));
        }

        public override int GetHashCode()
        {
            // A null bound contributes 0 to the hash, so a range with both bounds null hashes to
            // 0, as does any other range whose two hashes add up to 0.
            return m_from.GetHashCode() + m_to.GetHashCode();
        }

        #region Data Members

        private DateTime? m_from;
        private DateTime? m_to;

        #endregion
    }
    /// <summary>
    /// This class encapsulates the pay fields settings data.
    /// </summary>
    [Serializable]
    public class PayFieldData: ICloneable
    {
        #region Properties

        public string Name
        {
            get { return this.m_name; }
            set { m_name = value; }
        }

        public uint Account
        {
            get { return this.m_account; }
            set { m_account = value; }
        }

        public PayFieldData()
        {
        }

        public PayFieldData(string name, uint account)
        {
            this.m_name = name;
            this.m_account = account;
        }
        
        #endregion
        #region Override methods

        public override bool Equals(object obj)
        {
            // Both operands are typed as object here, so == tests reference identity and
            // short-circuits when an object is compared with itself.
            if (this == obj)
            {
                return true;
            }

            PayFieldData data = obj as PayFieldData;
            if (data == null)
            {
                return false;
            }
            // String == is an ordinal, case-sensitive comparison that treats two null names as
            // equal, so "Wages" and "wages" with the same account do not match.
            return ((m_name == data.m_name) && (m_account == data.m_account));
        }
        public override int GetHashCode()
        {
            // The hash comes from Name and Account, the fields compared in Equals, so equal objects
            // hash alike.
            return (m_name == null ? 0 : m_name.GetHashCode()) ^ m_account.GetHashCode();
        }
        #endregion
        #region ICloneable Members

        /// <summary>
        /// This method will deep copy this object.
        /// </summary>
        /// <returns>An identical copy of this object.</returns>
        public object Clone()
        {
            // The name string is shared with this object, but strings are immutable, so the copy
            // stays independent.
            PayFieldData clone = new PayFieldData(m_name, m_account);
            return clone;
        }
        #endregion
        #region Data Members

        private string m_name;
        private uint m_account;

        #endregion
    }
    /// <summary>
    /// This class encapsulates the custom field setting data.
    /// </summary>
    [Serializable]
    public class CustomFieldData: ICloneable
    {
        #region Properties

        public string Label
        {
            get { return this.m_label; }
            set { m_label = value; }
        }

        public bool Enabled
        {
            get { return this.m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Leaves Label null and Enabled false. These are the values the CustomFields getter in
        /// PRDefaultsDHO starts each entry with.
        /// </summary>
        public CustomFieldData()
        {
        }

        public CustomFieldData(string label, bool enabled)
        {
            this.m_label = label;
            this.m_enabled = enabled;
        }

        #endregion
        #region Override methods

        public override bool Equals(object obj)
        {
            // Both operands are typed as object here, so == tests reference identity, not field
            // equality.
            if (this == obj)
            {
                return true;
            }
            CustomFieldData data = obj as CustomFieldData;
            if (data == null)
            {
                return false;
            }
            // Label uses an ordinal, case-sensitive string comparison, and two null labels compare
            // equal.
            return ((m_label == data.m_label) && (m_enabled == data.m_enabled));
        }
        public override int GetHashCode()
        {
            // The hash comes from Label and Enabled, the fields compared in Equals, so equal objects
            // hash alike.
            return (m_label == null ? 0 : m_label.GetHashCode()) ^ (m_enabled ? 1 : 0);
        }
        #endregion
        #region ICloneable implementation

        /// <summary>
        /// This method will deep copy this object.
        /// </summary>
        /// <returns>An identical copy of this object.</returns>
        public object Clone()
        {
            // Label is an immutable string and Enabled is a bool, so the new object shares no
            // mutable state with this one.
            CustomFieldData clone = new CustomFieldData(m_label, m_enabled);
            return clone;
        }
        #endregion
        #region Data Members

        private string m_label;
        private bool m_enabled;

        #endregion
    }
    /// <summary>
    /// Estimate amounts tied to job, phase and cost-code record numbers. Properties named in
    /// GetGroupNumber share the JobEst load group.
    /// </summary>
    [Serializable]
    public class JobEstDHO: ZenvatoDHO
    {
        #region Constructors
        public JobEstDHO() { }
        #endregion

        #region Public Accessors

        /// <summary>
        /// Override of the DataAbstractionObject Key property
        /// </summary>
        public override KeyInfoBase Key
        {
             // Reads the Guid property, so asking a new object for its Key assigns it a Guid that
             // later reads keep.
             get { return new KeyInfo<System.Guid>(Guid); }
        }
        public bool AcceptedProposals
        {
            get { return m_acceptedProposals; }
            set { m_acceptedProposals = value; }
        }
        /// <summary>
        /// Not named in GetGroupNumber, so IsPropertyLoaded answers for this property through the
        /// base class rule.
        /// </summary>
        public bool AcceptedProposalWithNoEstimate { get; set; }
        public string CostCodeId
        {
            get { return m_costCodeId; }
            set { m_costCodeId = value; }
        }
        public int CostRecordNumber
        {
            get { return m_costRecordNumber; }
            set { m_costRecordNumber = value; }
        }
        public decimal Estexpenses
        {
            get { return m_estexpenses; }
            set { m_estexpenses = value; }
        }
        public decimal EstRevenue
        {
            get { return m_estRevenue; }
            set { m_estRevenue = value; }
        }
        public Guid Guid
        {
            get
            {
                // Same lazy rule as PRDefaultsDHO: an empty Guid is replaced by a new random one
                // on read, and setting Guid.Empty causes a new one on the next read.
                if (m_Guid.CompareTo(Guid.Empty) == 0)
                {
                    m_Guid = System.Guid.NewGuid();
                }
                return m_Guid;
            }
            set { m_Guid = value; }
        }
        public int JobRecordNumber
        {
            get { return m_jobRecordNumber; }
            set { m_jobRecordNumber = value; }
        }
        public bool PhaseHasCostCodes
        {
            get { return m_phaseHasCostCodes; }
            set { m_phaseHasCostCodes = value; }
        }
        public string PhaseId
        {
            get { return m_phaseId; }
            set { m_phaseId = value; }
        }
        public int PhaseRecordNumber
        {
            get { return m_phaseRecordNumber; }
            set { m_phaseRecordNumber = value; }
        }
        public decimal Units
        {
            get { return m_units; }
            set { m_units = value; }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// This method will return the group number of this property.  
        /// If it is -1 then it does not have a group number.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            // Exact, case-sensitive names. AcceptedProposals and AcceptedProposalWithNoEstimate
            // are not listed, so they return -1 and IsPropertyLoaded defers to the base class for
            // them.
            switch (propertyName)
            {
                case "Revision":
                case "CostCodeId":
                case "CostRecordNumber":
                case "Estexpenses":
                case "EstRevenue":
                case "Guid":
                case "JobRecordNumber":
                case "PhaseHasCostCodes":
                case "PhaseId":
                case "PhaseRecordNumber":
                case "Units":
                    return (int)JobEstGroup.JobEst;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// This method will check if this propety need to be loaded or
        /// if it's already in memory
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // Names with a group, such as "Units", are answered by HasGroupBeenLoaded for JobEst;
            // names returning -1 go to the base implementation.
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }

        #endregion

        #region Clone

        public override Object Clone()
        {
            // Nothing is copied here beyond base.Clone. The result is only cast, and the cast
            // throws if base.Clone returns a different type.
            JobEstDHO dhoCopy = (JobEstDHO)base.Clone();
            return dhoCopy;
        }
        #endregion

        #region Data Members

        private bool m_acceptedProposals;
        /// <summary>
        /// Starts as an empty string, so CostCodeId is non-null until a caller assigns null.
        /// </summary>
        private string m_costCodeId = String.Empty;
        private int m_costRecordNumber;
        private decimal m_estexpenses;
        private decimal m_estRevenue;
        private Guid m_Guid;
        private int m_jobRecordNumber;
        private bool m_phaseHasCostCodes;
        /// <summary>
        /// Starts as an empty string, so PhaseId is non-null until a caller assigns null.
        /// </summary>
        private string m_phaseId = String.Empty;
        private int m_phaseRecordNumber;
        private decimal m_units;

        #endregion
    }
}
