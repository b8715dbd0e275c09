/*
 * Serves VendorInsuranceDHO records through VendorInsuranceDLO.Instance, optionally narrowed to
 * the insurance records of one vendor. The vendor's RecordNumber is the key, taken from a
 * VendorDHO passed to a constructor or from the VendorRecordNumberVendor setter. Both paths raise
 * the flag that decides whether AppendToWhereClause filters and whether GetAllData loads children.
 * A set key of 0 marks an unsaved vendor, and GetAllData then returns an empty list without
 * touching the operation.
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
#region VendorInsuranceDHODataSource

	public class VendorInsuranceDHODataSource : DHODataSource
	{
		#region Data members

		// Foreign keys
		private int m_vendorRecordNumberVendor;
		/// <summary>
		/// The flag tells a key deliberately set to 0 from the default 0.
		/// </summary>
		private bool m_hasVendorKeyBeenSet = false;
		#endregion

		#region DHODataSource methods

		public VendorInsuranceDHODataSource ()
			: this (false) { }

		public VendorInsuranceDHODataSource (bool async)
			: base (async) {  }

		public VendorInsuranceDHODataSource (VendorDHO parent)
			: this (parent, false)
		{}

		public VendorInsuranceDHODataSource (
			VendorDHO parent, 
			bool async)
			: this (async)
		{ 
      // RecordNumber is copied once; later changes to the parent do not reach this source.
      m_vendorRecordNumberVendor = parent.RecordNumber;
			m_hasVendorKeyBeenSet = true;
		}

		protected override Type ItemType
		{
			get 
			{
				return typeof(VendorInsuranceDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return VendorInsuranceDLO.Instance; }
		}

    public int VendorRecordNumberVendor
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_vendorRecordNumberVendor;}
      set 
      { 
        // Assigning 0 still raises the flag, so IsForNewParent becomes true.
        m_vendorRecordNumberVendor = value; 
        m_hasVendorKeyBeenSet = true;
      }
    }

    public bool IsVendorParentSet
    {
      get {return m_hasVendorKeyBeenSet;}
    }

    public override bool IsForNewParent
    {
      get
      {
        return
          (m_hasVendorKeyBeenSet && m_vendorRecordNumberVendor == 0)
          ;
      }
    }

    public override bool HasAParent
    {
      get
      {
        return
          (m_hasVendorKeyBeenSet)
          ;
      }
    }

    /// <summary>
    /// Appends " AND ( VendorRecordNumber = ?)" when isFirstClause is false, or the bare condition
    /// when it is true. The key is added as a UInt32 parameter.
    /// </summary>
    public override void AppendToWhereClause (IDbCommand command, StringBuilder builder, bool isFirstClause)
    {
      if (m_hasVendorKeyBeenSet)
      {
        if (!isFirstClause)
          builder.Append(" AND (");
        builder.Append(" VendorRecordNumber = ?");
        EntityDLO.AddParameter (command, false, ":VendorRecordNumber", DbType.UInt32, (UInt32)m_vendorRecordNumberVendor);
        if (!isFirstClause)
          builder.Append(")");
      }
    }

    /// <summary>
    /// The sort order reaches the base query only when no vendor key is set.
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
        if ( IsVendorParentSet)
        {
          columns = new string[] { "VendorRecordNumber"};
          parentKey = new KeyInfo<int>(m_vendorRecordNumberVendor);
        }
        if ( null != parentKey)
        {
          try
          {
            // The operation is opened before the load and released in finally, so it is released
            // even if LoadChildrenOf throws.
            this.Operation.Open();
            coll = VendorInsuranceDLO.Instance.LoadChildrenOf(parentKey, columns, this.Operation);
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
  #endregion VendorInsuranceDHODataSource
}
