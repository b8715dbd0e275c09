/*
 * Loads cash receipt detail lines, optionally limited to one parent receipt identified by its
 * PostOrder. The key is set by the parent constructor or the PostOrderCashReceipt setter. After
 * that, AppendToWhereClause filters base-class queries on PostOrder and GetAllData loads children
 * through CashReceiptDetailDLO. A key of 0 means the receipt is unsaved, so an empty list comes
 * back without a query.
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
    
    public class CashReceiptDetailDHODataSource : DHODataSource
    {
        /// <summary>
        /// PostOrder of the parent receipt; 0 means unsaved.
        /// </summary>
        int m_postOrderCashReceipt;
        /// <summary>
        /// Marks that a key was recorded; nothing here sets it back to false.
        /// </summary>
        bool m_hasCashReceiptKeyBeenSet;
        
        public CashReceiptDetailDHODataSource() : this(false)
        {
        }
        
        public CashReceiptDetailDHODataSource(bool async) : base(async)
        {
        }
        
        public CashReceiptDetailDHODataSource(CashReceiptDHO parent) : this(parent, false)
        {
        }
        
        public CashReceiptDetailDHODataSource(CashReceiptDHO parent, bool async) : this(async)
        {
            // Reads the parent's PostOrder once; a null parent throws NullReferenceException.
            m_postOrderCashReceipt = parent.PostOrder;
            m_hasCashReceiptKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(CashReceiptDetailDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return CashReceiptDetailDLO.Instance;
            }
        }
        
        public int PostOrderCashReceipt
        {
            [DebuggerStepThrough()]
            get
            {
                return m_postOrderCashReceipt;
            }
            set
            {
                m_postOrderCashReceipt = value;
                // Setting 0 also raises the flag and makes IsForNewParent true.
                m_hasCashReceiptKeyBeenSet = true;
            }
        }
        
        public bool IsCashReceiptParentSet
        {
            get
            {
                return m_hasCashReceiptKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                return (m_hasCashReceiptKeyBeenSet && (m_postOrderCashReceipt == 0));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasCashReceiptKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasCashReceiptKeyBeenSet)
            {
                if ((isFirstClause == false))
                {
                    // With an earlier clause present the result is " AND ( PostOrder = ?)"; as the
                    // first clause it is " PostOrder = ?".
                    builder.Append(" AND (");
                }
                builder.Append(" PostOrder = ?");
                // The parameter is added as its marker is written; the cast to uint matches
                // DbType.UInt32.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.UInt32, ((uint)(m_postOrderCashReceipt)));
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
                // No database work for an unsaved parent: an empty ArrayList is returned.
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsCashReceiptParentSet)
                {
                    propNames = new String[] {
                            "PostOrder"};
                    key = new KeyInfo<int>(m_postOrderCashReceipt);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = CashReceiptDetailDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // Ensures the operation is released after Open, including on exceptions.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Runs only when no parent key exists; the sort order is used only on this
                    // path.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
