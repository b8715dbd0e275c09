/*
 * Serves VendorCreditMemoDetailDHO records through VendorCreditMemoDetailDLO.Instance, optionally
 * limited to the detail lines of one credit memo. The key is the memo's PostOrder value, not a
 * record number, and it is matched against the PostOrder column. It comes from a
 * VendorCreditMemoDHO passed to a constructor or from the PostOrderVendorCreditMemo setter. Both
 * paths raise the flag that gates filtering and child loading. A set key of 0 marks an unsaved
 * memo, and GetAllData then returns an empty list without a query.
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
#region VendorCreditMemoDetailDHODataSource

	public class VendorCreditMemoDetailDHODataSource : DHODataSource
	{
		#region Data members

		// Foreign keys
		private int m_postOrderVendorCreditMemo;
		/// <summary>
		/// The flag distinguishes a PostOrder set to 0 from the default 0.
		/// </summary>
		private bool m_hasVendorCreditMemoKeyBeenSet = false;
		#endregion

		#region DHODataSource methods

		public VendorCreditMemoDetailDHODataSource ()
			: this (false) { }

		public VendorCreditMemoDetailDHODataSource (bool async)
			: base (async) {  }

		public VendorCreditMemoDetailDHODataSource (VendorCreditMemoDHO parent)
			: this (parent, false)
		{}

		public VendorCreditMemoDetailDHODataSource (
			VendorCreditMemoDHO parent, 
			bool async)
			: this (async)
		{ 
      // parent.PostOrder is copied as an int here, so later changes on the parent are not seen.
      m_postOrderVendorCreditMemo = parent.PostOrder;
			m_hasVendorCreditMemoKeyBeenSet = true;
		}

		protected override Type ItemType
		{
			get 
			{
				return typeof(VendorCreditMemoDetailDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return VendorCreditMemoDetailDLO.Instance; }
		}

    public int PostOrderVendorCreditMemo
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_postOrderVendorCreditMemo;}
      set 
      { 
        // Even assigning 0 raises the flag and makes IsForNewParent true.
        m_postOrderVendorCreditMemo = value; 
        m_hasVendorCreditMemoKeyBeenSet = true;
      }
    }

    public bool IsVendorCreditMemoParentSet
    {
      get {return m_hasVendorCreditMemoKeyBeenSet;}
    }

    public override bool IsForNewParent
    {
      get
      {
        return
          (m_hasVendorCreditMemoKeyBeenSet && m_postOrderVendorCreditMemo == 0)
          ;
      }
    }

    public override bool HasAParent
    {
      get
      {
        return
          (m_hasVendorCreditMemoKeyBeenSet)
          ;
      }
    }

    /// <summary>
    /// When isFirstClause is false the text is " AND ( PostOrder = ?)"; otherwise it is the bare
    /// condition. PostOrder is added as a UInt32 parameter.
    /// </summary>
    public override void AppendToWhereClause (IDbCommand command, StringBuilder builder, bool isFirstClause)
    {
      if (m_hasVendorCreditMemoKeyBeenSet)
      {
        if (!isFirstClause)
          builder.Append(" AND (");
        builder.Append(" PostOrder = ?");
        EntityDLO.AddParameter (command, false, ":PostOrder", DbType.UInt32, (UInt32)m_postOrderVendorCreditMemo);
        if (!isFirstClause)
          builder.Append(")");
      }
    }

    /// <summary>
    /// The sort order is passed on only in the no-parent branch, which uses the base query.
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
        if ( IsVendorCreditMemoParentSet)
        {
          columns = new string[] { "PostOrder"};
          parentKey = new KeyInfo<int>(m_postOrderVendorCreditMemo);
        }
        if ( null != parentKey)
        {
          try
          {
            // The operation is opened before LoadChildrenOf and released in finally, even if the
            // load throws.
            this.Operation.Open();
            coll = VendorCreditMemoDetailDLO.Instance.LoadChildrenOf(parentKey, columns, this.Operation);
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
  #endregion VendorCreditMemoDetailDHODataSource
}
