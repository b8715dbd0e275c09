using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;


namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Serializable lets copies of this object be serialized; all fields here are value types or
    /// strings.
    /// </summary>
    [Serializable]
    public class CashFlowAccountDHO : ZenvatoDHO
    {
        private Guid m_cashflowAccountGuid = Guid.Empty;
        private Guid m_cashflowGuid = Guid.Empty;
        private int m_accountNumber;
        private string m_accountID = string.Empty;
        private string m_accountDescription = string.Empty;
        private decimal m_beginBalance;
        private decimal m_originalBalance;
        private bool m_include;
        /// <summary>
        /// Null constructor for CashFlowAccount objects.
        /// </summary>
        public CashFlowAccountDHO() : base()
        {
        }

        /// <summary>
        /// Returns the single-primary-key value for this object.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // Reading the key can itself assign a new CashflowAccountGuid through the getter
                // below.
                return new KeyInfo<Guid>(CashflowAccountGuid);
            }
        }

        /// <summary>
        /// Gets or sets the guid of the CashFlowAccount data object.
        /// </summary>
        public Guid CashflowAccountGuid
        {
            get
            {
                // An empty guid is replaced with a new one on first read, so the key is never
                // Guid.Empty, but an unsaved object gets a fresh identity the first time it is
                // read.
                if (m_cashflowAccountGuid == Guid.Empty)
                {
                    m_cashflowAccountGuid = Guid.NewGuid();
                }
                return m_cashflowAccountGuid;
            }
            [DebuggerStepThrough]
            set
            {
                m_cashflowAccountGuid = value;
            }
        }
        /// <summary>
        /// Gets or sets the guid of the CashFlow data object.
        /// </summary>
        public Guid CashflowGuid
        {
            [DebuggerStepThrough]
            get
            {
                return m_cashflowGuid;
            }
            [DebuggerStepThrough]
            set
            {
                m_cashflowGuid = value;
            }
        }
        /// <summary>
        /// Gets or sets the account record number of a CashFlowAccount object.
        /// </summary>
        public int AccountNumber
        {
            [DebuggerStepThrough]
            get
            {
                return m_accountNumber;
            }
            [DebuggerStepThrough]
            set
            {
                m_accountNumber = value;
            }
        }
        /// <summary>
        /// Gets or sets the account Id of a CashFlowAccount object.
        /// </summary>
        public string AccountID
        {
            [DebuggerStepThrough]
            get
            {
                return m_accountID;
            }
            [DebuggerStepThrough]
            set
            {
                m_accountID = value;
            }
        }
        /// <summary>
        /// Gets or sets the account description of a CashFlowAccount object.
        /// </summary>
        public string AccountDescription
        {
            [DebuggerStepThrough]
            get
            {
                return m_accountDescription;
            }
            [DebuggerStepThrough]
            set
            {
                m_accountDescription = value;
            }
        }
        /// <summary>
        /// Gets or sets the begin balance of a CashFlowAccount object.
        /// </summary>
        public decimal BeginBalance
        {
            [DebuggerStepThrough]
            get
            {
                return m_beginBalance;
            }
            [DebuggerStepThrough]
            set
            {
                m_beginBalance = value;
            }
        }
        /// <summary>
        /// Gets or sets the original balance of a CashFlowAccount object.
        /// </summary>
        public decimal OriginalBalance
        {
            [DebuggerStepThrough]
            get
            {
                return m_originalBalance;
            }
            [DebuggerStepThrough]
            set
            {
                m_originalBalance = value;
            }
        }
        /// <summary>
        /// Gets or sets the include bool of a CashFlowAccount object.
        /// </summary>
        public bool Include
        {
            [DebuggerStepThrough]
            get
            {
                return m_include;
            }
            [DebuggerStepThrough]
            set
            {
                m_include = value;
            }
        }
        /// <summary>
        /// Returns 0 for every CashFlowAccount property, as all values are contained within one database row.
        /// </summary>
        /// <param name="propertyName">The name of the property we are interrogating for grouping information.</param>
        /// <returns>0 if the property belongs to group 0; -1 for an unknown property.</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Every known property lives in the single group 0; these names must match the
            // property names exactly or IsPropertyLoaded falls back to the base class.
            switch (propertyName)
            {
                case "CashflowAccountGuid":
                case "CashflowGuid":
                case "AccountNumber":
                case "AccountID":
                case "AccountDescription":
                case "BeginBalance":
                case "OriginalBalance":
                case "Include":
                    return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Determines whether this DHO has the given propertyName filled in with valid data.
        /// </summary>
        /// <param name="propertyName">The name of the property in question.</param>
        /// <returns>True if the property given by propertyName has been loaded with valid data.  False otherwise.</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            // A negative group number marks a property this class does not own, which the base
            // class then answers for.
            if (groupNumber >= 0)
            {
                return (HasGroupBeenLoaded(groupNumber));
            }
            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Performs a copy of the data in this object.
        /// </summary>
        /// <returns>An object with a reference to the clone object.</returns>
        public override object Clone()
        {
            // No fields are copied here, so the clone holds only what base.Clone copies.
            CashFlowAccountDHO clone = (CashFlowAccountDHO)base.Clone();
            return clone;
        }
    }
}
