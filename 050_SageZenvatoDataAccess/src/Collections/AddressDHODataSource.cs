/*
 * Serves AddressDHO records through AddressDLO.Instance, optionally narrowed to the addresses of
 * one vendor or one customer. A parent key is set through a constructor taking a VendorDHO or
 * CustomerDHO, or through a record-number property. Either way, a flag also records that the key
 * was set. The flags, not the key values, decide whether AppendToWhereClause adds a condition and
 * whether GetAllData loads the parent's children or falls back to the base query. A set key of 0
 * marks a parent not yet saved, and for it GetAllData returns an empty list without opening the
 * operation.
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
#region AddressDHODataSource

	public class AddressDHODataSource : DHODataSource
	{
		#region Data members

		// Foreign keys
		private int m_vendorRecordNumberVendor;
		/// <summary>
		/// Each flag turns true once its key is assigned, so a key left at its default 0 is told
		/// apart from one set to 0.
		/// </summary>
		private bool m_hasVendorKeyBeenSet = false;
		private int m_customerRecordNumberCustomer;
		private bool m_hasCustomerKeyBeenSet = false;
		#endregion

		#region DHODataSource methods

		public AddressDHODataSource ()
			: this (false) { }

		public AddressDHODataSource (bool async)
			: base (async) {  }

		public AddressDHODataSource (VendorDHO parent)
			: this (parent, false)
		{}

		public AddressDHODataSource (
			VendorDHO parent, 
			bool async)
			: this (async)
		{ 
      // RecordNumber is copied as an int here, so later changes to the parent's RecordNumber are
      // not seen by this source.
      m_vendorRecordNumberVendor = parent.RecordNumber;
			m_hasVendorKeyBeenSet = true;
		}
		public AddressDHODataSource (CustomerDHO parent)
			: this (parent, false)
		{}

		public AddressDHODataSource (
			CustomerDHO parent, 
			bool async)
			: this (async)
		{ 
			m_customerRecordNumberCustomer = parent.RecordNumber;
			m_hasCustomerKeyBeenSet = true;
		}

		protected override Type ItemType
		{
			get 
			{
				return typeof(AddressDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AddressDLO.Instance; }
		}

    public int VendorRecordNumberVendor
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_vendorRecordNumberVendor;}
      // Setting the key also raises the flag, so even assigning 0 makes IsForNewParent true.
      set 
      { 
        m_vendorRecordNumberVendor = value; 
        m_hasVendorKeyBeenSet = true;
      }
    }

    public bool IsVendorParentSet
    {
      get {return m_hasVendorKeyBeenSet;}
    }
    public int CustomerRecordNumberCustomer
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_customerRecordNumberCustomer;}
      set 
      { 
        m_customerRecordNumberCustomer = value; 
        m_hasCustomerKeyBeenSet = true;
      }
    }

    public bool IsCustomerParentSet
    {
      get {return m_hasCustomerKeyBeenSet;}
    }

    /// <summary>
    /// True when either set key is 0. For example, with vendor key 5 and customer key 0 both set,
    /// this is true and GetAllData returns an empty list even though the vendor branch would have
    /// queried vendor 5.
    /// </summary>
    public override bool IsForNewParent
    {
      get
      {
        return
          (m_hasVendorKeyBeenSet && m_vendorRecordNumberVendor == 0)
          ||
          (m_hasCustomerKeyBeenSet && m_customerRecordNumberCustomer == 0)
          ;
      }
    }

    public override bool HasAParent
    {
      get
      {
        return
          (m_hasVendorKeyBeenSet)
          ||
          (m_hasCustomerKeyBeenSet)
          ;
      }
    }

    /// <summary>
    /// The vendor key wins when both keys are set, so at most one condition is appended. When
    /// isFirstClause is false the condition is wrapped, giving " AND ( VendorRecordNumber = ?)".
    /// Its parameter is added to command in the same step.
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
      else
      {
        if (m_hasCustomerKeyBeenSet)
        {
          if (!isFirstClause)
            builder.Append(" AND (");
          builder.Append(" CustomerRecordNumber = ?");
          EntityDLO.AddParameter (command, false, ":CustomerRecordNumber", DbType.UInt32, (UInt32)m_customerRecordNumberCustomer);
          if (!isFirstClause)
            builder.Append(")");
        }
      }
    }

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
        // The vendor check runs first, matching the order in AppendToWhereClause. If neither flag
        // is set, parentKey stays null and the base query runs with the sort order.
        if ( IsVendorParentSet)
        {
          columns = new string[] { "VendorRecordNumber"};
          parentKey = new KeyInfo<int>(m_vendorRecordNumberVendor);
        }
        else if ( IsCustomerParentSet)
				{
					columns = new string[]{  "CustomerRecordNumber" };
          parentKey = new KeyInfo<Int32>( m_customerRecordNumberCustomer ); 
				}
        if ( null != parentKey)
        {
          try
          {
            // The operation is opened before loading and released in finally, so it is released
            // even if LoadChildrenOf throws.
            this.Operation.Open();
            coll = AddressDLO.Instance.LoadChildrenOf(parentKey, columns, this.Operation);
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
  #endregion AddressDHODataSource
}
