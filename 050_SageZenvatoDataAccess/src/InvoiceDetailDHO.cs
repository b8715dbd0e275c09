namespace Sage.Zenvato.DataAccess
{
	using System;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.Zenvato.Common;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	/// <summary>
	/// Business entity of type InvoiceDetailDHO
	/// </summary>
	[Serializable()]
	public abstract class InvoiceDetailDHO : TransactionDetailDHO
	{
		#region Constructors
		/// <summary>
		/// Empty Constructor
		/// </summary>
		public InvoiceDetailDHO()
		{

		}

		#endregion

		/// <summary>
		/// Override the default implementation of the Key property to return
		/// a KeyInfo based upon GUID
		/// </summary>
		public override KeyInfoBase Key { get { return new KeyInfo<Guid>(this.GUID); } }

		#region Properties

	/// <summary>
	/// These fields back the properties one-to-one and start at their type defaults, with
	/// string.Empty for InvNumForThisTrx.
	/// </summary>
	private bool m_hasSerialNumbers;
	/// <summary>
	/// Property for HasSerialNumbers
	/// </summary>
	public bool HasSerialNumbers
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_hasSerialNumbers; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_hasSerialNumbers = value;
		}
	}

	private bool m_includeininvLedger;
	/// <summary>
	/// Property for IncludeInInvLedger
	/// </summary>
	public bool IncludeInInvLedger
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_includeininvLedger; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_includeininvLedger = value;
		}
	}

	private string m_invNumForThisTrx = string.Empty;
	/// <summary>
	/// Property for InvNumForThisTrx
	/// </summary>
	public string InvNumForThisTrx
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_invNumForThisTrx; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_invNumForThisTrx = value;
		}
	}

	private int m_itemRecordNumber;
	/// <summary>
	/// Property for ItemRecordNumber
	/// </summary>
	public int ItemRecordNumber
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_itemRecordNumber; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_itemRecordNumber = value;
		}
	}

	/// <summary>
	/// LinkToAnotherTrx is signed here, but InvoiceDetailDLO reads and writes it as an unsigned
	/// column and casts it in both directions.
	/// </summary>
	private int m_linkToAnotherTrx;
	/// <summary>
	/// Property for LinkToAnotherTrx
	/// </summary>
	public int LinkToAnotherTrx
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_linkToAnotherTrx; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_linkToAnotherTrx = value;
		}
	}

	/// <summary>
	/// LinkToAnotherTrxIndex is unsigned here, but InvoiceDetailDLO stores it as a 16-bit signed
	/// column.
	/// </summary>
	private uint m_linkToAnotherTrxIndex;
	/// <summary>
	/// Property for LinkToAnotherTrxIndex
	/// </summary>
	public uint LinkToAnotherTrxIndex
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_linkToAnotherTrxIndex; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_linkToAnotherTrxIndex = value;
		}
	}

	private ushort m_pOCreated;
	/// <summary>
	/// Property for POCreated
	/// </summary>
	public ushort POCreated
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_pOCreated; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_pOCreated = value;
		}
	}

	private decimal m_quantity;
	/// <summary>
	/// Property for Quantity
	/// </summary>
	public decimal Quantity
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_quantity; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_quantity = value;
		}
	}

	private decimal m_stockingQuantity;
	/// <summary>
	/// Property for StockingQuantity
	/// </summary>
	public decimal StockingQuantity
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_stockingQuantity; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_stockingQuantity = value;
		}
	}

	private decimal m_stockingUnitPrice;
	/// <summary>
	/// Property for StockingUnitPrice
	/// </summary>
	public decimal StockingUnitPrice
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_stockingUnitPrice; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_stockingUnitPrice = value;
		}
	}

	private decimal m_unitPrice;
	/// <summary>
	/// Property for UnitPrice
	/// </summary>
	public decimal UnitPrice
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_unitPrice; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_unitPrice = value;
		}
	}

	private Guid m_unitMeasureGuID;
	/// <summary>
	/// Property for UnitMeasureGuID
	/// </summary>
	public Guid UnitMeasureGuID
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_unitMeasureGuID; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_unitMeasureGuID = value;
		}
	}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a Group Number.
		/// </summary>
		/// <param name="propertyName">Specifies property name.</param>
		/// <returns>Index number for the group to which specified property belongs.</returns>
		/// <remarks>This method returns '0' value if property does not have any particular group to which it
		/// belongs.
		/// It returns '-1' value if the specified property name is not found.</remarks>
		public override int GetGroupNumber(string propertyName)
		{
			// All properties of this class are in group 0, the only group that InvoiceDetailDLO
			// selects, loads and updates. A new property must be added here and to all three of
			// those lists. Matching is case-sensitive and must equal the property name exactly.
			switch (propertyName)
			{
				case "HasSerialNumbers":
				case "IncludeInInvLedger":
				case "InvNumForThisTrx":
				case "ItemRecordNumber":
				case "LinkToAnotherTrx":
				case "LinkToAnotherTrxIndex":
				case "POCreated":
				case "Quantity":
				case "StockingQuantity":
				case "StockingUnitPrice":
				case "UnitPrice":
				case "UnitMeasureGuID":
					return 0;
			}

			// Unknown names, base-class properties and null all return -1, which sends
			// IsPropertyLoaded to the base check.
			return -1;
		}


		/// <summary>
		/// Returns true if the property is in a loaded group.
		/// If the requested property doesn't belong to any group 
		/// this method returns whether or not a value has been
		/// set for the property.
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
		/// <returns>true if the property is defined otherwise false</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupIndex = this.GetGroupNumber(propertyName);
			// Group 0 counts as a group here, so these properties report whether the group was
			// loaded, not whether each one was set.
			if (groupIndex >= 0)
			{
				return HasGroupBeenLoaded(groupIndex);
			}
			//Not a group property
			return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Overrides base instance of Clone() method to make a deep copy of this DHO and
		/// any complex type properties on this DHO.
		/// </summary>
		/// <returns>A deep copy of this DHO</returns>
		public override object Clone()
		{
			// Every field in this class is a value type or a string, so the base copy needs no
			// deep copying for them. A reference-type property added later would need its own
			// clone step here, as InvoiceDHO does for its addresses.
			InvoiceDetailDHO clonedDHO = (InvoiceDetailDHO)base.Clone();

			return clonedDHO;
		}

		#endregion

	}
}
