namespace Sage.Zenvato.DataAccess
{
	using System;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.Zenvato.Common;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	/// <summary>
	/// Business entity of type InvoiceDHO
	/// </summary>
	[Serializable()]
	public abstract class InvoiceDHO : TransactionDHO
	{
		#region Constructors
		/// <summary>
		/// Empty Constructor
		/// </summary>
		public InvoiceDHO()
		{

		}

		#endregion

		/// <summary>
		/// Override the default implementation of the Key property to return
		/// a KeyInfo based upon JournalGUID
		/// </summary>
		public override KeyInfoBase Key { get { return new KeyInfo<Guid>(this.JournalGUID); } }

		#region Properties

	/// <summary>
	/// These fields back the properties below one-to-one. String fields start as string.Empty, so a
	/// new instance returns empty text rather than null, although the setters still accept null.
	/// </summary>
	private decimal m_amountPaid;
	/// <summary>
	/// Property for AmountPaid
	/// </summary>
	public decimal AmountPaid
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_amountPaid; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_amountPaid = value;
		}
	}

	private string m_appName = string.Empty;
	/// <summary>
	/// Property for AppName
	/// </summary>
	public string AppName
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_appName; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_appName = value;
		}
	}

	private string m_comment2 = string.Empty;
	/// <summary>
	/// Property for Comment2
	/// </summary>
	public string Comment2
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_comment2; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_comment2 = value;
		}
	}

	/// <summary>
	/// The date fields are nullable, so a date that was never set reads as null rather than as
	/// DateTime.MinValue.
	/// </summary>
	private Nullable<DateTime> m_completedDate;
	/// <summary>
	/// Property for CompletedDate
	/// </summary>
	public Nullable<DateTime> CompletedDate
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_completedDate; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_completedDate = value;
		}
	}

	private string m_customerInvoiceNo = string.Empty;
	/// <summary>
	/// Property for CustomerInvoiceNo
	/// </summary>
	public string CustomerInvoiceNo
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_customerInvoiceNo; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_customerInvoiceNo = value;
		}
	}

	private string m_customerSONo = string.Empty;
	/// <summary>
	/// Property for CustomerSONo
	/// </summary>
	public string CustomerSONo
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_customerSONo; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_customerSONo = value;
		}
	}

	private decimal m_discountAmount;
	/// <summary>
	/// Property for DiscountAmount
	/// </summary>
	public decimal DiscountAmount
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_discountAmount; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_discountAmount = value;
		}
	}

	private Nullable<DateTime> m_discountdate;
	/// <summary>
	/// Property for Discountdate
	/// </summary>
	public Nullable<DateTime> Discountdate
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_discountdate; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_discountdate = value;
		}
	}

	private uint m_dropShipRecordNumber;
	/// <summary>
	/// Property for DropShipRecordNumber
	/// </summary>
	public uint DropShipRecordNumber
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_dropShipRecordNumber; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_dropShipRecordNumber = value;
		}
	}

	private ushort m_hasPartner;
	/// <summary>
	/// Property for HasPartner
	/// </summary>
	public ushort HasPartner
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_hasPartner; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_hasPartner = value;
		}
	}

	private string m_iNV_POSOOrderNumber = string.Empty;
	/// <summary>
	/// Property for INV_POSOOrderNumber
	/// </summary>
	public string INV_POSOOrderNumber
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_iNV_POSOOrderNumber; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_iNV_POSOOrderNumber = value;
		}
	}

	private ushort m_isDropShip;
	/// <summary>
	/// Property for IsDropShip
	/// </summary>
	public ushort IsDropShip
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_isDropShip; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_isDropShip = value;
		}
	}

	private Nullable<DateTime> m_lastActivityDate;
	/// <summary>
	/// Property for LastActivityDate
	/// </summary>
	public Nullable<DateTime> LastActivityDate
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_lastActivityDate; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_lastActivityDate = value;
		}
	}

	private uint m_lastUsedDistNumber;
	/// <summary>
	/// Property for LastUsedDistNumber
	/// </summary>
	public uint LastUsedDistNumber
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_lastUsedDistNumber; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_lastUsedDistNumber = value;
		}
	}

	private ushort m_printCommentAtEnd;
	/// <summary>
	/// Property for PrintCommentAtEnd
	/// </summary>
	public ushort PrintCommentAtEnd
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_printCommentAtEnd; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_printCommentAtEnd = value;
		}
	}

	private string m_purchOrder = string.Empty;
	/// <summary>
	/// Property for PurchOrder
	/// </summary>
	public string PurchOrder
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_purchOrder; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_purchOrder = value;
		}
	}

	private Nullable<DateTime> m_shipByDate;
	/// <summary>
	/// Property for ShipByDate
	/// </summary>
	public Nullable<DateTime> ShipByDate
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_shipByDate; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_shipByDate = value;
		}
	}

	private Nullable<DateTime> m_shipDate;
	/// <summary>
	/// Property for ShipDate
	/// </summary>
	public Nullable<DateTime> ShipDate
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_shipDate; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_shipDate = value;
		}
	}

	private string m_shipVia = string.Empty;
	/// <summary>
	/// Property for ShipVia
	/// </summary>
	public string ShipVia
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_shipVia; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_shipVia = value;
		}
	}

	private NameAndAddressData m_mainAddress;
	/// <summary>
	/// Property for MainAddress
	/// </summary>
	public NameAndAddressData MainAddress
	{
		get 
		{
			// The address is created on first read, so this getter never returns null. Assigning
			// null through the setter only clears it until the next read, which supplies a new
			// empty NameAndAddressData.
			if (this.m_mainAddress == null)
			{
				this.m_mainAddress= new NameAndAddressData();
			}
			return this.m_mainAddress; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_mainAddress = value;
		}
	}

	private NameAndAddressData m_shipTo;
	/// <summary>
	/// Property for ShipTo
	/// </summary>
	public NameAndAddressData ShipTo
	{
		get 
		{
			// ShipTo is created lazily in the same way as MainAddress, so reading it through the
			// property never yields null.
			if (this.m_shipTo == null)
			{
				this.m_shipTo= new NameAndAddressData();
			}
			return this.m_shipTo; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_shipTo = value;
		}
	}

	private string m_termsDescription = string.Empty;
	/// <summary>
	/// Property for TermsDescription
	/// </summary>
	public string TermsDescription
	{
		[System.Diagnostics.DebuggerStepThrough]
		get 
		{
			return this.m_termsDescription; 
		}
		[System.Diagnostics.DebuggerStepThrough]
		set 
		{
			this.m_termsDescription = value;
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
			// Every property declared in this class maps to group 0, so they are loaded and
			// reported as one unit. A property added above must also be listed here, or it gets -1
			// and IsPropertyLoaded falls back to the base check. Matching is exact and
			// case-sensitive, so each string must equal its property name, including the
			// lower-case d in Discountdate.
			switch (propertyName)
			{
				case "AmountPaid":
				case "AppName":
				case "Comment2":
				case "CompletedDate":
				case "CustomerInvoiceNo":
				case "CustomerSONo":
				case "DiscountAmount":
				case "Discountdate":
				case "DropShipRecordNumber":
				case "HasPartner":
				case "INV_POSOOrderNumber":
				case "IsDropShip":
				case "LastActivityDate":
				case "LastUsedDistNumber":
				case "MainAddress":
				case "PrintCommentAtEnd":
				case "PurchOrder":
				case "ShipByDate":
				case "ShipDate":
				case "ShipTo":
				case "ShipVia":
				case "TermsDescription":
					return 0;
			}

			// Any other name falls out of the switch to -1, including base-class properties and a
			// null name.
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
			// Group 0 passes this test, so every property of this class reports whether its group
			// has been loaded, not whether that property was set on its own.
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
			// base.Clone must return an InvoiceDHO, or this cast throws. The address fields are
			// then replaced with their own clones, so the copy and the original never share
			// address objects.
			InvoiceDHO clonedDHO = (InvoiceDHO)base.Clone();

			// The fields are read directly instead of through the properties, so cloning does not
			// create empty addresses that were never requested. Only addresses that exist are
			// cloned.
			if (this.m_mainAddress != null)
			{
				clonedDHO.m_mainAddress = (NameAndAddressData)this.m_mainAddress.Clone();
			}
			if (this.m_shipTo != null)
			{
				clonedDHO.m_shipTo = (NameAndAddressData)this.m_shipTo.Clone();
			}

			return clonedDHO;
		}

		#endregion

	}
}
