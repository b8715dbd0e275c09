using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.DataAccess {

	/// <summary>
	/// Data Holder Object for the BelviVanTaxIDMap table in the database.
	/// </summary>
	[Serializable()]
	public class BelviVanTaxIDMapDHO : ZenvatoDHO
	{
		private Int32 m_RecordNumber;
		private Guid m_BelviVanTaxID = Guid.Empty;
		private Guid m_SalesTaxID = Guid.Empty;
		private Boolean m_IsTaxCode;

		/// <summary>
		/// Default constructor
		/// </summary>
		public BelviVanTaxIDMapDHO() : base()
		{
		}

		/// <summary>
		/// Key used for quick lookup into the object.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
					// The key is built from RecordNumber, so it stays 0 until the inserted row's
					// number has been assigned.
					return new KeyInfo<int>(RecordNumber);
			}
		}


		public Int32 RecordNumber
		{
			[DebuggerStepThrough]
			get { return m_RecordNumber; }
			[DebuggerStepThrough]
			set
			{
					m_RecordNumber = value;

			}
		}

		/// <summary>
		/// Reading this property while it is empty generates and stores a new Guid, so it never
		/// returns Guid.Empty and a read can change the object.
		/// </summary>
		public Guid BelviVanTaxID
		{
			get 
			{
					if (m_BelviVanTaxID == Guid.Empty)
					{
						m_BelviVanTaxID = Guid.NewGuid();
					}

					return m_BelviVanTaxID; 
			}
			[DebuggerStepThrough]
			set
			{
					m_BelviVanTaxID = value;

			}
		}

		/// <summary>
		/// Same rule as BelviVanTaxID: the first read of an empty value creates and keeps a new
		/// Guid.
		/// </summary>
		public Guid SalesTaxID
		{
			get 
			{
					if (m_SalesTaxID == Guid.Empty)
					{
						m_SalesTaxID = Guid.NewGuid();
					}

					return m_SalesTaxID; 
			}
			[DebuggerStepThrough]
			set
			{
					m_SalesTaxID = value;

			}
		}

		public Boolean IsTaxCode
		{
			[DebuggerStepThrough]
			get { return m_IsTaxCode; }
			[DebuggerStepThrough]
			set
			{
					m_IsTaxCode = value;

			}
		}


		/// <summary>
		/// Gets the property's group number. 
		/// Group 0 is always loaded when the main row is fetched.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
					case "RecordNumber":
					case "BelviVanTaxID":
					case "SalesTaxID":
					case "IsTaxCode":
						return 0;

					default:
						Debug.WriteLine("Unknown PropertyName: " + propertyName );
						return -1;
			}
		}

		/// <summary>
		/// Returns true if given property has been loaded from the database.
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
					return HasGroupBeenLoaded(groupNumber);
			}
			else
			{
					return base.IsPropertyLoaded(propertyName);
			}
		}

		/// <summary>
		/// Creates a clone of this object.
		/// </summary>
		public override object Clone()
		{
			BelviVanTaxIDMapDHO returnValue = (BelviVanTaxIDMapDHO) base.Clone();
			return returnValue;
		}


	}

}
