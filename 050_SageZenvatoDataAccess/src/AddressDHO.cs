using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Delay Load Object (DHO) for the Address Tree Object
	/// </summary>
	[Serializable()]
	public class AddressDHO : ZenvatoDHO
	{
		private int m_recordNumber = 0;
		private Guid m_guid;
		private int m_customerRecordNumber = 0;
		private int m_vendorRecordNumber = 0;
		private string m_description = string.Empty;
		private string m_salesTaxCode = string.Empty;
		private uint m_slotNumber = 0;
		private NameAndAddressData m_addressData = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public AddressDHO() : base()
		{
			// do nothing
			return;
		}
		/// <summary>
		/// The key is built from Guid, so reading Key on a new address creates and keeps a new
		/// Guid.
		/// </summary>
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<Guid>(Guid); }
		}
		/// <summary>
		/// Unique identifier of the address
		/// </summary>
		public int RecordNumber
		{
			get { return this.m_recordNumber; }
			set { this.m_recordNumber = value; }
		}
		/// <summary>
		/// Unique identifier of the address
		/// </summary>
		public Guid Guid
		{
			// An empty Guid is replaced on first read, so this getter never returns Guid.Empty and
			// reading it changes the record.
			get
			{
				if (m_guid == Guid.Empty)
				{
					m_guid = Guid.NewGuid();
				}

				return m_guid;
			}
			set { m_guid = value; }
		}
		/// <summary>
		/// Record number of the corresponding customer
		/// </summary>
		public int CustomerRecordNumber
		{
			get { return this.m_customerRecordNumber; }
			set { this.m_customerRecordNumber = value; }
		}
		/// <summary>
		/// Record number of the corresponding vendor
		/// </summary>
		public int VendorRecordNumber
		{
			get { return this.m_vendorRecordNumber; }
			set { this.m_vendorRecordNumber = value; }
		}
		/// <summary>
		/// The slot number of the address in relation to the CU or VE file
		/// </summary>
		public uint SlotNumber
		{
			get { return this.m_slotNumber; }
			set { this.m_slotNumber = value; }
		}
		/// <summary>
		/// Description of the Address
		/// </summary>
		public string Description
		{
			get { return this.m_description; }
			set { this.m_description = value; }
		}
		/// <summary>
		/// Sales Tax code supported by Zenvato Payroll
		/// </summary>
		public string SalesTaxCode
		{
			get { return this.m_salesTaxCode; }
			set { this.m_salesTaxCode = value; }
		}
		/// <summary>
		/// Contains Name and Address Information
		/// </summary>
		public NameAndAddressData AddressData
		{
			// Created on demand, so reading AddressData never gives null, but setting null is
			// allowed and is replaced on the next read.
			get
			{
				if (m_addressData == null)
				{
					m_addressData = new NameAndAddressData();
				}
				return m_addressData;
			}
			set { m_addressData = value; }
		}
		/// <seealso cref="SBD.ACS.Framework.DataAccess.DHOBase.IsPropertyLoaded" />
		public override int GetGroupNumber(string propertyName)
		{
			// Every property is in group 0, so the whole record loads at once; names not listed
			// here go to the base class.
			switch (propertyName)
			{
				case "RecordNumber":
				case "Guid":
				case "CustomerRecordNumber":
				case "VendorRecordNumber":
				case "SlotNumber":
				case "Description":
				case "AddressData":
				case "SalesTaxCode":
				// Revision is grouped with the other properties even though this class does not
				// declare it.
				case "Revision":
					{
						return 0;
					}
			}
			return -1;

		}
		/// <summary>
		/// Checks to see if the Property's data has been loaded
		/// </summary>
		/// <param name="propertyName">name of property</param>
		/// <returns>TRUE, if loaded; FALSE otherwise</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNum = GetGroupNumber(propertyName);
			if (groupNum >= 0)
			{
				return this.HasGroupBeenLoaded(groupNum);
			}
			return base.IsPropertyLoaded(propertyName);
		}
        /// <summary>
        /// Create a cloned version of one instance to another instance
        /// </summary>
        /// <returns>DHO cloned as an object</returns>
        public override object Clone()
        {
            AddressDHO project = (AddressDHO)base.Clone();
            // A field that is null is left as whatever the base clone copied, and the lazy getter
            // covers it on the next read.
            if (this.m_addressData != null)
            {
                // The address data is cloned so the copy does not share the original's name and
                // address object.
                project.m_addressData = (NameAndAddressData)this.m_addressData.Clone();
            }
            return project;
        }

    }
}
