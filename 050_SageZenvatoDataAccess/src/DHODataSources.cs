/*
 * Supplies list data sources for many entity types: each subclass of DHODataSource ties an item
 * type to a DLO through its ItemType and DLO overrides. The plain subclasses do only that, so all
 * loading and clause building falls to the base class. Seven subclasses also hold one parent key.
 * The key is captured from a parent object in a constructor or set through a property. It is used
 * both to append a parameterised equality test to a WHERE clause and, in GetAllData, to load only
 * that parent's children inside an operation that is opened and then released. A key that was set
 * and equals zero or Guid.Empty makes GetAllData return an empty list without opening the
 * operation. Four subclasses replace the Operation property so their context is requested with the
 * name "GLOBAL", and the file ends with an AM/PM enum and a list-view key-filter interface.
 */
namespace Sage.Zenvato.DataAccess
{
    namespace Collections
    {
        using Sage.DALRONO.RALNONO.Framework.Common;
        using Sage.DALRONO.RALNONO.Framework.DataAccess;
        using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
        using System;
        using System.Collections;
        using System.Data;
        using System.Diagnostics;
        using System.Text;

        /// <summary>
        /// Ties ChangeOrderDHO items to ChangeOrderDLO.Instance and adds no filter, so both
        /// WHERE-clause building and GetAllData run exactly as DHODataSource defines them.
        /// </summary>
        public class ChangeOrderDHODataSource : DHODataSource
        {
            // Methods
            public ChangeOrderDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Passes the async flag straight to the base constructor; the parameterless
            /// constructor chains here with false, so new ChangeOrderDHODataSource() equals new
            /// ChangeOrderDHODataSource(false).
            /// </summary>
            public ChangeOrderDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(ChangeOrderDHO);

            /// <summary>
            /// Read from ChangeOrderDLO.Instance on every access; this class keeps no reference of
            /// its own.
            /// </summary>
            protected override EntityDLO DLO =>
                ChangeOrderDLO.Instance;
        }

        /// <summary>
        /// Ties CompanySessionDHO items to CompanySessionDLO.Instance with no parent key and no
        /// operation override, so everything else is inherited unchanged.
        /// </summary>
        public class CompanySessionDHODataSource : DHODataSource
        {
            // Methods
            public CompanySessionDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Only forwards the async flag; the parameterless constructor supplies false.
            /// </summary>
            public CompanySessionDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(CompanySessionDHO);

            protected override EntityDLO DLO =>
                CompanySessionDLO.Instance;
        }

        /// <summary>
        /// Ties CustomerCreditMemoDHO items to CustomerCreditMemoDLO.Instance; like the other plain
        /// sources, it has no constructor taking a parent and no filter of its own.
        /// </summary>
        public class CustomerCreditMemoDHODataSource : DHODataSource
        {
            // Methods
            public CustomerCreditMemoDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Only forwards the async flag; the parameterless constructor supplies false.
            /// </summary>
            public CustomerCreditMemoDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(CustomerCreditMemoDHO);

            protected override EntityDLO DLO =>
                CustomerCreditMemoDLO.Instance;
        }

        /// <summary>
        /// Limits rows to one accounting module once a parent key is known. The key comes either
        /// from a PRDefaultsDHO passed to a constructor or from the ModulePRDefaults setter.
        /// AppendToWhereClause and GetAllData both read it. With no key, AppendToWhereClause adds
        /// nothing and GetAllData defers to the base.
        /// </summary>
        public class DefaultPayrollFieldDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasPRDefaultsKeyBeenSet;
            /// <summary>
            /// Module value of the parent, 0 until assigned. It means something only while
            /// m_hasPRDefaultsKeyBeenSet is true, which is why a separate flag exists: a 0 that was
            /// never set and a 0 that was set on purpose behave differently.
            /// </summary>
            private ushort m_modulePRDefaults;

            // Methods
            public DefaultPayrollFieldDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Forwards async to the base and leaves the key unset, so this instance behaves like a
            /// plain data source until ModulePRDefaults is assigned.
            /// </summary>
            public DefaultPayrollFieldDHODataSource(bool async) : base(async)
            {
            }

