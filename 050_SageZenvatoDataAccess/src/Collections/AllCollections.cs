/*
 * Binds each item type to its data-layer object, so that the DHODataSource base can load, filter
 * and commit collections of that type. Every class overrides ItemType and DLO. A few classes also
 * override Operation to get an operation context by a fixed name, and a few hold a parent key. In
 * the keyed classes, either the constructor that takes the parent or the key property's setter
 * records the key and a flag. AppendToWhereClause then adds an equality test on that key, and
 * GetAllData returns an empty list, loads the key's children or defers to the base. The key must
 * be set before either method runs, because both read the flag when called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for EmployeeReviewDHO items that can be limited to one employee by that
    /// employee's Guid. Until a key is recorded it behaves like a plain DHODataSource: HasAParent
    /// is false, the WHERE clause gets nothing added and GetAllData defers to the base.
    /// </summary>
    public class EmployeeReviewDHODataSource : DHODataSource
    {
        #region Constructors
        /// <summary>
        /// Chains to the async overload with false, so the result matches new
        /// EmployeeReviewDHODataSource(false) and no parent key is recorded.
        /// </summary>
        public EmployeeReviewDHODataSource() : 
            this(false){}

        /// <summary>
        /// Passes the async flag straight to the base. The parent fields keep their defaults,
        /// Guid.Empty and false, so the default Guid is not mistaken for a new parent.
        /// </summary>
        public EmployeeReviewDHODataSource(bool async) : 
            base(async){}

        /// <summary>
        /// Same as the two-argument parent overload with async set to false.
        /// </summary>
        public EmployeeReviewDHODataSource(EmployeeDHO parent) :
            this(parent, false){}

        /// <summary>
        /// Runs this(async), and with it the base constructor, before the parent key is copied, so
        /// the base builds itself with no parent recorded. A null parent throws
        /// NullReferenceException when parent.Guid is read.
        /// </summary>
        public EmployeeReviewDHODataSource(EmployeeDHO parent, bool async) : 
            this(async)
        {
            // Copies the Guid value once. If the parent's Guid changes later, this data source
            // keeps the old value unless EmployeeGuidEmployee is assigned again.
            m_employeeGuidEmployee = parent.Guid;
            // The flag is set even when parent.Guid is Guid.Empty, which is what lets
            // IsForNewParent report a parent that has no key yet.
            m_hasEmployeeKeyBeenSet = true;
        }
        #endregion

        #region CommitableCollection impl
        /// <summary>
        /// Tells the base which item type this collection holds. It must agree with the DLO
        /// returned below, or loaded items will not match the declared type.
        /// </summary>
        protected override System.Type ItemType
        {
            get
            {
                return typeof(EmployeeReviewDHO);
            }
        }

        /// <summary>
        /// Returns the shared EmployeeReviewDLO instance, which the base uses for loading and
        /// committing and which GetAllData below also calls directly.
        /// </summary>
        protected override EntityDLO DLO
        {
            get
            {
                return EmployeeReviewDLO.Instance;
            }
        }


        //
        // parent label for ParentEmployee - Review
        //		
        private Guid m_employeeGuidEmployee;
        /// <summary>
        /// Kept apart from the Guid because Guid.Empty is a meaningful value. Flag true with
        /// Guid.Empty means a new parent, and flag false means no parent filter at all. Nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool m_hasEmployeeKeyBeenSet;

        /// <summary>
        /// Any assignment, including Guid.Empty, switches on parent filtering. Set it before
        /// calling GetAllData or AppendToWhereClause.
        /// </summary>
        public System.Guid EmployeeGuidEmployee
        {
            // DebuggerStepThrough makes the debugger step over this getter instead of into it.
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return m_employeeGuidEmployee;
            }
            set {
                m_employeeGuidEmployee = value;
                m_hasEmployeeKeyBeenSet = true;
            }
        }

        /// <summary>
        /// Reads the same flag as HasAParent; GetAllData uses this name when deciding whether to
        /// build a parent key.
        /// </summary>
        public bool IsEmployeeParentSet
        {
            get
            {
                return m_hasEmployeeKeyBeenSet;
            }
        }

        /// <summary>
        /// True only when a key is recorded and equals Guid.Empty. A parent whose Guid is
        /// Guid.Empty gives true; a parent with a real Guid gives false; the parameterless
        /// constructor gives false because the flag is off.
        /// </summary>
        public override bool IsForNewParent
        {
            get
            {
                return m_hasEmployeeKeyBeenSet && m_employeeGuidEmployee == System.Guid.Empty;
            }
        }

        /// <summary>
        /// The base class reads this override; it tracks only the flag, so a new parent with an
        /// empty key also counts as having a parent.
        /// </summary>
        public override bool HasAParent
        {
            get
            {
                return m_hasEmployeeKeyBeenSet;
            }
        }

        /// <summary>
        /// Adds the parent test to a WHERE clause the caller is building. With no key set it
        /// changes neither builder nor command. When isFirstClause is false the test is wrapped: a
        /// builder holding "A = ?" becomes "A = ? AND ( EmployeeGuid = ?)". When it is true, only "
        /// EmployeeGuid = ?" is appended and the caller supplies any joining keyword.
        /// </summary>
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasEmployeeKeyBeenSet)
            {
                if (!isFirstClause)
                {
                    builder.Append(" AND (");
                }

                // The placeholder text and its Guid parameter are added in the same call. This
                // keeps them in the same order as any placeholders and parameters the caller has
                // already added to this command.
                builder.Append(" EmployeeGuid = ?");
                EntityDLO.AddGuidParameter(command, false, ":EmployeeGuid", m_employeeGuidEmployee);

                if (!isFirstClause)
                {
                    builder.Append(")");
                }
            }
        }

        /// <summary>
        /// Picks one of three paths. A new parent (key set to Guid.Empty) gets an empty ArrayList
        /// and no database work. A set key loads that employee's reviews through the DLO. No key
        /// falls back to base.GetAllData(filter). On the child-loading path the filter argument is
        /// not passed on.
        /// </summary>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable list = null;

            if (IsForNewParent)
            {
                // A parent with no key cannot have stored children, so the empty list is returned
                // without opening the operation.
                list = new ArrayList();
            }
            else
            {
                string[] parentFields = null;
                KeyInfoBase parentKey = null;
	
				// This check alone decides whether parentKey is built. With no key both locals
				// stay null and the else branch below runs.
				if(IsEmployeeParentSet)
                {
                    // The column name given here must match the one used in AppendToWhereClause,
                    // so that both ways of loading select the same rows.
                    parentFields = new string[]{"EmployeeGuid"};
                    parentKey = new KeyInfo<System.Guid>(m_employeeGuidEmployee);
                }				

	            if (parentKey != null) 
    			{
                    try
		    	    {
		    		    // Open sits inside the try so that ReleaseOperation in the finally runs
		    		    // even if opening or loading throws. Any exception still reaches the
		    		    // caller.
		    		    this.Operation.Open();
		    		    list = EmployeeReviewDLO.Instance.LoadChildrenOf(parentKey, parentFields, Operation);
		    	    }
		    	    finally
		    	    {
		    		    ReleaseOperation();
		    	    }
            	}
                else
    				list = base.GetAllData(filter);
            }

            return list;
        }

        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for ExpenseTicketDHO items with no parent key. Loading, filtering and committing
    /// all come from DHODataSource, which uses ExpenseTicketDLO.
    /// </summary>
    public class ExpenseTicketDHODataSource : DHODataSource
    {
        #region Constructors
        /// <summary>
        /// Chains to the async overload with false.
        /// </summary>
        public ExpenseTicketDHODataSource() : 
            this(false){}

        public ExpenseTicketDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(ExpenseTicketDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return ExpenseTicketDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for LogonSessionDHO items. Unlike the keyless sources above, it also supplies
    /// its own operation context.
    /// </summary>
    public class LogonSessionDHODataSource : DHODataSource
    {
        #region Constructors
        public LogonSessionDHODataSource() : 
            this(false){}

        public LogonSessionDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        /// <summary>
        /// Creates the context on first read, stores it in the inherited m_operation and returns
        /// the same object while that field stays non-null. Because it replaces the base getter,
        /// every base operation that reads Operation uses the context obtained by the "GLOBAL"
        /// name.
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext Operation
        {
            get
            {
                // The null check means DbManager is asked only when no context is held, so
                // repeated reads do not create new contexts.
                if (m_operation == null)
                {
                    m_operation = Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.GetOperationContext(false, "GLOBAL");
                }

                return m_operation;
            }
        }

        protected override System.Type ItemType
        {
            get
            {
                // Must agree with LogonSessionDLO below, for the same reason as in the other
                // sources.
                return typeof(LogonSessionDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return LogonSessionDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for MessageTriggersDHO items, using the same "GLOBAL" operation context pattern
    /// as LogonSessionDHODataSource.
    /// </summary>
    public class MessageTriggersDHODataSource : DHODataSource
    {
        #region Constructors
        public MessageTriggersDHODataSource() : 
            this(false){}

        public MessageTriggersDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        /// <summary>
        /// Builds the context lazily through DbManager.Instance and caches it in m_operation, so
        /// every call that reads Operation on this instance shares one context.
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext Operation
        {
            get
            {
                if (m_operation == null)
                {
                    m_operation = Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.GetOperationContext(false, "GLOBAL");
                }

                return m_operation;
            }
        }

        protected override System.Type ItemType
        {
            get
            {
                return typeof(MessageTriggersDHO);
            }
        }

        /// <summary>
        /// Returns the MessageTriggersDLO singleton used for all loads and commits of this type.
        /// </summary>
        protected override EntityDLO DLO
        {
            get
            {
                return MessageTriggersDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for MiniZenvatoTaxTableDHO items, also getting its operation context through the
    /// "GLOBAL" name.
    /// </summary>
    public class MiniZenvatoTaxTableDHODataSource : DHODataSource
    {
        #region Constructors
        public MiniZenvatoTaxTableDHODataSource() : 
            this(false){}

        public MiniZenvatoTaxTableDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        /// <summary>
        /// Same lazy, cached lookup as the other "GLOBAL" sources. The first argument passed to
        /// GetOperationContext is false here as well.
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext Operation
        {
            get
            {
                if (m_operation == null)
                {
                    m_operation = Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.GetOperationContext(false, "GLOBAL");
                }

                return m_operation;
            }
        }

        protected override System.Type ItemType
        {
            get
            {
                return typeof(MiniZenvatoTaxTableDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return MiniZenvatoTaxTableDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for MiniTransactionDHO items with no parent key and no operation override; it
    /// uses the base class's context.
    /// </summary>
    public class MiniTransactionDHODataSource : DHODataSource
    {
        #region Constructors
        public MiniTransactionDHODataSource() : 
            this(false){}

        public MiniTransactionDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(MiniTransactionDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return MiniTransactionDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for NotificationAdditionalMessageDHO items; only the item type and the DLO
    /// differ from the base.
    /// </summary>
    public class NotificationAdditionalMessageDHODataSource : DHODataSource
    {
        #region Constructors
        public NotificationAdditionalMessageDHODataSource() : 
            this(false){}

        public NotificationAdditionalMessageDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(NotificationAdditionalMessageDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return NotificationAdditionalMessageDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for NotificationConditionValueDHO items that can be limited to one notification
    /// rule by that rule's int record number. Zero takes the place that Guid.Empty has in the
    /// Guid-keyed sources.
    /// </summary>
    public class NotificationConditionValueDHODataSource : DHODataSource
    {
        #region Constructors
        public NotificationConditionValueDHODataSource() : 
            this(false){}

        /// <summary>
        /// Leaves the key at 0 with the flag off, so no rule filter applies and 0 is not treated as
        /// a new parent.
        /// </summary>
        public NotificationConditionValueDHODataSource(bool async) : 
            base(async){}

        public NotificationConditionValueDHODataSource(NotificationRuleDHO parent) :
            this(parent, false){}

        /// <summary>
        /// Calls this(async) first, then copies parent.RecordNumber. A null parent throws
        /// NullReferenceException here.
        /// </summary>
        public NotificationConditionValueDHODataSource(NotificationRuleDHO parent, bool async) : 
            this(async)
        {
            // Copies the int, so a later change to the rule's RecordNumber does not reach this
            // data source.
            m_rulesRecordNumberNotificationRule = parent.RecordNumber;
            m_hasNotificationRuleKeyBeenSet = true;
        }
        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(NotificationConditionValueDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return NotificationConditionValueDLO.Instance;
            }
        }


        //
        // parent label for ParentNotificationRule - ConditionValue
        //		
        private int m_rulesRecordNumberNotificationRule;
        /// <summary>
        /// Lets a key of 0 mean an unsaved rule rather than no key. It is set by the constructor or
        /// by the property setter, and never cleared here.
        /// </summary>
        private bool m_hasNotificationRuleKeyBeenSet;

        /// <summary>
        /// Assigning any value, 0 included, switches on rule filtering.
        /// </summary>
        public System.Int32 RulesRecordNumberNotificationRule
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return m_rulesRecordNumberNotificationRule;
            }
            set {
                m_rulesRecordNumberNotificationRule = value;
                m_hasNotificationRuleKeyBeenSet = true;
            }
        }

        public bool IsNotificationRuleParentSet
        {
            get
            {
                return m_hasNotificationRuleKeyBeenSet;
            }
        }

        /// <summary>
        /// Zero is the marker for an unsaved rule. Key 0 with the flag set gives true; key 5 gives
        /// false; no key gives false.
        /// </summary>
        public override bool IsForNewParent
        {
            get
            {
                return m_hasNotificationRuleKeyBeenSet && m_rulesRecordNumberNotificationRule == 0;
            }
        }

        public override bool HasAParent
        {
            get
            {
                return m_hasNotificationRuleKeyBeenSet;
            }
        }

        /// <summary>
        /// Adds " RulesRecordNumber = ?", bound as DbType.Int32, only when a rule key is set. If it
        /// is not the first clause it appends " AND (" before the test and ")" after it.
        /// </summary>
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasNotificationRuleKeyBeenSet)
            {
                if (!isFirstClause)
                {
                    builder.Append(" AND (");
                }

                builder.Append(" RulesRecordNumber = ?");
                EntityDLO.AddParameter(command, false, ":RulesRecordNumber", DbType.Int32, m_rulesRecordNumberNotificationRule);

                if (!isFirstClause)
                {
                    builder.Append(")");
                }
            }
        }

        /// <summary>
        /// Follows the same three paths as the other keyed sources. An empty ArrayList for key 0,
        /// child rows of the rule through NotificationConditionValueDLO for any other set key, and
        /// base.GetAllData(filter) when no key is set.
        /// </summary>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable list = null;

            if (IsForNewParent)
            {
                list = new ArrayList();
            }
            else
            {
                string[] parentFields = null;
                KeyInfoBase parentKey = null;
	
				if(IsNotificationRuleParentSet)
                {
                    parentFields = new string[]{"RulesRecordNumber"};
                    // Wraps the int key in KeyInfo<int>, with the single column name built just
                    // above, so LoadChildrenOf matches on RulesRecordNumber.
                    parentKey = new KeyInfo<int>(m_rulesRecordNumberNotificationRule);
                }				

	            if (parentKey != null) 
    			{
                    try
		    	    {
		    		    // Inside the try so that the finally releases the operation on both normal
		    		    // return and exception.
		    		    this.Operation.Open();
		    		    list = NotificationConditionValueDLO.Instance.LoadChildrenOf(parentKey, parentFields, Operation);
		    	    }
		    	    finally
		    	    {
		    		    ReleaseOperation();
		    	    }
            	}
                else
    				list = base.GetAllData(filter);
            }

            return list;
        }

        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for NotificationDHO items, relying entirely on the base class and
    /// NotificationDLO.
    /// </summary>
    public class NotificationDHODataSource : DHODataSource
    {
        #region Constructors
        public NotificationDHODataSource() : 
            this(false){}

        public NotificationDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(NotificationDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return NotificationDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for NotificationMessageDHO items, relying entirely on the base class and
    /// NotificationMessageDLO.
    /// </summary>
    public class NotificationMessageDHODataSource : DHODataSource
    {
        #region Constructors
        public NotificationMessageDHODataSource() : 
            this(false){}

        public NotificationMessageDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(NotificationMessageDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return NotificationMessageDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for NotificationRecipientDHO items, keyed by a notification rule's record number
    /// in the same way as NotificationConditionValueDHODataSource but loaded through
    /// NotificationRecipientDLO.
    /// </summary>
    public class NotificationRecipientDHODataSource : DHODataSource
    {
        #region Constructors
        public NotificationRecipientDHODataSource() : 
            this(false){}

        public NotificationRecipientDHODataSource(bool async) : 
            base(async){}

        public NotificationRecipientDHODataSource(NotificationRuleDHO parent) :
            this(parent, false){}

        /// <summary>
        /// Runs the base constructor through this(async) before the rule's RecordNumber is copied
        /// and the flag is set.
        /// </summary>
        public NotificationRecipientDHODataSource(NotificationRuleDHO parent, bool async) : 
            this(async)
        {
            m_rulesRecordNumberNotificationRule = parent.RecordNumber;
            m_hasNotificationRuleKeyBeenSet = true;
        }
        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(NotificationRecipientDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return NotificationRecipientDLO.Instance;
            }
        }


        //
        // parent label for ParentNotificationRule - Recipient
        //		
        private int m_rulesRecordNumberNotificationRule;
        private bool m_hasNotificationRuleKeyBeenSet;

        public System.Int32 RulesRecordNumberNotificationRule
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return m_rulesRecordNumberNotificationRule;
            }
            set {
                m_rulesRecordNumberNotificationRule = value;
                m_hasNotificationRuleKeyBeenSet = true;
            }
        }

        public bool IsNotificationRuleParentSet
        {
            get
            {
                return m_hasNotificationRuleKeyBeenSet;
            }
        }

        /// <summary>
        /// True only for a rule key of 0 that has been recorded; GetAllData then returns an empty
        /// list without querying.
        /// </summary>
        public override bool IsForNewParent
        {
            get
            {
                return m_hasNotificationRuleKeyBeenSet && m_rulesRecordNumberNotificationRule == 0;
            }
        }

        public override bool HasAParent
        {
            get
            {
                return m_hasNotificationRuleKeyBeenSet;
            }
        }

        /// <summary>
        /// Appends nothing when the flag is off. Otherwise it appends the RulesRecordNumber test
        /// and adds its Int32 parameter to the same command.
        /// </summary>
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasNotificationRuleKeyBeenSet)
            {
                if (!isFirstClause)
                {
                    builder.Append(" AND (");
                }

                builder.Append(" RulesRecordNumber = ?");
                EntityDLO.AddParameter(command, false, ":RulesRecordNumber", DbType.Int32, m_rulesRecordNumberNotificationRule);

                if (!isFirstClause)
                {
                    builder.Append(")");
                }
            }
        }

        /// <summary>
        /// The child-loading path opens the operation, asks NotificationRecipientDLO for the rule's
        /// rows and always releases the operation. It ignores the filter argument, which is used
        /// only on the fallback path.
        /// </summary>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable list = null;

            if (IsForNewParent)
            {
                list = new ArrayList();
            }
            else
            {
                string[] parentFields = null;
                KeyInfoBase parentKey = null;
	
				if(IsNotificationRuleParentSet)
                {
                    parentFields = new string[]{"RulesRecordNumber"};
                    parentKey = new KeyInfo<int>(m_rulesRecordNumberNotificationRule);
                }				

	            if (parentKey != null) 
    			{
                    try
		    	    {
		    		    this.Operation.Open();
		    		    list = NotificationRecipientDLO.Instance.LoadChildrenOf(parentKey, parentFields, Operation);
		    	    }
		    	    finally
		    	    {
		    		    ReleaseOperation();
		    	    }
            	}
                else
    				list = base.GetAllData(filter);
            }

            return list;
        }

        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for NotificationRuleDHO items with no key. NotificationRuleDHO is the parent
    /// type taken by the condition-value and recipient sources above.
    /// </summary>
    public class NotificationRuleDHODataSource : DHODataSource
    {
        #region Constructors
        public NotificationRuleDHODataSource() : 
            this(false){}

        public NotificationRuleDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(NotificationRuleDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return NotificationRuleDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for PaycheckDetailDHO items that can be limited to one paycheck by the
    /// paycheck's int PostOrder.
    /// </summary>
    public class PaycheckDetailDHODataSource : DHODataSource
    {
        #region Constructors
        public PaycheckDetailDHODataSource() : 
            this(false){}

        public PaycheckDetailDHODataSource(bool async) : 
            base(async){}

        public PaycheckDetailDHODataSource(PaycheckDHO parent) :
            this(parent, false){}

        /// <summary>
        /// Copies parent.PostOrder after this(async) has run. A null parent throws
        /// NullReferenceException.
        /// </summary>
        public PaycheckDetailDHODataSource(PaycheckDHO parent, bool async) : 
            this(async)
        {
            m_postOrderPaycheck = parent.PostOrder;
            m_hasPaycheckKeyBeenSet = true;
        }
        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(PaycheckDetailDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return PaycheckDetailDLO.Instance;
            }
        }


        //
        // parent label for parentPaycheck - paycheckDetailsCollection
        //		
        private int m_postOrderPaycheck;
        /// <summary>
        /// Tells a recorded PostOrder of 0 (new paycheck) apart from no paycheck filter at all.
        /// </summary>
        private bool m_hasPaycheckKeyBeenSet;

        /// <summary>
        /// Any assigned value, 0 included, switches on paycheck filtering for the WHERE clause and
        /// for GetAllData.
        /// </summary>
        public System.Int32 PostOrderPaycheck
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return m_postOrderPaycheck;
            }
            set {
                m_postOrderPaycheck = value;
                m_hasPaycheckKeyBeenSet = true;
            }
        }

        public bool IsPaycheckParentSet
        {
            get
            {
                return m_hasPaycheckKeyBeenSet;
            }
        }

        public override bool IsForNewParent
        {
            get
            {
                // Key 0 with the flag set means a paycheck that has no PostOrder yet, so no
                // details are loaded.
                return m_hasPaycheckKeyBeenSet && m_postOrderPaycheck == 0;
            }
        }

        public override bool HasAParent
        {
            get
            {
                return m_hasPaycheckKeyBeenSet;
            }
        }

        /// <summary>
        /// Adds " PostOrder = ?" with one parameter when a paycheck key is set, and wraps it in "
        /// AND (" and ")" when another clause comes first.
        /// </summary>
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasPaycheckKeyBeenSet)
            {
                if (!isFirstClause)
                {
                    builder.Append(" AND (");
                }

                builder.Append(" PostOrder = ?");
                // Binds the value as DbType.UInt32 after an int-to-uint cast. Values from 0 to
                // int.MaxValue are unchanged. In the default unchecked context a negative value
                // wraps, so -1 becomes 4294967295.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.UInt32, (uint)m_postOrderPaycheck);

                if (!isFirstClause)
                {
                    builder.Append(")");
                }
            }
        }

        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable list = null;

            if (IsForNewParent)
            {
                list = new ArrayList();
            }
            else
            {
                string[] parentFields = null;
                KeyInfoBase parentKey = null;
	
				if(IsPaycheckParentSet)
                {
                    parentFields = new string[]{"PostOrder"};
                    // The key object holds the signed int. LoadChildrenOf therefore gets the int
                    // value, while AppendToWhereClause binds the cast unsigned one.
                    parentKey = new KeyInfo<int>(m_postOrderPaycheck);
                }				

	            if (parentKey != null) 
    			{
                    try
		    	    {
		    		    // Open and LoadChildrenOf share the try, so ReleaseOperation runs
		    		    // whichever of them throws.
		    		    this.Operation.Open();
		    		    list = PaycheckDetailDLO.Instance.LoadChildrenOf(parentKey, parentFields, Operation);
		    	    }
		    	    finally
		    	    {
		    		    ReleaseOperation();
		    	    }
            	}
                else
    				list = base.GetAllData(filter);
            }

            return list;
        }

        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for PaycheckDHO items with no key. PaycheckDHO is the parent type taken by
    /// PaycheckDetailDHODataSource.
    /// </summary>
    public class PaycheckDHODataSource : DHODataSource
    {
        #region Constructors
        public PaycheckDHODataSource() : 
            this(false){}

        public PaycheckDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(PaycheckDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return PaycheckDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for PEPUsageDHO items, with behaviour coming wholly from DHODataSource and
    /// PEPUsageDLO.
    /// </summary>
    public class PEPUsageDHODataSource : DHODataSource
    {
        #region Constructors
        public PEPUsageDHODataSource() : 
            this(false){}

        public PEPUsageDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(PEPUsageDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return PEPUsageDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for PRSpecialFieldsDHO items that can be limited to one employee by Guid,
    /// following the same rules as EmployeeReviewDHODataSource.
    /// </summary>
    public class PRSpecialFieldsDHODataSource : DHODataSource
    {
        #region Constructors
        public PRSpecialFieldsDHODataSource() : 
            this(false){}

        public PRSpecialFieldsDHODataSource(bool async) : 
            base(async){}

        public PRSpecialFieldsDHODataSource(EmployeeDHO parent) :
            this(parent, false){}

        /// <summary>
        /// Runs this(async) first and then records parent.Guid, so a parent whose Guid is
        /// Guid.Empty makes this a new-parent source.
        /// </summary>
        public PRSpecialFieldsDHODataSource(EmployeeDHO parent, bool async) : 
            this(async)
        {
            m_employeeGUIDEmployee = parent.Guid;
            m_hasEmployeeKeyBeenSet = true;
        }
        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(PRSpecialFieldsDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return PRSpecialFieldsDLO.Instance;
            }
        }


        //
        // parent label for ParentEmployee - PRSpecialFields
        //		
        private Guid m_employeeGUIDEmployee;
        /// <summary>
        /// Stays false until a constructor with a parent or the EmployeeGUIDEmployee setter runs.
        /// Nothing here clears it.
        /// </summary>
        private bool m_hasEmployeeKeyBeenSet;

        public System.Guid EmployeeGUIDEmployee
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return m_employeeGUIDEmployee;
            }
            set {
                m_employeeGUIDEmployee = value;
                m_hasEmployeeKeyBeenSet = true;
            }
        }

        public bool IsEmployeeParentSet
        {
            get
            {
                return m_hasEmployeeKeyBeenSet;
            }
        }

        public override bool IsForNewParent
        {
            get
            {
                // Example: after EmployeeGUIDEmployee = Guid.Empty this is true and GetAllData
                // returns an empty ArrayList; after assigning a non-empty Guid it is false.
                return m_hasEmployeeKeyBeenSet && m_employeeGUIDEmployee == System.Guid.Empty;
            }
        }

        public override bool HasAParent
        {
            get
            {
                return m_hasEmployeeKeyBeenSet;
            }
        }

        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasEmployeeKeyBeenSet)
            {
                if (!isFirstClause)
                {
                    builder.Append(" AND (");
                }

                // The column is written "EmployeeGUID" here and in GetAllData. Each class passes
                // its own spelling unchanged to the query and to LoadChildrenOf.
                builder.Append(" EmployeeGUID = ?");
                EntityDLO.AddGuidParameter(command, false, ":EmployeeGUID", m_employeeGUIDEmployee);

                if (!isFirstClause)
                {
                    builder.Append(")");
                }
            }
        }

        /// <summary>
        /// Empty list for a new employee, child rows through PRSpecialFieldsDLO for a set Guid,
        /// otherwise base.GetAllData(filter) when no employee key exists.
        /// </summary>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable list = null;

            if (IsForNewParent)
            {
                list = new ArrayList();
            }
            else
            {
                string[] parentFields = null;
                KeyInfoBase parentKey = null;
	
				if(IsEmployeeParentSet)
                {
                    parentFields = new string[]{"EmployeeGUID"};
                    parentKey = new KeyInfo<System.Guid>(m_employeeGUIDEmployee);
                }				

	            if (parentKey != null) 
    			{
                    try
		    	    {
		    		    // The operation is opened only on the child-loading path. The empty-list
		    		    // path and the base path do not open it here.
		    		    this.Operation.Open();
		    		    list = PRSpecialFieldsDLO.Instance.LoadChildrenOf(parentKey, parentFields, Operation);
		    	    }
		    	    finally
		    	    {
		    		    ReleaseOperation();
		    	    }
            	}
                else
    				list = base.GetAllData(filter);
            }

            return list;
        }

        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for SageNetworkHashDHO items with no key and no operation override.
    /// </summary>
    public class SageNetworkHashDHODataSource : DHODataSource
    {
        #region Constructors
        public SageNetworkHashDHODataSource() : 
            this(false){}

        public SageNetworkHashDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(SageNetworkHashDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return SageNetworkHashDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for SageNetworkStatusDHO items with no key and no operation override.
    /// </summary>
    public class SageNetworkStatusDHODataSource : DHODataSource
    {
        #region Constructors
        public SageNetworkStatusDHODataSource() : 
            this(false){}

        public SageNetworkStatusDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(SageNetworkStatusDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return SageNetworkStatusDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for BelviVanAcntIDMapDHO items; only the item type and the DLO differ from the
    /// base.
    /// </summary>
    public class BelviVanAcntIDMapDHODataSource : DHODataSource
    {
        #region Constructors
        public BelviVanAcntIDMapDHODataSource() : 
            this(false){}

        public BelviVanAcntIDMapDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(BelviVanAcntIDMapDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return BelviVanAcntIDMapDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for BelviVanTaxIDMapDHO items; only the item type and the DLO differ from the
    /// base.
    /// </summary>
    public class BelviVanTaxIDMapDHODataSource : DHODataSource
    {
        #region Constructors
        public BelviVanTaxIDMapDHODataSource() : 
            this(false){}

        public BelviVanTaxIDMapDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(BelviVanTaxIDMapDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return BelviVanTaxIDMapDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for SagePDSIDMapDHO items; only the item type and the DLO differ from the base.
    /// </summary>
    public class SagePDSIDMapDHODataSource : DHODataSource
    {
        #region Constructors
        public SagePDSIDMapDHODataSource() : 
            this(false){}

        public SagePDSIDMapDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(SagePDSIDMapDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return SagePDSIDMapDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for StatusCodeDHO items, loaded and committed through StatusCodeDLO by the base
    /// class.
    /// </summary>
    public class StatusCodeDHODataSource : DHODataSource
    {
        #region Constructors
        public StatusCodeDHODataSource() : 
            this(false){}

        public StatusCodeDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(StatusCodeDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return StatusCodeDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for StatusNoteDHO items with no key. StatusNoteDHO is the parent type taken by
    /// StatusNoteHistoryDHODataSource.
    /// </summary>
    public class StatusNoteDHODataSource : DHODataSource
    {
        #region Constructors
        public StatusNoteDHODataSource() : 
            this(false){}

        public StatusNoteDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(StatusNoteDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return StatusNoteDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for StatusNoteHistoryDHO items that can be limited to one status note by the
    /// note's int PostOrder.
    /// </summary>
    public class StatusNoteHistoryDHODataSource : DHODataSource
    {
        #region Constructors
        public StatusNoteHistoryDHODataSource() : 
            this(false){}

        public StatusNoteHistoryDHODataSource(bool async) : 
            base(async){}

        public StatusNoteHistoryDHODataSource(StatusNoteDHO parent) :
            this(parent, false){}

        /// <summary>
        /// Copies parent.PostOrder after this(async) has run. A null parent throws
        /// NullReferenceException.
        /// </summary>
        public StatusNoteHistoryDHODataSource(StatusNoteDHO parent, bool async) : 
            this(async)
        {
            m_postOrderStatusNote = parent.PostOrder;
            m_hasStatusNoteKeyBeenSet = true;
        }
        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(StatusNoteHistoryDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return StatusNoteHistoryDLO.Instance;
            }
        }


        private int m_postOrderStatusNote;
        /// <summary>
        /// Lets a key of 0 mean an unsaved status note, as distinct from no note filter.
        /// </summary>
        private bool m_hasStatusNoteKeyBeenSet;

        public System.Int32 PostOrderStatusNote
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return m_postOrderStatusNote;
            }
            set {
                m_postOrderStatusNote = value;
                m_hasStatusNoteKeyBeenSet = true;
            }
        }

        public bool IsStatusNoteParentSet
        {
            get
            {
                return m_hasStatusNoteKeyBeenSet;
            }
        }

        public override bool IsForNewParent
        {
            get
            {
                // Key 0 with the flag set gives true, and GetAllData then skips the query; any
                // other recorded value gives false.
                return m_hasStatusNoteKeyBeenSet && m_postOrderStatusNote == 0;
            }
        }

        public override bool HasAParent
        {
            get
            {
                return m_hasStatusNoteKeyBeenSet;
            }
        }

        /// <summary>
        /// Adds " PostOrder = ?" only when a note key is set, with the " AND (" and ")" wrapper
        /// when it is not the first clause.
        /// </summary>
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasStatusNoteKeyBeenSet)
            {
                if (!isFirstClause)
                {
                    builder.Append(" AND (");
                }

                builder.Append(" PostOrder = ?");
                // Binds PostOrder as DbType.Int32 with no cast, so the value reaches the query
                // exactly as stored, negative values included.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.Int32, m_postOrderStatusNote);

                if (!isFirstClause)
                {
                    builder.Append(")");
                }
            }
        }

        /// <summary>
        /// Three paths: an empty ArrayList for key 0, the note's history rows through
        /// StatusNoteHistoryDLO for other set keys, and base.GetAllData(filter) when no note key
        /// exists.
        /// </summary>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable list = null;

            if (IsForNewParent)
            {
                list = new ArrayList();
            }
            else
            {
                string[] parentFields = null;
                KeyInfoBase parentKey = null;
	
				if(IsStatusNoteParentSet)
                {
                    parentFields = new string[]{"PostOrder"};
                    parentKey = new KeyInfo<int>(m_postOrderStatusNote);
                }				

	            if (parentKey != null) 
    			{
                    try
		    	    {
		    		    // Opened inside the try so the finally can release it whether
		    		    // LoadChildrenOf returns or throws.
		    		    this.Operation.Open();
		    		    list = StatusNoteHistoryDLO.Instance.LoadChildrenOf(parentKey, parentFields, Operation);
		    	    }
		    	    finally
		    	    {
		    		    ReleaseOperation();
		    	    }
            	}
                else
    				list = base.GetAllData(filter);
            }

            return list;
        }

        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for TimeTicketDHO items with no key and no operation override.
    /// </summary>
    public class TimeTicketDHODataSource : DHODataSource
    {
        #region Constructors
        public TimeTicketDHODataSource() : 
            this(false){}

        public TimeTicketDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(TimeTicketDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return TimeTicketDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for UserRoleDHO items with no key and no operation override.
    /// </summary>
    public class UserRoleDHODataSource : DHODataSource
    {
        #region Constructors
        public UserRoleDHODataSource() : 
            this(false){}

        public UserRoleDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        protected override System.Type ItemType
        {
            get
            {
                return typeof(UserRoleDHO);
            }
        }

        protected override EntityDLO DLO
        {
            get
            {
                return UserRoleDLO.Instance;
            }
        }


        #endregion
    }
}

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// Data source for SmartPostingStatusDHO items that gets its operation context by a different
    /// fixed name from the "GLOBAL" sources above.
    /// </summary>
    public class SmartPostingStatusDHODataSource : DHODataSource
    {
        #region Constructors
        public SmartPostingStatusDHODataSource() : 
            this(false){}

        public SmartPostingStatusDHODataSource(bool async) : 
            base(async){}

        #endregion

        #region CommitableCollection impl
        /// <summary>
        /// Same lazy creation and caching in m_operation as the "GLOBAL" sources, but it asks
        /// DbManager for the context named "SYSTEM".
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext Operation
        {
            get
            {
                if (m_operation == null)
                {
                    // Only this class in the document asks for "SYSTEM", so its loads and commits
                    // go through a different context from the LogonSession, MessageTriggers and
                    // MiniZenvatoTaxTable sources.
                    m_operation = Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.GetOperationContext(false, "SYSTEM");
                }

                return m_operation;
            }
        }

        protected override System.Type ItemType
        {
            get
            {
                return typeof(SmartPostingStatusDHO);
            }
        }

        /// <summary>
        /// Returns the SmartPostingStatusDLO singleton, which the base uses with the "SYSTEM"
        /// context above.
        /// </summary>
        protected override EntityDLO DLO
        {
            get
            {
                return SmartPostingStatusDLO.Instance;
            }
        }


        #endregion
    }
}
