/*
 * Loads customer credit memo detail lines, either all of them or the lines of one credit memo
 * identified by its PostOrder. The parent constructor or the PostOrderCustomerCreditMemo setter
 * records the key. The key then adds a PostOrder filter through AppendToWhereClause and makes
 * GetAllData load children through CustomerCreditMemoDetailDLO. A key of 0 is taken as an unsaved
 * memo and produces an empty list.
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
    
    public class CustomerCreditMemoDetailDHODataSource : DHODataSource
    {
        /// <summary>
        /// PostOrder of the parent credit memo; 0 stands for a memo not yet stored.
        /// </summary>
        int m_postOrderCustomerCreditMemo;
        /// <summary>
        /// Set when a key is recorded and never cleared by this class, so the filter stays for the
        /// instance's lifetime.
        /// </summary>
        bool m_hasCustomerCreditMemoKeyBeenSet;
        
        public CustomerCreditMemoDetailDHODataSource() : this(false)
        {
        }
        
        public CustomerCreditMemoDetailDHODataSource(bool async) : base(async)
        {
        }
        
        public CustomerCreditMemoDetailDHODataSource(CustomerCreditMemoDHO parent) : this(parent, false)
        {
        }
        
        public CustomerCreditMemoDetailDHODataSource(CustomerCreditMemoDHO parent, bool async) : this(async)
        {
            // Takes the memo's PostOrder once; a null parent throws NullReferenceException.
            m_postOrderCustomerCreditMemo = parent.PostOrder;
            m_hasCustomerCreditMemoKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(CustomerCreditMemoDetailDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return CustomerCreditMemoDetailDLO.Instance;
            }
        }
        
        public int PostOrderCustomerCreditMemo
        {
            [DebuggerStepThrough()]
            get
            {
                return m_postOrderCustomerCreditMemo;
            }
            set
            {
                m_postOrderCustomerCreditMemo = value;
                // Any value, even 0, marks the parent as set; 0 then makes GetAllData return an
                // empty list.
                m_hasCustomerCreditMemoKeyBeenSet = true;
            }
        }
        
        public bool IsCustomerCreditMemoParentSet
        {
            get
            {
                return m_hasCustomerCreditMemoKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                return (m_hasCustomerCreditMemoKeyBeenSet && (m_postOrderCustomerCreditMemo == 0));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasCustomerCreditMemoKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasCustomerCreditMemoKeyBeenSet)
            {
                if ((isFirstClause == false))
                {
                    // When not the first clause, the condition becomes " AND ( PostOrder = ?)".
                    builder.Append(" AND (");
                }
                builder.Append(" PostOrder = ?");
                // Marker and parameter are added together so they stay in matching order; the int
                // is cast to uint for DbType.UInt32.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.UInt32, ((uint)(m_postOrderCustomerCreditMemo)));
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
                // Returns an empty ArrayList for an unsaved memo without opening the operation.
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsCustomerCreditMemoParentSet)
                {
                    propNames = new String[] {
                            "PostOrder"};
                    key = new KeyInfo<int>(m_postOrderCustomerCreditMemo);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = CustomerCreditMemoDetailDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // Releases the operation in finally, so a failed load does not leave it
                        // held.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Without a parent key the base class loads with the given sort order; the
                    // child path ignores filter.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
