using System;
using System.Diagnostics;
// Avoids conflict between Sage.Zenvato.DataAccess.Collections and Sage.SBD.ACS.Framework.DataAccess.Collections
using ZenvatoCollections = Sage.Zenvato.DataAccess.Collections;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// A Data Holder Object (DHO) for the CASHFLOW table in the company data file.
    /// </summary>
    [Serializable()]
    public class CashFlowDHO : ZenvatoDHO
    {
        #region Construction

        /// <summary>
        /// Initializes a new CashFlowDHO instance.
        /// </summary>
        public CashFlowDHO()
            : base()
        {
        }

        #endregion

        #region Instance Variables

        private Guid m_cashflowGuid = Guid.Empty;
        private int m_lastUpdateCounter;
        private string m_cashflowID = string.Empty;
        private string m_cashflowDescription = string.Empty;
        private string m_transactionTypes = string.Empty;
        private bool m_useDueDate;
        private bool m_useInactiveAccount;
        private int m_averageDayToPayForAll;
        private decimal m_adjustedTotalBeginBalance;
        private string m_notes = string.Empty;
        private EntityDHOList m_cashflowTransactions;
        private EntityDHOList m_cashflowAccounts;
        private int m_timeFrame;

        #endregion

        #region Public Properties

        /// <summary>
        /// The primary key, or <b>null</b> if the object is new.
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is never empty, because reading CashflowGuid assigns a new Guid when none is
            // set.
            get { return new KeyInfo<Guid>(CashflowGuid); }
        }

        public Guid CashflowGuid
        {
            get
            {
                // The first read of an empty Guid generates one and stores it, so every later read
                // returns the same value until it is set explicitly.
                if (m_cashflowGuid == Guid.Empty)
                    m_cashflowGuid = Guid.NewGuid();
                return m_cashflowGuid;
            }
            [DebuggerStepThrough]
            set { m_cashflowGuid = value; }
        }

        public int LastUpdateCounter
        {
            [DebuggerStepThrough]
            get { return m_lastUpdateCounter; }
            [DebuggerStepThrough]
            set { m_lastUpdateCounter = value; }
        }

        public string CashflowID
        {
            [DebuggerStepThrough]
            get { return m_cashflowID; }
            [DebuggerStepThrough]
            set { m_cashflowID = value; }
        }

        public string CashflowDescription
        {
            [DebuggerStepThrough]
            get { return m_cashflowDescription; }
            [DebuggerStepThrough]
            set { m_cashflowDescription = value; }
        }

        public string TransactionTypes
        {
            [DebuggerStepThrough]
            get { return m_transactionTypes; }
            [DebuggerStepThrough]
            set { m_transactionTypes = value; }
        }

        public bool UseDueDate
        {
            [DebuggerStepThrough]
            get { return m_useDueDate; }
            [DebuggerStepThrough]
            set { m_useDueDate = value; }
        }

        public bool UseInactiveAccount
        {
            [DebuggerStepThrough]
            get { return m_useInactiveAccount; }
            [DebuggerStepThrough]
            set { m_useInactiveAccount = value; }
        }

        public int AverageDayToPayForAll
        {
            [DebuggerStepThrough]
            get { return m_averageDayToPayForAll; }
            [DebuggerStepThrough]
            set { m_averageDayToPayForAll = value; }
        }
        
        public decimal AdjustedTotalBeginBalance
        {
            [DebuggerStepThrough]
            get { return m_adjustedTotalBeginBalance; }
            [DebuggerStepThrough]
            set { m_adjustedTotalBeginBalance = value; }
        }

        public string Notes
        {
            [DebuggerStepThrough]
            get { return m_notes; }
            [DebuggerStepThrough]
            set { m_notes = value; }
        }

        public int TimeFrame
        {
            [DebuggerStepThrough]
            get { return m_timeFrame; }
            [DebuggerStepThrough]
            set { m_timeFrame = value; }
        }

        /// <summary>
        /// This turns true as soon as CashflowTransactions is first read, because that read creates
        /// the list whether or not any rows exist.
        /// </summary>
        public bool HasCashflowTransactionsBeenLoaded
        {
            get { return m_cashflowTransactions != null; }
        }

        public EntityDHOList CashflowTransactions
        {
            get
            {
                // The list is created on first access and then reused, with its data source bound
                // to this forecast.
                if (m_cashflowTransactions == null)
                {
                    m_cashflowTransactions = new EntityDHOList(
                        new ZenvatoCollections.CashFlowTransactionDHODataSource(this));
                }
                return m_cashflowTransactions;
            }
        }
        /// <summary>
        /// This turns true on the first read of CashflowAccounts.
        /// </summary>
        public bool HasCashflowAccountsBeenLoaded
        {
            get { return m_cashflowAccounts != null; }
        }
        
        public EntityDHOList CashflowAccounts
        {
            get
            {
                // The list is created on first access, with its data source bound to this
                // forecast.
                if (m_cashflowAccounts == null)
                {
                    m_cashflowAccounts = new EntityDHOList(
                        new ZenvatoCollections.CashFlowAccountDHODataSource(this));
                }
                return m_cashflowAccounts;
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Gets the 0-based group ID associated with a particular property.
        /// </summary>
        /// <remarks>
        /// Derived classes must override this method to support the lookup of non-default properties.
        /// </remarks>
        /// <param name="propertyName">The name of the property in the derived class.</param>
        /// <returns>
        /// The 0-based group number that the property is associated with. If the return value is
        /// less than zero, then this type does not effect the retrieval priority of the given property name.
        /// </returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Every property of this type belongs to group 0, including both child lists. A return
            // value of -1 means the name is not one of this type's properties.
            switch (propertyName)
            {
                case "CashflowGuid":
                case "LastUpdateCounter":
                case "CashflowID":
                case "CashflowDescription":
                case "TransactionTypes":
                case "UseDueDate":
                case "UseInactiveAccount":
                case "AverageDayToPayForAll":
                case "AdjustedTotalBeginBalance":
                case "Notes":
                case "CashflowTransactions":
                case "CashflowAccounts":
                case "TimeFrame":
                    return 0;
            }
            return -1;
        }

        /// <summary>
        /// Gets whether or not the property given has a value that was loaded from the backend data file.
        /// </summary>
        /// <param name="propertyName">The name of the property to lookup.</param>
        /// <returns>
        /// <b>true</b> if the property has been explicitly set or was loaded from the backend data file,
        /// otherwise <b>false</b>.
        /// </returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // Names this type does not know are passed to the base class so that inherited
            // properties are still reported.
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
                return HasGroupBeenLoaded(groupNumber);
            else
                return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Overridden to clone collections
        /// </summary>
        public override object Clone()
        {
            // Only lists that have already been created are copied, and the clone gets its own
            // list instances filled from this object's lists.
            CashFlowDHO clone = (CashFlowDHO)base.Clone();

            // Clone collections
            if (m_cashflowTransactions != null)
            {
                var dataSource = new ZenvatoCollections.CashFlowTransactionDHODataSource(clone, false);
                clone.m_cashflowTransactions = new EntityDHOList(dataSource);
                clone.m_cashflowTransactions.CopyFrom(m_cashflowTransactions);
            }

            if (m_cashflowAccounts != null)
            {
                var dataSource = new ZenvatoCollections.CashFlowAccountDHODataSource(clone, false);
                clone.m_cashflowAccounts = new EntityDHOList(dataSource);
                clone.m_cashflowAccounts.CopyFrom(m_cashflowAccounts);
            }
            // A list that was never loaded stays null on the clone and is created on its first
            // access there.
            return clone;
        }
    #endregion
    }
}
