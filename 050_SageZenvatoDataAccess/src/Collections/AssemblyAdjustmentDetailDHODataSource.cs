/*
 * Loads assembly adjustment detail rows, either all of them or only the lines of one parent
 * adjustment identified by its PostOrder. A parent key is recorded by the parent constructor or by
 * the PostOrderAssemblyAdjustment setter. That one flag then drives three things:
 * AppendToWhereClause adds a PostOrder filter to a query the base class is building, GetAllData
 * loads the children directly through AssemblyAdjustmentDetailDLO, and a key of 0 counts as an
 * unsaved parent. With no key recorded, the source behaves like a plain DHODataSource.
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
    
    public class AssemblyAdjustmentDetailDHODataSource : DHODataSource
    {
        /// <summary>
        /// PostOrder of the parent whose lines are wanted; 0 is read as a parent that has no rows
        /// yet.
        /// </summary>
        int m_postOrderAssemblyAdjustment;
        /// <summary>
        /// Set to true once a key is recorded; nothing in this class clears it, so the parent
        /// filter lasts for the life of the instance.
        /// </summary>
        bool m_hasAssemblyAdjustmentKeyBeenSet;
        
        public AssemblyAdjustmentDetailDHODataSource() : this(false)
        {
        }
        
        public AssemblyAdjustmentDetailDHODataSource(bool async) : base(async)
        {
        }
        
        public AssemblyAdjustmentDetailDHODataSource(AssemblyAdjustmentDHO parent) : this(parent, false)
        {
        }
        
        /// <summary>
        /// Copies the parent's PostOrder once; later changes to the parent are not seen here, and a
        /// null parent throws NullReferenceException.
        /// </summary>
        public AssemblyAdjustmentDetailDHODataSource(AssemblyAdjustmentDHO parent, bool async) : this(async)
        {
            m_postOrderAssemblyAdjustment = parent.PostOrder;
            m_hasAssemblyAdjustmentKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(AssemblyAdjustmentDetailDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return AssemblyAdjustmentDetailDLO.Instance;
            }
        }
        
        public int PostOrderAssemblyAdjustment
        {
            [DebuggerStepThrough()]
            get
            {
                return m_postOrderAssemblyAdjustment;
            }
            set
            {
                m_postOrderAssemblyAdjustment = value;
                // Any assigned value, including 0, marks the parent as set; assigning 0 therefore
                // makes IsForNewParent true and GetAllData return nothing.
                m_hasAssemblyAdjustmentKeyBeenSet = true;
            }
        }
        
        public bool IsAssemblyAdjustmentParentSet
        {
            get
            {
                return m_hasAssemblyAdjustmentKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                return (m_hasAssemblyAdjustmentKeyBeenSet && (m_postOrderAssemblyAdjustment == 0));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasAssemblyAdjustmentKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasAssemblyAdjustmentKeyBeenSet)
            {
                // When another clause comes first, the filter is wrapped: false gives " AND (
                // PostOrder = ?)", true gives only " PostOrder = ?".
                if ((isFirstClause == false))
                {
                    builder.Append(" AND (");
                }
                builder.Append(" PostOrder = ?");
                // The parameter is added in the same step that appends its marker, so markers and
                // parameters are added to the command in matching order; the int is cast to uint
                // to suit DbType.UInt32.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.UInt32, ((uint)(m_postOrderAssemblyAdjustment)));
                if ((isFirstClause == false))
                {
                    builder.Append(")");
                }
            }
        }
        
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable all = null;
            // A key of 0 returns an empty ArrayList without opening the operation, so no query is
            // run for a parent that has not been saved.
            if (IsForNewParent)
            {
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsAssemblyAdjustmentParentSet)
                {
                    propNames = new String[] {
                            "PostOrder"};
                    key = new KeyInfo<int>(m_postOrderAssemblyAdjustment);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = AssemblyAdjustmentDetailDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // Runs in finally, so the operation opened above is released even when
                        // Open or LoadChildrenOf throws.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Reached only when no parent key is set; here the sort order is passed on,
                    // while the child path above does not use filter.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
