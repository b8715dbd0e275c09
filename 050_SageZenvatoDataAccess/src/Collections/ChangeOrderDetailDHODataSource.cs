/*
 * Serves ChangeOrderDetailDHO records through ChangeOrderDetailDLO.Instance, optionally limited to
 * the details of one change order. The parent's RecordNumber is stored as the key, either from a
 * ChangeOrderDHO passed to a constructor or through the ChangeOrderRecordNumberChangeOrder setter.
 * Both paths raise a flag that gates filtering in AppendToWhereClause and the child load in
 * GetAllData. In SQL the key is matched against the CORecordNumber column. A set key of 0 marks an
 * unsaved change order, and GetAllData then returns an empty list without querying.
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
#region ChangeOrderDetailDHODataSource

	public class ChangeOrderDetailDHODataSource : DHODataSource
	{
		#region Data members

		// Foreign keys
		private int m_changeOrderRecordNumberChangeOrder;
		/// <summary>
		/// The flag tells a key set to 0 apart from one never set, which also defaults to 0.
		/// </summary>
		private bool m_hasChangeOrderKeyBeenSet = false;
		#endregion

		#region DHODataSource methods

		public ChangeOrderDetailDHODataSource ()
			: this (false) { }

		public ChangeOrderDetailDHODataSource (bool async)
			: base (async) {  }

		public ChangeOrderDetailDHODataSource (ChangeOrderDHO parent)
			: this (parent, false)
		{}

		public ChangeOrderDetailDHODataSource (
			ChangeOrderDHO parent, 
			bool async)
			: this (async)
		{ 
      // RecordNumber is copied as an int, so later changes to the parent do not reach this source.
      m_changeOrderRecordNumberChangeOrder = parent.RecordNumber;
			m_hasChangeOrderKeyBeenSet = true;
		}

		protected override Type ItemType
		{
			get 
			{
				return typeof(ChangeOrderDetailDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return ChangeOrderDetailDLO.Instance; }
		}

    public int ChangeOrderRecordNumberChangeOrder
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_changeOrderRecordNumberChangeOrder;}
      set 
      { 
        // Even assigning 0 raises the flag, which turns IsForNewParent true.
        m_changeOrderRecordNumberChangeOrder = value; 
        m_hasChangeOrderKeyBeenSet = true;
      }
    }

    public bool IsChangeOrderParentSet
    {
      get {return m_hasChangeOrderKeyBeenSet;}
    }

    public override bool IsForNewParent
    {
      get
      {
        return
          (m_hasChangeOrderKeyBeenSet && m_changeOrderRecordNumberChangeOrder == 0)
          ;
      }
    }

    public override bool HasAParent
    {
      get
      {
        return
          (m_hasChangeOrderKeyBeenSet)
          ;
      }
    }

    /// <summary>
    /// Appends " AND ( CORecordNumber = ?)" when isFirstClause is false, or the bare condition when
    /// it is true. The record number is added as a UInt32 parameter.
    /// </summary>
    public override void AppendToWhereClause (IDbCommand command, StringBuilder builder, bool isFirstClause)
    {
      if (m_hasChangeOrderKeyBeenSet)
      {
        if (!isFirstClause)
          builder.Append(" AND (");
        builder.Append(" CORecordNumber = ?");
        EntityDLO.AddParameter (command, false, ":CORecordNumber", DbType.UInt32, (UInt32)m_changeOrderRecordNumberChangeOrder);
        if (!isFirstClause)
          builder.Append(")");
      }
    }

    /// <summary>
    /// With a change-order key the sort order is not passed on; only the no-parent branch hands it
    /// to the base.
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
        if ( IsChangeOrderParentSet)
        {
          columns = new string[] { "CORecordNumber"};
          parentKey = new KeyInfo<int>(m_changeOrderRecordNumberChangeOrder);
        }
        if ( null != parentKey)
        {
          try
          {
            // The operation is opened before the load and released in finally, so a throwing
            // LoadChildrenOf still releases it.
            this.Operation.Open();
            coll = ChangeOrderDetailDLO.Instance.LoadChildrenOf(parentKey, columns, this.Operation);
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
  #endregion ChangeOrderDetailDHODataSource
}
