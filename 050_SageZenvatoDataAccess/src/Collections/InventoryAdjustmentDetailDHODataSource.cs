/*
 * Loads inventory adjustment detail lines, either unfiltered or for one parent adjustment
 * identified by its PostOrder. A key comes from the parent constructor or the
 * PostOrderInventoryAdjustment setter. With a key, AppendToWhereClause adds a PostOrder condition
 * to base-class queries and GetAllData fetches children through InventoryAdjustmentDetailDLO. A
 * key of 0 is treated as an adjustment not yet saved, giving an empty list with no query. Without
 * a key, the inherited behaviour applies.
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
    
    public class InventoryAdjustmentDetailDHODataSource : DHODataSource
    {
        /// <summary>
        /// PostOrder of the parent adjustment; 0 means the parent is not yet stored.
        /// </summary>
        int m_postOrderInventoryAdjustment;
        /// <summary>
        /// Raised when a key is recorded; this class has no path that lowers it again.
        /// </summary>
        bool m_hasInventoryAdjustmentKeyBeenSet;
        
        public InventoryAdjustmentDetailDHODataSource() : this(false)
        {
        }
        
        public InventoryAdjustmentDetailDHODataSource(bool async) : base(async)
        {
        }
        
        public InventoryAdjustmentDetailDHODataSource(InventoryAdjustmentDHO parent) : this(parent, false)
        {
        }
        
        public InventoryAdjustmentDetailDHODataSource(InventoryAdjustmentDHO parent, bool async) : this(async)
        {
            // Reads the parent's PostOrder once at construction; a null parent throws
            // NullReferenceException.
            m_postOrderInventoryAdjustment = parent.PostOrder;
            m_hasInventoryAdjustmentKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(InventoryAdjustmentDetailDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return InventoryAdjustmentDetailDLO.Instance;
            }
        }
        
        public int PostOrderInventoryAdjustment
        {
            [DebuggerStepThrough()]
            get
            {
                return m_postOrderInventoryAdjustment;
            }
            set
            {
                m_postOrderInventoryAdjustment = value;
                // Even a value of 0 sets the flag, which makes IsForNewParent true and GetAllData
                // return an empty list.
                m_hasInventoryAdjustmentKeyBeenSet = true;
            }
        }
        
        public bool IsInventoryAdjustmentParentSet
        {
            get
            {
                return m_hasInventoryAdjustmentKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                // Requires both a recorded key and a value of 0; an unset source is not a new
                // parent and falls through to the base load.
                return (m_hasInventoryAdjustmentKeyBeenSet && (m_postOrderInventoryAdjustment == 0));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasInventoryAdjustmentKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasInventoryAdjustmentKeyBeenSet)
            {
                if ((isFirstClause == false))
                {
                    // When the clause is not first it becomes " AND ( PostOrder = ?)", otherwise "
                    // PostOrder = ?".
                    builder.Append(" AND (");
                }
                builder.Append(" PostOrder = ?");
                // The parameter is added alongside its marker so both are added in the same order;
                // the cast to uint suits DbType.UInt32.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.UInt32, ((uint)(m_postOrderInventoryAdjustment)));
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
                // An unsaved parent yields an empty ArrayList without opening any operation.
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsInventoryAdjustmentParentSet)
                {
                    propNames = new String[] {
                            "PostOrder"};
                    key = new KeyInfo<int>(m_postOrderInventoryAdjustment);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = InventoryAdjustmentDetailDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // The finally block releases the operation even if loading throws.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Reached only with no parent key; the sort order is used here but not by the
                    // child load.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
