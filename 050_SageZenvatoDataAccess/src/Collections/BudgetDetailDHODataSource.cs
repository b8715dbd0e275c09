/*
 * Serves BudgetDetailDHO records through BudgetDetailDLO.Instance, optionally narrowed to the
 * details of one budget identified by its Guid. The key comes from a BudgetDHO passed to a
 * constructor or from the BudgetGuidBudget setter. Both paths raise a flag, and that flag alone
 * decides whether AppendToWhereClause filters and whether GetAllData loads children. A set key
 * equal to Guid.Empty marks an unsaved budget, and GetAllData then returns an empty list without a
 * query.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region BudgetDetailDHODataSource

	public class BudgetDetailDHODataSource : DHODataSource
	{
		#region Data members

		// Foreign keys
		private Guid m_budgetGuidBudget;
		/// <summary>
		/// The flag separates a deliberately assigned key from the default Guid.Empty.
		/// </summary>
		private bool m_hasBudgetKeyBeenSet = false;
		#endregion

		#region DHODataSource methods

		public BudgetDetailDHODataSource ()
			: this (false) { }

		public BudgetDetailDHODataSource (bool async)
			: base (async) {  }

		public BudgetDetailDHODataSource (BudgetDHO parent)
			: this (parent, false)
		{}

		public BudgetDetailDHODataSource (
			BudgetDHO parent, 
			bool async)
			: this (async)
		{ 
      // parent.Guid is read once here; the source keeps that value even if the parent's Guid
      // changes later.
      m_budgetGuidBudget = parent.Guid;
			m_hasBudgetKeyBeenSet = true;
		}

		protected override Type ItemType
		{
			get 
			{
				return typeof(BudgetDetailDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return BudgetDetailDLO.Instance; }
		}

    public Guid BudgetGuidBudget
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_budgetGuidBudget;}
      // Assigning Guid.Empty also sets the flag, which makes IsForNewParent true.
      set 
      { 
        m_budgetGuidBudget = value; 
        m_hasBudgetKeyBeenSet = true;
      }
    }

    public bool IsBudgetParentSet
    {
      get {return m_hasBudgetKeyBeenSet;}
    }

    public override bool IsForNewParent
    {
      get
      {
        return
          (m_hasBudgetKeyBeenSet && m_budgetGuidBudget == Guid.Empty)
          ;
      }
    }

    public override bool HasAParent
    {
      get
      {
        return
          (m_hasBudgetKeyBeenSet)
          ;
      }
    }

    /// <summary>
    /// If isFirstClause is false, the output is " AND ( BudgetGuid = ?)"; otherwise it is the bare
    /// condition. The Guid parameter is added alongside it.
    /// </summary>
    public override void AppendToWhereClause (IDbCommand command, StringBuilder builder, bool isFirstClause)
    {
      if (m_hasBudgetKeyBeenSet)
      {
        if (!isFirstClause)
          builder.Append(" AND (");
        builder.Append(" BudgetGuid = ?");
        EntityDLO.AddGuidParameter(command, false, ":BudgetGuid", m_budgetGuidBudget);
        if (!isFirstClause)
          builder.Append(")");
      }
    }

    /// <summary>
    /// The sort order reaches the base query only when no budget key is set.
    /// </summary>
    public override IEnumerable GetAllData(
      EntitySortOrder filter)
    {
      IEnumerable coll = null;   
      if ( this.IsForNewParent)
      {
        coll = new ArrayList();
      }
      else
      {
        string[] columns = null;
        KeyInfoBase parentKey = null;
        if ( IsBudgetParentSet)
        {
          columns = new string[] { "BudgetGuid"};
          parentKey = new KeyInfo<Guid>(m_budgetGuidBudget);
        }
        if ( null != parentKey)
        {
          try
          {
            // The operation is opened before LoadChildrenOf and released in finally, even if the
            // load throws.
            this.Operation.Open();
            coll = BudgetDetailDLO.Instance.LoadChildrenOf(parentKey, columns, this.Operation);
          }
          finally{this.ReleaseOperation ();}
        }
        else
        {
          coll = base.GetAllData(filter);
        }
      }
      return coll;
    }
		#endregion DHODataSource methods
	}
  #endregion BudgetDetailDHODataSource
}
