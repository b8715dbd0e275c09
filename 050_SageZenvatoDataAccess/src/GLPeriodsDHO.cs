/*
 * Holds general-ledger period settings for one record: calendar year, current and prior period,
 * the date range of each period, the account segment layout, posting and printing flags, and purge
 * dates. Scalar properties are plain get/set pairs. Array and set properties create a default
 * value of fixed size the first time they are read while null, so their getters do not return
 * null. GetGroupNumber puts every listed property in load group 0, IsPropertyLoaded uses that to
 * ask the base class whether group 0 was loaded, and Clone gives the copy its own copies of the
 * collection fields.
 */
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Fields are serialized as they stand, so collections that were never read are written as
    /// null, not as their lazy defaults.
    /// </summary>
    [Serializable()]
    public class GLPeriodsDHO : ZenvatoDHO
    {
        #region Constants
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the values at run
        /// time instead of compiling them in.
        /// </summary>
        public static readonly ushort MAX_PERIODS_IN_A_YEAR = 13;
        /// <summary>
        /// Sets the length of the lazily built AccountSegments array.
        /// </summary>
        public static readonly ushort ACCOUNT_SEGMENTS_MAX = 5;
        /// <summary>
        /// Sets the length of the lazily built Periods array, 42 entries.
        /// </summary>
        public static readonly ushort NUMBER_OF_PERIODS = 42;
        public static readonly ushort NUMBER_OF_QUARTERS = 9;
        #endregion
        #region Member Variables
        /// <summary>
        /// Starts as an empty string rather than null, so a new instance reports "" for Version
        /// until it is set.
        /// </summary>
        private string m_version = "";
        private ModuleType m_accountingModule;
        /// <summary>
        /// Each collection field below stays null until its property getter is first read or its
        /// setter is called.
        /// </summary>
        private AccountSegmentData[] m_accountSegments;
        private int m_bankRecordAccountNumber;
        private int m_beginingBalanceEquityAccount;
        private UInt32 m_calendarYear;
        private int m_cashAccount;
        private Boolean m_containInventoryCostItems;
        private UInt32 m_currentPeriod;
        private DateTime m_dateLastPurge;
        private Guid m_Guid;
        private Boolean[] m_journalsNeededToPost;
        private Boolean m_journalsPreserved;
        private int m_lastAccount;
        private UInt32 m_lastAccountInTheCashAccountRegister;
        private UInt32 m_lastPostOrderNumber;
        private int m_lastRecurringRecordNumber;
        private SetOf1099sData m_needToPrint1099sForNextYear;
        private SetOf1099sData m_needToPrint1099sForThisYear;
        private PeriodSetData m_needToPrintGL;
        private PeriodSetData[] m_needToPrintJournal;
        private Boolean m_needToPrintW2sNextYear;
        private Boolean m_needToPrintW2sThisYear;
        private UInt32 m_numberOfPeriodsInYear;
        private DateTime m_oldestPO;
        private DateTime m_oldestQuote;
        private DateTime m_oldestUnpostedTransaction;
        private FromToDateData[] m_periods;
        private UInt16 m_priorPeriod;
        private UInt32 m_registerFilter;
        private int m_roundAccountNumber;
        private UInt16 m_runBatchCosting;
        private UInt32 m_sortType;
        private UInt16[] m_unpostedJournalTypes;
        private Boolean m_yearlyGLPrintedNextYear;
        private Boolean m_yearlyGLPrintedThisYear;
        private Boolean[] m_hasPurgedTrx;
        private DateTime m_archivedDateLastPurge;
        #endregion
        #region Properties
        /// <summary>
        /// Builds a new key object on every read from the Guid property. Reading Key on an instance
        /// whose Guid is still empty therefore assigns a new Guid as a side effect, and later reads
        /// return keys for that same value.
        /// </summary>
        public override KeyInfoBase Key
        {
            get { return new KeyInfo<Guid>(this.Guid); }
        }
        public ModuleType AccountingModule
        {
            // DebuggerStepThrough makes the debugger step over these one-line accessors instead of
            // stopping in them.
            [DebuggerStepThrough()]
            get
            { return m_accountingModule; }
            [DebuggerStepThrough()]
            set
            { m_accountingModule = value; }
        }
        public int BankRecordAccountNumber
        {
            [DebuggerStepThrough()]
            get
            { return m_bankRecordAccountNumber; }
            [DebuggerStepThrough()]
            set
            { m_bankRecordAccountNumber = value; }
        }
        public int BeginingBalanceEquityAccount
        {
            [DebuggerStepThrough()]
            get
            { return m_beginingBalanceEquityAccount; }
            [DebuggerStepThrough()]
            set
            { m_beginingBalanceEquityAccount = value; }
        }
        public UInt32 CalendarYear
        {
            [DebuggerStepThrough()]
            get
            { return m_calendarYear; }
            [DebuggerStepThrough()]
            set
            { m_calendarYear = value; }
        }
        public int CashAccount
        {
            [DebuggerStepThrough()]
            get
            { return m_cashAccount; }
            [DebuggerStepThrough()]
            set
            { m_cashAccount = value; }
        }
        public Boolean ContainInventoryCostItems
        {
            [DebuggerStepThrough()]
            get
            { return m_containInventoryCostItems; }
            [DebuggerStepThrough()]
            set
            { m_containInventoryCostItems = value; }
        }
        /// <summary>
        /// CurrentPeriod is UInt32 while PriorPeriod is UInt16, so copying one into the other needs
        /// an explicit cast and can truncate.
        /// </summary>
        public UInt32 CurrentPeriod
        {
            [DebuggerStepThrough()]
            get
            { return m_currentPeriod; }
            [DebuggerStepThrough()]
            set
            { m_currentPeriod = value; }
        }
        public DateTime DateLastPurge
        {
            [DebuggerStepThrough()]
            get
            { return m_dateLastPurge; }
            [DebuggerStepThrough()]
            set
            { m_dateLastPurge = value; }
        }
        public Guid Guid
        {
            get
            {
                // The Guid is created lazily. A new instance gets a random Guid on its first read,
                // and later reads return that stored value. Setting Guid.Empty clears it, so the
                // next read makes a different one.
                if (this.m_Guid == Guid.Empty)
                {
                    m_Guid = System.Guid.NewGuid();
                }
                return m_Guid;
            }
            [DebuggerStepThrough()]
            set
            { m_Guid = value; }
        }
        public Boolean[] JournalsNeededToPost
        {
            get
            {
                if (m_journalsNeededToPost == null)
                {
                    // The default array has 16 entries, all false. An array assigned through the
                    // setter is stored as given, with no check on its length.
                    m_journalsNeededToPost = new Boolean[16];
                }
                return m_journalsNeededToPost;
            }
            [DebuggerStepThrough()]
            set
            { m_journalsNeededToPost = value; }
        }
        public Boolean JournalsPreserved
        {
            [DebuggerStepThrough()]
            get
            { return m_journalsPreserved; }
            [DebuggerStepThrough()]
            set
            { m_journalsPreserved = value; }
        }
        public int LastAccount
        {
            [DebuggerStepThrough()]
            get
            { return m_lastAccount; }
            [DebuggerStepThrough()]
            set
            { m_lastAccount = value; }
        }
        public UInt32 LastAccountInTheCashAccountRegister
        {
            [DebuggerStepThrough()]
            get
            { return m_lastAccountInTheCashAccountRegister; }
            [DebuggerStepThrough()]
            set
            { m_lastAccountInTheCashAccountRegister = value; }
        }
        public UInt32 LastPostOrderNumber
        {
            [DebuggerStepThrough()]
            get
            { return m_lastPostOrderNumber; }
            [DebuggerStepThrough()]
            set
            { m_lastPostOrderNumber = value; }
        }
        public int LastRecurringRecordNumber
        {
            [DebuggerStepThrough()]
            get
            { return m_lastRecurringRecordNumber; }
            [DebuggerStepThrough()]
            set
            { m_lastRecurringRecordNumber = value; }
        }
        public Boolean NeedToPrintW2sNextYear
        {
            [DebuggerStepThrough()]
            get
            { return m_needToPrintW2sNextYear; }
            [DebuggerStepThrough()]
            set
            { m_needToPrintW2sNextYear = value; }
        }
        public Boolean NeedToPrintW2sThisYear
        {
            [DebuggerStepThrough()]
            get
            { return m_needToPrintW2sThisYear; }
            [DebuggerStepThrough()]
            set
            { m_needToPrintW2sThisYear = value; }
        }
        /// <summary>
        /// The setter stores any value. Nothing here checks it against MAX_PERIODS_IN_A_YEAR or
        /// against the length of Periods.
        /// </summary>
        public UInt32 NumberOfPeriodsInYear
        {
            [DebuggerStepThrough()]
            get
            { return m_numberOfPeriodsInYear; }
            [DebuggerStepThrough()]
            set
            { m_numberOfPeriodsInYear = value; }
        }
        public DateTime OldestPO
        {
            [DebuggerStepThrough()]
            get
            { return m_oldestPO; }
            [DebuggerStepThrough()]
            set
            { m_oldestPO = value; }
        }
        public DateTime OldestQuote
        {
            [DebuggerStepThrough()]
            get
            { return m_oldestQuote; }
            [DebuggerStepThrough()]
            set
            { m_oldestQuote = value; }
        }
        public DateTime OldestUnpostedTransaction
        {
            [DebuggerStepThrough()]
            get
            { return m_oldestUnpostedTransaction; }
            [DebuggerStepThrough()]
            set
            { m_oldestUnpostedTransaction = value; }
        }
        public UInt16 PriorPeriod
        {
            [DebuggerStepThrough()]
            get
            { return m_priorPeriod; }
            [DebuggerStepThrough()]
            set
            { m_priorPeriod = value; }
        }
        public UInt32 RegisterFilter
        {
            [DebuggerStepThrough()]
            get
            { return m_registerFilter; }
            [DebuggerStepThrough()]
            set
            { m_registerFilter = value; }
        }
        public int RoundAccountNumber
        {
            [DebuggerStepThrough()]
            get
            { return m_roundAccountNumber; }
            [DebuggerStepThrough()]
            set
            { m_roundAccountNumber = value; }
        }
        public UInt16 RunBatchCosting
        {
            [DebuggerStepThrough()]
            get
            { return m_runBatchCosting; }
            [DebuggerStepThrough()]
            set
            { m_runBatchCosting = value; }
        }
        public UInt32 SortType
        {
            [DebuggerStepThrough()]
            get
            { return m_sortType; }
            [DebuggerStepThrough()]
            set
            { m_sortType = value; }
        }
        public UInt16[] UnpostedJournalTypes
        {
            get
            {
                if (m_unpostedJournalTypes == null)
                {
                    // The default has 15 entries, all zero.
                    m_unpostedJournalTypes = new UInt16[15];
                }
                return m_unpostedJournalTypes;
            }
            [DebuggerStepThrough()]
            set
            { m_unpostedJournalTypes = value; }
        }
        /// <summary>
        /// The setter accepts null, so Version can return null after it is assigned one, even
        /// though it starts as "".
        /// </summary>
        public System.String Version
        {
            [DebuggerStepThrough()]
            get { return m_version; }
            [DebuggerStepThrough()]
            set { m_version = value; }
        }
        public Boolean YearlyGLPrintedNextYear
        {
            [DebuggerStepThrough()]
            get
            { return m_yearlyGLPrintedNextYear; }
            [DebuggerStepThrough()]
            set
            { m_yearlyGLPrintedNextYear = value; }
        }
        public Boolean YearlyGLPrintedThisYear
        {
            [DebuggerStepThrough()]
            get
            { return m_yearlyGLPrintedThisYear; }
            [DebuggerStepThrough()]
            set
            { m_yearlyGLPrintedThisYear = value; }
        }
        public Boolean[] HasPurgedTrx
        {
            get
            {
                // Same lazy pattern written as a null-coalescing assignment. The first read stores
                // and returns 15 false entries, and later reads return that same array.
                return m_hasPurgedTrx ?? (m_hasPurgedTrx = new Boolean[15]);
            }
            [DebuggerStepThrough()]
            set
            { m_hasPurgedTrx = value; }
        }
        public DateTime ArchivedDateLastPurge
        {
            [DebuggerStepThrough()]
            get
            { return m_archivedDateLastPurge; }
            [DebuggerStepThrough()]
            set
            { m_archivedDateLastPurge = value; }
        }
        public AccountSegmentData[] AccountSegments
        {
            get
            {
                // The array is filled with new AccountSegmentData objects, not left with null
                // slots, so callers can write members on an element straight away. For example,
                // AccountSegments[4] is usable on a new instance. An array passed to the setter is
                // neither resized nor filled.
                if (m_accountSegments == null)
                {
                    m_accountSegments = new AccountSegmentData[ACCOUNT_SEGMENTS_MAX];
                    for (int i = 0; i < ACCOUNT_SEGMENTS_MAX; i++)
                    {
                        m_accountSegments[i] = new AccountSegmentData();
                    }
                }
                return m_accountSegments;
            }
            [DebuggerStepThrough()]
            set
            { m_accountSegments = value; }
        }
        public SetOf1099sData NeedToPrint1099sForNextYear
        {
            get
            {
                // The getter creates an empty set on first read, so callers can change it in place
                // without a null check. The ThisYear property below works the same way.
                if (m_needToPrint1099sForNextYear == null)
                {
                    m_needToPrint1099sForNextYear = new SetOf1099sData();
                }
                return m_needToPrint1099sForNextYear;
            }
            [DebuggerStepThrough()]
            set
            { m_needToPrint1099sForNextYear = value; }
        }
        public SetOf1099sData NeedToPrint1099sForThisYear
        {
            get
            {
                if (m_needToPrint1099sForThisYear == null)
                {
                    m_needToPrint1099sForThisYear = new SetOf1099sData();
                }
                return m_needToPrint1099sForThisYear;
            }
            [DebuggerStepThrough()]
            set
            { m_needToPrint1099sForThisYear = value; }
        }
        public PeriodSetData NeedToPrintGL
        {
            get
            {
                // The getter creates and keeps an empty PeriodSetData on first read, so changes
                // made through the returned object stay on this instance.
                if (m_needToPrintGL == null)
                {
                    m_needToPrintGL = new PeriodSetData();
                }
                return m_needToPrintGL;
            }
            [DebuggerStepThrough()]
            set
            { m_needToPrintGL = value; }
        }
        public PeriodSetData[] NeedToPrintJournal
        {
            get
            {
                if (m_needToPrintJournal == null)
                {
                    // The default has 15 entries, each a new PeriodSetData, so every index from 0
                    // to 14 is a usable object rather than null.
                    m_needToPrintJournal = new PeriodSetData[15];
                    for (int i = 0; i < 15; i++)
                    {
                        m_needToPrintJournal[i] = new PeriodSetData();
                    }
                }
                return m_needToPrintJournal;
            }
            [DebuggerStepThrough()]
            set
            { m_needToPrintJournal = value; }
        }
        public FromToDateData[] Periods
        {
            get
            {
                if (m_periods == null)
                {
                    // The default has NUMBER_OF_PERIODS (42) from/to date entries, each a new
                    // FromToDateData, filled in the same way as AccountSegments.
                    m_periods = new FromToDateData[NUMBER_OF_PERIODS];
                    for (int i = 0; i < NUMBER_OF_PERIODS; i++)
                    {
                        m_periods[i] = new FromToDateData();
                    }
                }
                return m_periods;
            }
            [DebuggerStepThrough()]
            set
            { m_periods = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Every new instance starts with the ZenvatoAccounting module. Other members stay at their
        /// defaults until loaded or set, and the arrays and sets stay null until first read.
        /// </summary>
        public GLPeriodsDHO()
        {
            // The assignment goes through the property setter, which only stores the value.
            this.AccountingModule = ModuleType.ZenvatoAccounting;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Maps a property name to its load group. Every name listed returns group 0, and any other
        /// name returns -1. The switch matches strings exactly and is case-sensitive, so
        /// "cashAccount" gives -1. A new property must be added here, or IsPropertyLoaded will hand
        /// it to the base class instead of checking group 0.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "AccountingModule":
                case "AccountSegments":
                case "BankRecordAccountNumber":
                case "BeginingBalanceEquityAccount":
                case "CalendarYear":
                case "CashAccount":
                case "ContainInventoryCostItems":
                case "CurrentPeriod":
                case "DateLastPurge":
                case "Guid":
                case "JournalsNeededToPost":
                case "JournalsPreserved":
                case "LastAccount":
                case "LastAccountInTheCashAccountRegister":
                case "LastPostOrderNumber":
                case "LastRecurringRecordNumber":
                case "NeedToPrint1099sForNextYear":
                case "NeedToPrint1099sForThisYear":
                case "NeedToPrintGL":
                case "NeedToPrintJournal":
                case "NeedToPrintW2sNextYear":
                case "NeedToPrintW2sThisYear":
                case "NumberOfPeriodsInYear":
                case "OldestPO":
                case "OldestQuote":
                case "OldestUnpostedTransaction":
                case "Periods":
                case "PriorPeriod":
                case "RegisterFilter":
                case "Revision":
                case "RoundAccountNumber":
                case "RunBatchCosting":
                case "SortType":
                case "UnpostedJournalTypes":
                case "Version":
                case "YearlyGLPrintedNextYear":
                case "YearlyGLPrintedThisYear":
                case "HasPurgedTrx":
                case "ArchivedDateLastPurge":
                    return 0;
            }
            return -1;
        }
        public override bool IsPropertyLoaded(string propertyName)
        {
            // For example, "CashAccount" maps to 0, so the result is HasGroupBeenLoaded(0).
            // "Unknown" maps to -1 and goes to the base implementation.
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber < 0)
                return base.IsPropertyLoaded(propertyName);
            return this.HasGroupBeenLoaded(groupNumber);
        }
        public override object Clone()
        {
            // The cast requires base.Clone to return a GLPeriodsDHO. The steps below then replace
            // each non-null collection field on the copy, so that changing an element of the
            // copy's arrays or sets does not change the original's. Null fields are skipped, so
            // nothing is allocated for collections that were never read.
            GLPeriodsDHO newObject = (GLPeriodsDHO)base.Clone();
            if (m_accountSegments != null)
            {
                // Arrays of objects go through Helpers.DeepCopyArrayUsingClone. Arrays of value
                // types, such as Boolean and UInt16, use Array.Clone, which is enough because
                // copying their elements copies their values.
                newObject.m_accountSegments = Helpers.DeepCopyArrayUsingClone(m_accountSegments);
            }
            if (m_journalsNeededToPost != null)
            {
                newObject.m_journalsNeededToPost = (Boolean[])m_journalsNeededToPost.Clone();
            }
            if (m_needToPrint1099sForNextYear != null)
            {
                // Each set object is copied through its own Clone method rather than shared with
                // the original.
                newObject.m_needToPrint1099sForNextYear = (SetOf1099sData)m_needToPrint1099sForNextYear.Clone();
            }
            if (m_needToPrint1099sForThisYear != null)
            {
                newObject.m_needToPrint1099sForThisYear = (SetOf1099sData)m_needToPrint1099sForThisYear.Clone();
            }
            if (m_needToPrintGL != null)
            {
                newObject.m_needToPrintGL = (PeriodSetData)m_needToPrintGL.Clone();
            }
            if (m_needToPrintJournal != null)
            {
                newObject.m_needToPrintJournal = Helpers.DeepCopyArrayUsingClone(m_needToPrintJournal);
            }
            if (m_periods != null)
            {
                newObject.m_periods = Helpers.DeepCopyArrayUsingClone(m_periods);
            }
            if (m_unpostedJournalTypes != null)
            {
                newObject.m_unpostedJournalTypes = (UInt16[])m_unpostedJournalTypes.Clone();
            }
            if (m_hasPurgedTrx != null)
            {
                newObject.m_hasPurgedTrx = (Boolean[])m_hasPurgedTrx.Clone();
            }
            // The copy keeps whatever Guid base.Clone gave it. If that is the same Guid, the copy
            // and the original produce equal Key values.
            return newObject;
        }
        #endregion
    }
}
