/*
 * Serves CashFlowTransactionDHO rows, either all of them or only those of one cash flow. The scope
 * is a GUID plus a flag telling whether it was assigned, set through CashflowGuidCashFlow or the
 * CashFlowDHO constructors. When the flag is set, AppendToWhereClause narrows base-built SQL by
 * CashFlowGuid and GetAllData loads the parent's children itself. Otherwise loading falls to the
 * base class. A set flag with an empty GUID marks a new parent, for which GetAllData returns
 * nothing.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.DataAccess.Collections
{
    public class CashFlowTransactionDHODataSource : DHODataSource
    {
        #region Variables, Properties, Enums
        //variables of the parents keys
        private Guid m_cashflowGuidCashFlow = System.Guid.Empty;
        /// <summary>
        /// Needed because the GUID alone cannot tell "no parent" from "parent with an empty GUID".
        /// The flag is never cleared once set.
        /// </summary>
        private bool m_hasCashFlowKeyBeenSet = false;
        
      
        public Guid CashflowGuidCashFlow
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_cashflowGuidCashFlow; }
            // Setting Guid.Empty still raises the flag, which puts the source into new-parent mode
            // instead of removing the filter.
            set
            {
                m_cashflowGuidCashFlow = value;
                m_hasCashFlowKeyBeenSet = true;
            }
        }
        
        public bool IsCashFlowParentSet
        {
            get { return m_hasCashFlowKeyBeenSet ; }
        }
        
      
        //How the user finds out if this DHO has a new parent and if it is set
        public override bool IsForNewParent
        {
            get { return m_hasCashFlowKeyBeenSet && (m_cashflowGuidCashFlow==
                   Guid.Empty); }
        }
        
        public override bool HasAParent
        {
            get { return m_hasCashFlowKeyBeenSet ; }
        }
        #endregion //Variables, Properties, Enums
        
        #region Add to the Where statment to get the proper origin data
	/// <summary>
	/// Appends nothing unless a parent key was set. The ? placeholder and its parameter are added
	/// together to keep them aligned. Example: with isFirstClause false the text becomes " AND (
	/// CashFlowGuid = ?)"; with true, " CashFlowGuid = ?".
	/// </summary>
	public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasCashFlowKeyBeenSet)
            {
                if (!isFirstClause)
                    builder.Append(" AND (");
               
                builder.Append(" CashFlowGuid = ?");
                EntityDLO.AddGuidParameter(command, false,
                                              ":CashFlowGuid", m_cashflowGuidCashFlow); 
               
                if (!isFirstClause)
                    builder.Append(")");
            }
        }
        #endregion
    

        #region Construction and Destruction
        
        public CashFlowTransactionDHODataSource() : this(false)
        {
     	}
        
        public CashFlowTransactionDHODataSource(bool async): base(async)
        {
     	}
        
        public CashFlowTransactionDHODataSource(CashFlowDHO parent) :
            this(parent, false)
        {
        }
        
        /// <summary>
        /// Takes a snapshot of parent.CashflowGuid and raises the flag. A null parent throws
        /// NullReferenceException.
        /// </summary>
        public CashFlowTransactionDHODataSource(CashFlowDHO parent, bool async) :
            this(async)
        {
            m_cashflowGuidCashFlow = parent.CashflowGuid;
            m_hasCashFlowKeyBeenSet = true;
          
        }
        #endregion //Construction and Destruction

        
        #region Abstract properties
        
        protected override Type ItemType
        {
            get { return typeof(CashFlowTransactionDHO); }
        }
        
        protected override EntityDLO DLO
        {
            get { return CashFlowTransactionDLO.Instance; }
        }
        
        #endregion // Abstract properties
        
        
        
        #region Fetch all
        
        /// <summary>
        /// Retreives all the values for the current filter.
        /// </summary> 
        /// <param name="filter">A DataFilter to apply to the retrieving set.
        /// </param>
        /// <returns>All the DHO's for the specified filter.</returns>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable dataValues = null;

            //if this DHO is for a new parent, then it will return nothing
            if (IsForNewParent)
            {
                // An empty ArrayList is returned before any database work is started.
                dataValues = new ArrayList();
                return dataValues;
            }
            String[] levelDef = null;
            KeyInfoBase key = null;

            if (IsCashFlowParentSet)
            {
                levelDef = new String[] {"CashFlowGuid"};
                key = new KeyInfo<Guid>(m_cashflowGuidCashFlow); ;
            }

            // Non-null only when the parent flag is set. The parent path ignores the filter
            // argument, which reaches only base.GetAllData.
            if (key != null)
            {
                try
                {
                    //return only the values for the current parent
                    Operation.Open();
                    dataValues = CashFlowTransactionDLO.Instance.LoadChildrenOf(key, levelDef, Operation);
                }
                finally
                {
                    // In finally so the operation is released even when LoadChildrenOf throws.
                    ReleaseOperation();
                }
            }
            else  //otherwise return all values for this filter (no parent information)
            {
                dataValues = base.GetAllData(filter);
            }

            return dataValues;
        }
        #endregion

    }
}