            /// <summary>
            /// Chains to the parent constructor with async false.
            /// </summary>
            public DefaultPayrollFieldDHODataSource(PRDefaultsDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Runs this(async) first, so the base is built before the key is stored. The module is
            /// read from the parent once, so later changes to the parent's AccountingModule are not
            /// seen here. A null parent throws NullReferenceException when the property is read.
            /// </summary>
            public DefaultPayrollFieldDHODataSource(PRDefaultsDHO parent, bool async) : this(async)
            {
                this.m_modulePRDefaults = parent.AccountingModule;
                this.m_hasPRDefaultsKeyBeenSet = true;
            }

            /// <summary>
            /// Adds the module test only when a key is set and otherwise leaves builder and command
            /// untouched. When isFirstClause is false, the test is wrapped so it joins what is
            /// already there: a builder holding "A = ?" becomes "A = ? AND ( Module = ?)". When
            /// isFirstClause is true, only " Module = ?" is added, with no AND and no parentheses.
            /// No WHERE keyword is written here.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasPRDefaultsKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" Module = ?");
                    // The parameter is added in the same step as its "?" so placeholders and
                    // parameters stay in matching order. It is typed DbType.UInt16 to fit the
                    // ushort field, and its ":Module" name is passed next to the positional
                    // marker.
                    DefaultPayrollFieldDLO.AddParameter(command, false, ":Module", DbType.UInt16, this.m_modulePRDefaults);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Picks one of three results: a new empty ArrayList for a new parent, a child load
            /// keyed on Module when a key is set, or base.GetAllData(filter) otherwise. The filter
            /// argument is used only on the base path, so child loads ignore the requested sort
            /// order.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                // Checked before anything else. With ModulePRDefaults set to 0, callers get an
                // empty, non-null list and no operation is opened. With ModulePRDefaults set to 3,
                // control goes on to the child load with key 3.
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    // propertyNames and foreignKey stay null unless a parent key is set; a null
                    // foreignKey is what sends control to the base load further down.
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsPRDefaultsParentSet)
                    {
                        propertyNames = new string[] { "Module" };
                        // Wraps the ushort module value in a KeyInfo<ushort>, whose position
                        // matches the single "Module" entry in propertyNames.
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<ushort>(this.m_modulePRDefaults);
                    }
                    // The cast to object makes this a plain reference null check, bypassing any ==
                    // operator that KeyInfoBase may define.
                    if ((object)foreignKey != null)
                    {
                        // Open sits inside the try, so ReleaseOperation runs whether Open,
                        // LoadChildrenOf or neither throws; any exception still propagates after
                        // the release.
                        try
                        {
                            this.Operation.Open();
                            // Passes the column names and the matching key together with the
                            // operation that was just opened; the loaded children become the
                            // return value.
                            items = DefaultPayrollFieldDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        // Reached only when no parent key is set, because a set key always
                        // produces a non-null foreignKey.
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override Type ItemType =>
                typeof(DefaultPayrollFieldDHO);

            protected override EntityDLO DLO =>
                DefaultPayrollFieldDLO.Instance;

            /// <summary>
            /// The getter returns 0 both before any key is set and after an explicit 0. The setter
            /// always raises the flag, so assigning even 0 switches GetAllData to the empty-list
            /// path. Nothing in this class clears the flag again.
            /// </summary>
            public ushort ModulePRDefaults
            {
                // Makes the debugger step over this getter.
                [DebuggerStepThrough]
                get => 
                    this.m_modulePRDefaults;
                set
                {
                    this.m_modulePRDefaults = value;
                    this.m_hasPRDefaultsKeyBeenSet = true;

                }
            }

            /// <summary>
            /// Gives the same value as HasAParent; GetAllData uses this one to choose between the
            /// child load and the base load.
            /// </summary>
            public bool IsPRDefaultsParentSet =>
                this.m_hasPRDefaultsKeyBeenSet;

            /// <summary>
            /// True only for a key that was set and equals 0. An instance never given a key reports
            /// false even though its field also holds 0, so it loads through the base instead.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasPRDefaultsKeyBeenSet && (this.m_modulePRDefaults == 0));

            /// <summary>
            /// True once any key is set, including 0, so HasAParent and IsForNewParent can both be
            /// true at once.
            /// </summary>
            public override bool HasAParent =>
                this.m_hasPRDefaultsKeyBeenSet;
        }

        /// <summary>
        /// Same parent-key pattern, applied to earning summaries. The key is an employee's
        /// RecordNumber held as an int, and it filters the EmployeeRecordNumber column.
        /// </summary>
        public class EarningSummaryDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasEmployeeKeyBeenSet;
            /// <summary>
            /// Record number of the parent employee, 0 until assigned; read only while
            /// m_hasEmployeeKeyBeenSet is true.
            /// </summary>
            private int m_employeeRecordNumberEmployee;

            // Methods
            public EarningSummaryDHODataSource() : this(false)
            {
            }

            public EarningSummaryDHODataSource(bool async) : base(async)
            {
            }

            /// <summary>
            /// Chains to the parent constructor with async false.
            /// </summary>
            public EarningSummaryDHODataSource(EmployeeDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Stores parent.RecordNumber once, after the base is built; a null parent throws on
            /// that read, and a parent whose RecordNumber is 0 yields an instance whose GetAllData
            /// returns an empty list.
            /// </summary>
            public EarningSummaryDHODataSource(EmployeeDHO parent, bool async) : this(async)
            {
                this.m_employeeRecordNumberEmployee = parent.RecordNumber;
                this.m_hasEmployeeKeyBeenSet = true;
            }

            /// <summary>
            /// Appends the employee test only when a key is set. For record 42 as a later clause,
            /// the text " AND ( EmployeeRecordNumber = ?)" is added along with one Int32 parameter
            /// holding 42.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasEmployeeKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" EmployeeRecordNumber = ?");
                    // Added immediately after its "?" so the parameter order follows the
                    // placeholder order in the built text.
                    EarningSummaryDLO.AddParameter(command, false, ":EmployeeRecordNumber", DbType.Int32, this.m_employeeRecordNumberEmployee);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Same three-way choice: an empty list for record 0, a child load on
            /// EmployeeRecordNumber when a key is set, or the base load with the filter otherwise.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                // Record set to 0 gives an empty ArrayList with no database work; record 7 goes on
                // to load the children of employee 7.
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsEmployeeParentSet)
                    {
                        propertyNames = new string[] { "EmployeeRecordNumber" };
                        // KeyInfo<int> carries the record number in the position that matches
                        // "EmployeeRecordNumber" in propertyNames.
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.m_employeeRecordNumberEmployee);
                    }
                    if ((object)foreignKey != null)
                    {
                        // The finally block releases the operation even when opening or loading
                        // fails.
                        try
                        {
                            this.Operation.Open();
                            items = EarningSummaryDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        // Used only when no employee key was ever set.
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override Type ItemType =>
                typeof(EarningSummaryDHO);

            protected override EntityDLO DLO =>
                EarningSummaryDLO.Instance;

            /// <summary>
            /// The setter marks the key as set whatever the value, so assigning 0 makes
            /// IsForNewParent true and GetAllData return an empty list.
            /// </summary>
            public int EmployeeRecordNumberEmployee
            {
                [DebuggerStepThrough]
                get => 
                    this.m_employeeRecordNumberEmployee;
                set
                {
                    this.m_employeeRecordNumberEmployee = value;
                    this.m_hasEmployeeKeyBeenSet = true;

                }
            }

            public bool IsEmployeeParentSet =>
                this.m_hasEmployeeKeyBeenSet;

            /// <summary>
            /// A key that was set and equals 0 counts as a new parent; a never-set key does not.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasEmployeeKeyBeenSet && (this.m_employeeRecordNumberEmployee == 0));

            /// <summary>
            /// True as soon as a record number is set, including 0.
            /// </summary>
            public override bool HasAParent =>
                this.m_hasEmployeeKeyBeenSet;
        }

        /// <summary>
        /// Parent-key data source keyed by a Guid. The key comes from
        /// EarningSummaryDHO.EarningSummaryGUID and filters the EarningSummaryGUID column.
        /// </summary>
        public class EarnSummPRFldDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasEarningSummaryKeyBeenSet;
            /// <summary>
            /// Parent summary Guid, Guid.Empty until assigned; meaningful only while
            /// m_hasEarningSummaryKeyBeenSet is true.
            /// </summary>
            private Guid m_earningSummaryGUIDEarningSummary;

            // Methods
            public EarnSummPRFldDHODataSource() : this(false)
            {
            }

            public EarnSummPRFldDHODataSource(bool async) : base(async)
            {
            }

            public EarnSummPRFldDHODataSource(EarningSummaryDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Stores the parent's EarningSummaryGUID once, after this(async) has run; a null
            /// parent throws on the read.
            /// </summary>
            public EarnSummPRFldDHODataSource(EarningSummaryDHO parent, bool async) : this(async)
            {
                this.m_earningSummaryGUIDEarningSummary = parent.EarningSummaryGUID;
                this.m_hasEarningSummaryKeyBeenSet = true;
            }

            /// <summary>
            /// Appends " EarningSummaryGUID = ?" when a key is set, wrapped in " AND (" and ")"
            /// unless isFirstClause is true; nothing is added without a key.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasEarningSummaryKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" EarningSummaryGUID = ?");
                    // Uses the Guid-specific parameter helper, which takes no DbType, and adds the
                    // parameter right after its placeholder.
                    EarnSummPRFldDLO.AddGuidParameter(command, false, ":EarningSummaryGUID", this.m_earningSummaryGUIDEarningSummary);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Empty list when the set Guid equals Guid.Empty, child load on EarningSummaryGUID
            /// when a key is set, base load with filter otherwise; the filter is not passed to the
            /// child load.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsEarningSummaryParentSet)
                    {
                        propertyNames = new string[] { "EarningSummaryGUID" };
                        // KeyInfo<Guid> holds the summary Guid in the position matching the single
                        // column name.
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(this.m_earningSummaryGUIDEarningSummary);
                    }
                    if ((object)foreignKey != null)
                    {
                        // Release in finally keeps the operation from staying open when
                        // LoadChildrenOf throws.
                        try
                        {
                            this.Operation.Open();
                            items = EarnSummPRFldDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override Type ItemType =>
                typeof(EarnSummPRFldDHO);

            protected override EntityDLO DLO =>
                EarnSummPRFldDLO.Instance;

            /// <summary>
            /// Assigning any Guid, Guid.Empty included, marks the key as set; Guid.Empty then makes
            /// GetAllData return an empty list.
            /// </summary>
            public Guid EarningSummaryGUIDEarningSummary
            {
                [DebuggerStepThrough]
                get => 
                    this.m_earningSummaryGUIDEarningSummary;
                set
                {
                    this.m_earningSummaryGUIDEarningSummary = value;
                    this.m_hasEarningSummaryKeyBeenSet = true;

                }
            }

            public bool IsEarningSummaryParentSet =>
                this.m_hasEarningSummaryKeyBeenSet;

            /// <summary>
            /// Guid.Empty takes the place that 0 has for the integer keys: only a key that was set
            /// and equals Guid.Empty counts as a new parent.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasEarningSummaryKeyBeenSet && (this.m_earningSummaryGUIDEarningSummary == Guid.Empty));

            public override bool HasAParent =>
                this.m_hasEarningSummaryKeyBeenSet;
        }

        /// <summary>
        /// Same Guid parent-key pattern on EarningSummaryGUID, but loading through
        /// EarnSummWageDLO.Instance, so it returns this parent's wage rows rather than its payroll
        /// fields.
        /// </summary>
        public class EarnSummWageDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasEarningSummaryKeyBeenSet;
            /// <summary>
            /// Parent summary Guid, Guid.Empty until assigned; read only while the flag is set.
            /// </summary>
            private Guid m_earningSummaryGUIDEarningSummary;

            // Methods
            public EarnSummWageDHODataSource() : this(false)
            {
            }

            public EarnSummWageDHODataSource(bool async) : base(async)
            {
            }

            public EarnSummWageDHODataSource(EarningSummaryDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Copies parent.EarningSummaryGUID once at construction; a null parent throws.
            /// </summary>
            public EarnSummWageDHODataSource(EarningSummaryDHO parent, bool async) : this(async)
            {
                this.m_earningSummaryGUIDEarningSummary = parent.EarningSummaryGUID;
                this.m_hasEarningSummaryKeyBeenSet = true;
            }

            /// <summary>
            /// With a key set and isFirstClause false, the clause "A = ?" becomes "A = ? AND (
            /// EarningSummaryGUID = ?)" and one Guid parameter is added.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasEarningSummaryKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" EarningSummaryGUID = ?");
                    EarnSummWageDLO.AddGuidParameter(command, false, ":EarningSummaryGUID", this.m_earningSummaryGUIDEarningSummary);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Returns an empty list when the set Guid equals Guid.Empty, a child load when a key
            /// is set, and the base result with filter otherwise.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsEarningSummaryParentSet)
                    {
                        propertyNames = new string[] { "EarningSummaryGUID" };
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(this.m_earningSummaryGUIDEarningSummary);
                    }
                    if ((object)foreignKey != null)
                    {
                        // ReleaseOperation in finally runs even when Open throws, because Open is
                        // inside the try.
                        try
                        {
                            this.Operation.Open();
                            items = EarnSummWageDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override Type ItemType =>
                typeof(EarnSummWageDHO);

            protected override EntityDLO DLO =>
                EarnSummWageDLO.Instance;

            /// <summary>
            /// The setter always raises the flag, so there is no way back to an unkeyed source
            /// through this property.
            /// </summary>
            public Guid EarningSummaryGUIDEarningSummary
            {
                [DebuggerStepThrough]
                get => 
                    this.m_earningSummaryGUIDEarningSummary;
                set
                {
                    this.m_earningSummaryGUIDEarningSummary = value;
                    this.m_hasEarningSummaryKeyBeenSet = true;

                }
            }

            public bool IsEarningSummaryParentSet =>
                this.m_hasEarningSummaryKeyBeenSet;

            /// <summary>
            /// True only for a key that was set and equals Guid.Empty.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasEarningSummaryKeyBeenSet && (this.m_earningSummaryGUIDEarningSummary == Guid.Empty));

            public override bool HasAParent =>
                this.m_hasEarningSummaryKeyBeenSet;
        }

        /// <summary>
        /// Parent-key data source for employee pay information, filtering the EmployeeRecordNumber
        /// column by the parent's RecordNumber bound as Int32.
        /// </summary>
        public class EmployeePayInfoDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasEmployeeKeyBeenSet;
            /// <summary>
            /// Parent record number, 0 until assigned; meaningful only while
            /// m_hasEmployeeKeyBeenSet is true.
            /// </summary>
            private int m_employeeRecordNumberEmployee;

            // Methods
            public EmployeePayInfoDHODataSource() : this(false)
            {
            }

            public EmployeePayInfoDHODataSource(bool async) : base(async)
            {
            }

            public EmployeePayInfoDHODataSource(EmployeeDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Stores parent.RecordNumber once; later changes on the parent are not picked up by
            /// this instance.
            /// </summary>
            public EmployeePayInfoDHODataSource(EmployeeDHO parent, bool async) : this(async)
            {
                this.m_employeeRecordNumberEmployee = parent.RecordNumber;
                this.m_hasEmployeeKeyBeenSet = true;
            }

            /// <summary>
            /// Adds nothing unless a key is set; otherwise adds the EmployeeRecordNumber test,
            /// wrapped for joining when isFirstClause is false.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasEmployeeKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" EmployeeRecordNumber = ?");
                    EmployeePayInfoDLO.AddParameter(command, false, ":EmployeeRecordNumber", DbType.Int32, this.m_employeeRecordNumberEmployee);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Record set to 0 gives an empty list; record 15 gives the children of record 15
            /// through EmployeePayInfoDLO; no key gives the base load using filter.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsEmployeeParentSet)
                    {
                        propertyNames = new string[] { "EmployeeRecordNumber" };
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.m_employeeRecordNumberEmployee);
                    }
                    if ((object)foreignKey != null)
                    {
                        // The operation is opened just before the child load and released in
                        // finally whatever happens.
                        try
                        {
                            this.Operation.Open();
                            items = EmployeePayInfoDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override Type ItemType =>
                typeof(EmployeePayInfoDHO);

            protected override EntityDLO DLO =>
                EmployeePayInfoDLO.Instance;

            /// <summary>
            /// Setting any value, 0 included, marks the key as set and so changes the path
            /// GetAllData takes.
            /// </summary>
            public int EmployeeRecordNumberEmployee
            {
                [DebuggerStepThrough]
                get => 
                    this.m_employeeRecordNumberEmployee;
                set
                {
                    this.m_employeeRecordNumberEmployee = value;
                    this.m_hasEmployeeKeyBeenSet = true;

                }
            }

            public bool IsEmployeeParentSet =>
                this.m_hasEmployeeKeyBeenSet;

            /// <summary>
            /// Only a key that was set and equals 0 counts as a new parent.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasEmployeeKeyBeenSet && (this.m_employeeRecordNumberEmployee == 0));

            public override bool HasAParent =>
                this.m_hasEmployeeKeyBeenSet;
        }

        /// <summary>
        /// Parent-key data source for employee payroll fields, filtering EmployeeRecordNumber by
        /// the parent employee's RecordNumber.
        /// </summary>
        public class EmployeePayrollFieldDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasEmployeeKeyBeenSet;
            /// <summary>
            /// Parent record number, 0 until assigned; read only while the flag is set.
            /// </summary>
            private int m_employeeRecordNumberEmployee;

            // Methods
            public EmployeePayrollFieldDHODataSource() : this(false)
            {
            }

            public EmployeePayrollFieldDHODataSource(bool async) : base(async)
            {
            }

            public EmployeePayrollFieldDHODataSource(EmployeeDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Stores the parent's record number once after the base is built; a null parent
            /// throws.
            /// </summary>
            public EmployeePayrollFieldDHODataSource(EmployeeDHO parent, bool async) : this(async)
            {
                this.m_employeeRecordNumberEmployee = parent.RecordNumber;
                this.m_hasEmployeeKeyBeenSet = true;
            }

            /// <summary>
            /// For record 9 as the first clause, only " EmployeeRecordNumber = ?" is added, with
            /// one Int32 parameter of 9 and no AND or parentheses.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasEmployeeKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" EmployeeRecordNumber = ?");
                    EmployeePayrollFieldDLO.AddParameter(command, false, ":EmployeeRecordNumber", DbType.Int32, this.m_employeeRecordNumberEmployee);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Three paths as in the other keyed sources; only the base path uses filter.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsEmployeeParentSet)
                    {
                        propertyNames = new string[] { "EmployeeRecordNumber" };
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.m_employeeRecordNumberEmployee);
                    }
                    if ((object)foreignKey != null)
                    {
                        // Release in finally balances the Open even if the load throws.
                        try
                        {
                            this.Operation.Open();
                            items = EmployeePayrollFieldDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override Type ItemType =>
                typeof(EmployeePayrollFieldDHO);

            protected override EntityDLO DLO =>
                EmployeePayrollFieldDLO.Instance;

            /// <summary>
            /// The setter raises the flag along with the value, so a source built without a parent
            /// can be keyed later by assigning this property.
            /// </summary>
            public int EmployeeRecordNumberEmployee
            {
                [DebuggerStepThrough]
                get => 
                    this.m_employeeRecordNumberEmployee;
                set
                {
                    this.m_employeeRecordNumberEmployee = value;
                    this.m_hasEmployeeKeyBeenSet = true;

                }
            }

            public bool IsEmployeeParentSet =>
                this.m_hasEmployeeKeyBeenSet;

            /// <summary>
            /// True only for an explicitly set record number of 0.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasEmployeeKeyBeenSet && (this.m_employeeRecordNumberEmployee == 0));

            public override bool HasAParent =>
                this.m_hasEmployeeKeyBeenSet;
        }

        /// <summary>
        /// Plain data source whose operation context is requested with the name "GLOBAL" instead of
        /// the one the base would give.
        /// </summary>
        public class EnvironmentSessionDHODataSource : DHODataSource
        {
            // Methods
            public EnvironmentSessionDHODataSource() : this(false)
            {
            }

            public EnvironmentSessionDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override DbOperationContext Operation
            {
                // Creates the context on first read and stores it in the inherited m_operation, so
                // later reads return the same object until m_operation is null again. The async
                // flag given to the constructor is not consulted here; false is always passed.
                get
                {
                    // The null test makes creation lazy: no context is requested until something
                    // reads Operation.
                    if (this.m_operation == null)
                    {
                        this.m_operation = DbManager.Instance.GetOperationContext(false, "GLOBAL");
                    }
                    return this.m_operation;
                }
            }

            protected override Type ItemType =>
                typeof(EnvironmentSessionDHO);

            protected override EntityDLO DLO =>
                EnvironmentSessionDLO.Instance;
        }

        /// <summary>
        /// Ties EnvironmentSettingDHO to its DLO and, like EnvironmentSessionDHODataSource,
        /// requests its operation context with "GLOBAL".
        /// </summary>
        public class EnvironmentSettingDHODataSource : DHODataSource
        {
            // Methods
            public EnvironmentSettingDHODataSource() : this(false)
            {
            }

            public EnvironmentSettingDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override DbOperationContext Operation
            {
                // Lazily requests the context with false and "GLOBAL" the first time it is read
                // while m_operation is null, then returns the stored one.
                get
                {
                    if (this.m_operation == null)
                    {
                        this.m_operation = DbManager.Instance.GetOperationContext(false, "GLOBAL");
                    }
                    return this.m_operation;
                }
            }

            protected override Type ItemType =>
                typeof(EnvironmentSettingDHO);

            protected override EntityDLO DLO =>
                EnvironmentSettingDLO.Instance;
        }

        /// <summary>
        /// Ties EventLogsDHO items to EventLogsDLO.Instance with no filter and the base operation
        /// context.
        /// </summary>
        public class EventLogsDHODataSource : DHODataSource
        {
            // Methods
            public EventLogsDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Only forwards the async flag; the parameterless constructor supplies false.
            /// </summary>
            public EventLogsDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(EventLogsDHO);

            protected override EntityDLO DLO =>
                EventLogsDLO.Instance;
        }

        /// <summary>
        /// Ties PaymentMethodDHO items to PaymentMethodDLO.Instance; all loading is inherited.
        /// </summary>
        public class PaymentMethodDHODataSource : DHODataSource
        {
            // Methods
            public PaymentMethodDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Only forwards the async flag; the parameterless constructor supplies false.
            /// </summary>
            public PaymentMethodDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(PaymentMethodDHO);

            protected override EntityDLO DLO =>
                PaymentMethodDLO.Instance;
        }

        /// <summary>
        /// Combines Guid parent-key filtering on RuleGuid with the "GLOBAL" operation override.
        /// Because GetAllData reads this.Operation, its child load opens and releases that lazily
        /// requested context rather than the base one.
        /// </summary>
        public class ZenvatoAdviceDataDHODataSource : DHODataSource
        {
            // Fields
            private bool m_hasAdviceRuleKeyBeenSet;
            /// <summary>
            /// Rule Guid of the parent, Guid.Empty until assigned; meaningful only while
            /// m_hasAdviceRuleKeyBeenSet is true.
            /// </summary>
            private Guid m_ruleGuidAdviceRule;

            // Methods
            public ZenvatoAdviceDataDHODataSource() : this(false)
            {
            }

            public ZenvatoAdviceDataDHODataSource(bool async) : base(async)
            {
            }

            public ZenvatoAdviceDataDHODataSource(AdviceRuleDHO parent) : this(parent, false)
            {
            }

            /// <summary>
            /// Reads parent.Guid once after this(async) has run; a null parent throws on that read.
            /// </summary>
            public ZenvatoAdviceDataDHODataSource(AdviceRuleDHO parent, bool async) : this(async)
            {
                this.m_ruleGuidAdviceRule = parent.Guid;
                this.m_hasAdviceRuleKeyBeenSet = true;
            }

            /// <summary>
            /// Appends " RuleGuid = ?" and its Guid parameter when a key is set, wrapped in " AND
            /// (" and ")" unless this is the first clause.
            /// </summary>
            public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
            {
                if (this.m_hasAdviceRuleKeyBeenSet)
                {
                    if (!isFirstClause)
                    {
                        builder.Append(" AND (");
                    }
                    builder.Append(" RuleGuid = ?");
                    ZenvatoAdviceDataDLO.AddGuidParameter(command, false, ":RuleGuid", this.m_ruleGuidAdviceRule);
                    if (!isFirstClause)
                    {
                        builder.Append(")");
                    }
                }
            }

            /// <summary>
            /// Returns an empty list when the set rule Guid equals Guid.Empty, children of the rule
            /// when a key is set, and the base load with filter otherwise.
            /// </summary>
            public override IEnumerable GetAllData(EntitySortOrder filter)
            {
                IEnumerable items = null;
                if (this.IsForNewParent)
                {
                    items = new ArrayList();
                }
                else
                {
                    string[] propertyNames = null;
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase foreignKey = null;
                    if (this.IsAdviceRuleParentSet)
                    {
                        propertyNames = new string[] { "RuleGuid" };
                        foreignKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(this.m_ruleGuidAdviceRule);
                    }
                    if ((object)foreignKey != null)
                    {
                        try
                        {
                            // Open resolves through the overridden Operation property, so on first
                            // use this also creates the "GLOBAL" context.
                            this.Operation.Open();
                            items = ZenvatoAdviceDataDLO.Instance.LoadChildrenOf(foreignKey, propertyNames, this.Operation);
                        }
                        finally
                        {
                            this.ReleaseOperation();
                        }
                    }
                    else
                    {
                        items = base.GetAllData(filter);
                    }
                }
                return items;
            }

            // Properties
            protected override DbOperationContext Operation
            {
                // Requests the context once with false and "GLOBAL", stores it in m_operation, and
                // reuses it while that field stays non-null.
                get
                {
                    if (this.m_operation == null)
                    {
                        this.m_operation = DbManager.Instance.GetOperationContext(false, "GLOBAL");
                    }
                    return this.m_operation;
                }
            }

            protected override Type ItemType =>
                typeof(ZenvatoAdviceDataDHO);

            protected override EntityDLO DLO =>
                ZenvatoAdviceDataDLO.Instance;

            /// <summary>
            /// Assigning any Guid marks the key as set; Guid.Empty then turns GetAllData into the
            /// empty-list path.
            /// </summary>
            public Guid RuleGuidAdviceRule
            {
                [DebuggerStepThrough]
                get => 
                    this.m_ruleGuidAdviceRule;
                set
                {
                    this.m_ruleGuidAdviceRule = value;
                    this.m_hasAdviceRuleKeyBeenSet = true;

                }
            }

            public bool IsAdviceRuleParentSet =>
                this.m_hasAdviceRuleKeyBeenSet;

            /// <summary>
            /// True only for a key that was set and equals Guid.Empty.
            /// </summary>
            public override bool IsForNewParent =>
                (this.m_hasAdviceRuleKeyBeenSet && (this.m_ruleGuidAdviceRule == Guid.Empty));

            /// <summary>
            /// True as soon as a rule Guid is set, including Guid.Empty.
            /// </summary>
            public override bool HasAParent =>
                this.m_hasAdviceRuleKeyBeenSet;
        }

        /// <summary>
        /// Ties QuantityDiscountDHO items to QuantityDiscountDLO.Instance with no filter and the
        /// base operation context.
        /// </summary>
        public class QuantityDiscountDHODataSource : DHODataSource
        {
            // Methods
            public QuantityDiscountDHODataSource() : this(false)
            {
            }

            public QuantityDiscountDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(QuantityDiscountDHO);

            protected override EntityDLO DLO =>
                QuantityDiscountDLO.Instance;
        }

        /// <summary>
        /// Ties QuoteDHO items to QuoteDLO.Instance; all loading is inherited.
        /// </summary>
        public class QuoteDHODataSource : DHODataSource
        {
            // Methods
            public QuoteDHODataSource() : this(false)
            {
            }

            public QuoteDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(QuoteDHO);

            protected override EntityDLO DLO =>
                QuoteDLO.Instance;
        }

        /// <summary>
        /// Ties ReconsolidationDHO items to ReconsolidationDLO.Instance; all loading is inherited.
        /// </summary>
        public class ReconsolidationDHODataSource : DHODataSource
        {
            // Methods
            public ReconsolidationDHODataSource() : this(false)
            {
            }

            public ReconsolidationDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(ReconsolidationDHO);

            protected override EntityDLO DLO =>
                ReconsolidationDLO.Instance;
        }

        /// <summary>
        /// Plain data source for SerialNumbersDHO whose operation context is requested with
        /// "GLOBAL", as in the environment sources.
        /// </summary>
        public class SerialNumbersDHODataSource : DHODataSource
        {
            // Methods
            public SerialNumbersDHODataSource() : this(false)
            {
            }

            public SerialNumbersDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override DbOperationContext Operation
            {
                // Lazily requests the context with false and "GLOBAL" when m_operation is null,
                // then returns the stored value on later reads.
                get
                {
                    if (this.m_operation == null)
                    {
                        this.m_operation = DbManager.Instance.GetOperationContext(false, "GLOBAL");
                    }
                    return this.m_operation;
                }
            }

            protected override Type ItemType =>
                typeof(SerialNumbersDHO);

            protected override EntityDLO DLO =>
                SerialNumbersDLO.Instance;
        }

        /// <summary>
        /// Ties SystemPreferenceDHO items to SystemPreferenceDLO.Instance using the base operation
        /// context.
        /// </summary>
        public class SystemPreferenceDHODataSource : DHODataSource
        {
            // Methods
            public SystemPreferenceDHODataSource() : this(false)
            {
            }

            public SystemPreferenceDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(SystemPreferenceDHO);

            protected override EntityDLO DLO =>
                SystemPreferenceDLO.Instance;
        }

        /// <summary>
        /// Ties UnitMeasureDHO items to UnitMeasureDLO.Instance; all loading is inherited.
        /// </summary>
        public class UnitMeasureDHODataSource : DHODataSource
        {
            // Methods
            public UnitMeasureDHODataSource() : this(false)
            {
            }

            /// <summary>
            /// Only forwards the async flag; the parameterless constructor supplies false.
            /// </summary>
            public UnitMeasureDHODataSource(bool async) : base(async)
            {
            }

            // Properties
            protected override Type ItemType =>
                typeof(UnitMeasureDHO);

            protected override EntityDLO DLO =>
                UnitMeasureDLO.Instance;
        }
    }
}

namespace Sage.Zenvato.DataAccess
{
    // Types
    public enum AMorPMType
    {        
        /// <summary>
        /// Without explicit values, AM is 0, so a default-initialised AMorPMType field reads as AM.
        /// </summary>
        AM,        
        /// <summary>
        /// PM is 1; casting any integer other than 0 or 1 to this enum gives a value matching
        /// neither member.
        /// </summary>
        PM
    }
}

namespace Sage.Zenvato.DataAccess.Query
{
    using Sage.Zenvato.Common;
    using System;

    /// <summary>
    /// Declares a single member, so an implementer needs only AddKeyFilters to satisfy it.
    /// </summary>
    public interface IListViewRelatedTrxMap
    {        
        /// <summary>
        /// Takes all key filter settings as one array and returns nothing, so any effect of the
        /// filters stays inside the implementing object.
        /// </summary>
        void AddKeyFilters(ListViewQueryFilterSettings[] key);
    }
}
