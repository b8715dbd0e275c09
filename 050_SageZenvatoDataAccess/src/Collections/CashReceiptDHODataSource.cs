/*
 * Loads cash receipts, optionally restricted to those on one deposit identified by its string
 * ticket id. The deposit key is recorded by the parent constructor or the DepositTicketIdDeposit
 * setter. AppendToWhereClause turns it into a DepositTicketID condition, and GetAllData uses it to
 * load children through CashReceiptDLO. A null ticket id with the flag set counts as an unsaved
 * deposit and yields an empty list. Without a key, the base class handles everything.
 */
#pragma warning disable CS0067 // We can't remove entire chunks of code generated in ADA to remove unused events.
#pragma warning disable CS1591 // We can't add comments to data access code.
namespace Sage.Zenvato.DataAccess.Collections
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    
    public class CashReceiptDHODataSource : DHODataSource
    {
        /// <summary>
        /// Ticket id of the parent deposit; null with the flag set marks a deposit not yet saved.
        /// </summary>
        string m_depositTicketIdDeposit;
        /// <summary>
        /// True once a deposit key is recorded; not reset anywhere in this class.
        /// </summary>
        bool m_hasDepositKeyBeenSet;
        
        public CashReceiptDHODataSource() : this(false)
        {
        }
        
        public CashReceiptDHODataSource(bool async) : base(async)
        {
        }
        
        public CashReceiptDHODataSource(DepositDHO parent) : this(parent, false)
        {
        }
        
        public CashReceiptDHODataSource(DepositDHO parent, bool async) : this(async)
        {
            // Copies the deposit's TicketId at construction; a null parent throws
            // NullReferenceException.
            m_depositTicketIdDeposit = parent.TicketId;
            m_hasDepositKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(CashReceiptDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return CashReceiptDLO.Instance;
            }
        }
        
        public string DepositTicketIdDeposit
        {
            [DebuggerStepThrough()]
            get
            {
                return m_depositTicketIdDeposit;
            }
            set
            {
                m_depositTicketIdDeposit = value;
                // Assigning null still sets the flag, making IsForNewParent true.
                m_hasDepositKeyBeenSet = true;
            }
        }
        
        public bool IsDepositParentSet
        {
            get
            {
                return m_hasDepositKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                // Only a null ticket id counts as a new parent here, unlike the numeric sources,
                // which test for 0.
                return (m_hasDepositKeyBeenSet && (m_depositTicketIdDeposit == null));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasDepositKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasDepositKeyBeenSet)
            {
                if ((isFirstClause == false))
                {
                    // After an earlier clause the condition is wrapped as " AND ( DepositTicketID
                    // = ?)".
                    builder.Append(" AND (");
                }
                builder.Append(" DepositTicketID = ?");
                // Added as a DbType.String parameter at the same moment its marker is appended.
                EntityDLO.AddParameter(command, false, ":DepositTicketID", DbType.String, m_depositTicketIdDeposit);
                if ((isFirstClause == false))
                {
                    builder.Append(")");
                }
            }
        }
        
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable all = null;
            if (IsForNewParent)
            {
                // An unsaved deposit gets an empty ArrayList and no query is run.
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsDepositParentSet)
                {
                    propNames = new String[] {
                            "DepositTicketID"};
                    key = new KeyInfo<string>(m_depositTicketIdDeposit);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = CashReceiptDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // The finally block releases the operation whether or not loading
                        // succeeds.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Taken only with no deposit key; filter is forwarded here but not in the
                    // child load above.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
