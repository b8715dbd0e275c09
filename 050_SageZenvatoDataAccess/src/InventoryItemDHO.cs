using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using System;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Serializable because all state lives in plain fields; lazily built arrays that were never
	/// read are serialized as null.
	/// </summary>
	[Serializable()]
	public class InventoryItemDHO : MaintenanceDHO
	{
		public InventoryItemDHO()
			: base()
		{
			// Starts at the framework zero timestamp rather than the field's default DateTime.
			LastSavedAt = DbDefaults.ZERO_TIMESTAMP_DATETIME;
		}

		public override KeyInfoBase Key
		{
			// Built from the Guid property, not the field, so a new record never yields an empty
			// key; each call returns a new KeyInfo instance.
			get { return new KeyInfo<Guid>(Guid); }
		}

		// Begin DHO Professional Framework template generated member variable declarations.
		//! BEGIN Professional Framework template work area
		private string m_category = string.Empty;
		/// <summary>
		/// Zero stands for no account record assigned; the same applies to the other record-number
		/// fields.
		/// </summary>
		private int m_cogsAcctRecordNumber = 0;
		private int m_costMethod = 0;
		private string[] m_customField = null;
		private bool m_defaultForPurchasing = false;
		private bool m_defaultForSales = false;
		private int m_empRecordNumber = 0;
		private Guid m_guid = Guid.Empty;
		private bool m_hasCommission = false;
		private int m_invAcctRecordNumber = 0;
		private InventoryItemType m_itemClass;
		private string m_itemDescription = string.Empty;
		private string m_itemID = string.Empty;
		private bool m_itemIsInactive = false;
		private int m_itemRecordNumber = 0;
		private uint m_itemsMaster = 0;
		private uint m_itemUnused7 = 0;
		private uint m_itemUnused8 = 0;
		private decimal m_laborCost = 0.00m;
		private string m_location = string.Empty;
		private string m_masterItemID = string.Empty;
		private string m_note = string.Empty;
		private decimal m_orderQty = 0.00m;
		private string m_partNumber = string.Empty;
		private InventoryPriceLevelData[] m_priceLevels = null;
		private AttributeFieldData m_primaryFields = null;
		private bool m_printComponents = false;
		private string m_purchaseDescription = string.Empty;
		private Guid m_purchasingUMGUID = Guid.Empty;
		private string m_purchasingUpC_SCC = string.Empty;
		private decimal m_purchasingWeight = 0.00m;
		private Guid m_qtyDiscGUID = Guid.Empty;
		private decimal m_reorderPoint = 0.00m;
		private int m_saleAcctRecordNumber = 0;
		private decimal[] m_salesAmount = null;
		private string m_salesDescription = string.Empty;
		private decimal[] m_salesQuantity = null;
		private Guid m_salesUMGUID = Guid.Empty;
		private string m_salesUPC_sCC = string.Empty;
		private decimal m_salesWeight = 0.00m;
		private string m_ssPrimaryAttribDesc = string.Empty;
		private string m_ssPrimaryAttribID = string.Empty;
		private string m_sssecondAttribDesc = string.Empty;
		private string m_sssecondAttribID = string.Empty;
		private AttributeFieldData m_secondaryFields = null;
		private string m_stockingUM = string.Empty;
		private uint m_taxFlag = 0;
		private string m_uPC_SKu = string.Empty;
		private bool m_useMultiPacks = false;
		private int m_vendorRecordNumber = 0;
		private uint m_warrantyPeriod = 0;
		private uint m_warrantySpan = 0;
		private decimal m_weight = 0.00m;
		private DateTime m_lastSavedAt = default(DateTime);

		public string Category
		{
			get { return m_category; }
			set { m_category = value; }
		}

		/// <example>The Cost of Goods Sold GL account that is debited whenever a quantity of this inventory item is sold</example>
		public int COGSAcctRecordNumber
		{
			get { return m_cogsAcctRecordNumber; }
			set { m_cogsAcctRecordNumber = value; }
		}

		public int CostMethod
		{
			get { return m_costMethod; }
			set { m_costMethod = value; }
		}

		public string[] CustomField
		{
			// Created on first read as five empty strings, so callers can index 0..4 without a
			// null check. A value assigned through the setter is kept as given, including null or
			// a different length; a later read then allocates a fresh five-slot array again if
			// null was set.
			get { if (m_customField == null) { m_customField = new String[5]; for (int n = 0; n < 5; ++n) m_customField[n] = string.Empty; } return m_customField; }
			set { m_customField = value; }
		}

		public bool DefaultForPurchasing
		{
			get { return m_defaultForPurchasing; }
			set { m_defaultForPurchasing = value; }
		}

		public bool DefaultForSales
		{
			get { return m_defaultForSales; }
			set { m_defaultForSales = value; }
		}

		public int EmpRecordNumber
		{
			get { return m_empRecordNumber; }
			set { m_empRecordNumber = value; }
		}

		public override Guid Guid
		{
			// A record whose Guid is still empty gets a fresh Guid on first read, and that value
			// is kept from then on. Because Key reads this property, merely asking for the Key of
			// a new record assigns its identifier. Setting Guid.Empty explicitly only lasts until
			// the next read.
			get { if (m_guid == Guid.Empty) m_guid = Guid.NewGuid(); return m_guid; }
			set { m_guid = value; }
		}

		public bool HasCommission
		{
			get { return m_hasCommission; }
			set { m_hasCommission = value; }
		}

		/// <example>The Inventory GL account that is debited or credited whenever a quantity of this inventory item is received or sold</example>
		public int InvAcctRecordNumber
		{
			get { return m_invAcctRecordNumber; }
			set { m_invAcctRecordNumber = value; }
		}

		public InventoryItemType Class
		{
			get { return m_itemClass; }
			set { m_itemClass = value; }
		}

		public string Description
		{
			get { return m_itemDescription; }
			set { m_itemDescription = value; }
		}

		/// <example>The abbreviation that identifies the item in this company and is used in formal transactions</example>
		public override string ID
		{
			get { return m_itemID; }
			set { m_itemID = value; }
		}

		public bool IsInactive
		{
			get { return m_itemIsInactive; }
			set { m_itemIsInactive = value; }
		}

		/// <example>Unique id in the Inventory table</example>
		public int RecordNumber
		{
			get { return m_itemRecordNumber; }
			set { m_itemRecordNumber = value; }
		}

		public uint ItemsMaster
		{
			get { return m_itemsMaster; }
			set { m_itemsMaster = value; }
		}

		public uint ItemUnused7
		{
			get { return m_itemUnused7; }
			set { m_itemUnused7 = value; }
		}

		public uint ItemUnused8
		{
			get { return m_itemUnused8; }
			set { m_itemUnused8 = value; }
		}

		public decimal LaborCost
		{
			get { return m_laborCost; }
			set { m_laborCost = value; }
		}

		public string Location
		{
			get { return m_location; }
			set { m_location = value; }
		}

		public string MasterItemID
		{
			get { return m_masterItemID; }
			set { m_masterItemID = value; }
		}

		public string Note
		{
			get { return m_note; }
			set { m_note = value; }
		}

		public decimal OrderQuantity
		{
			get { return m_orderQty; }
			set { m_orderQty = value; }
		}

		public string PartNumber
		{
			get { return m_partNumber; }
			set { m_partNumber = value; }
		}

		public bool PrintComponents
		{
			get { return m_printComponents; }
			set { m_printComponents = value; }
		}

		/// <example>How this item is labeled by client when purchasing it</example>
		public string PurchaseDescription
		{
			get { return m_purchaseDescription; }
			set { m_purchaseDescription = value; }
		}

		/// <example>Guid of the UnitsQualifier.(Purchasing) record associated with this Inventory item</example>
		public Guid PurchasingUMGUID
		{
			get { return m_purchasingUMGUID; }
			set { m_purchasingUMGUID = value; }
		}

		/// <example>This is the UPC or SCC code client typically applies to item when purchasing it</example>
		public string PurchasingUpC_SCC
		{
			get { return m_purchasingUpC_SCC; }
			set { m_purchasingUpC_SCC = value; }
		}

		public decimal PurchasingWeight
		{
			get { return m_purchasingWeight; }
			set { m_purchasingWeight = value; }
		}

		public Guid QtyDiscGUID
		{
			get { return m_qtyDiscGUID; }
			set { m_qtyDiscGUID = value; }
		}

		public decimal ReorderPoint
		{
			get { return m_reorderPoint; }
			set { m_reorderPoint = value; }
		}

		public int SaleAcctRecordNumber
		{
			get { return m_saleAcctRecordNumber; }
			set { m_saleAcctRecordNumber = value; }
		}

		public decimal[] SalesAmount
		{
			// Lazily created with 42 entries, all zero. An assigned array of another length is
			// kept unchanged, so code indexing by position must not assume 42 after a set.
			get { if (m_salesAmount == null) m_salesAmount = new decimal[42]; return m_salesAmount; }
			set { m_salesAmount = value; }
		}

		/// <example>How this item is labeled by client when selling it</example>
		public string SalesDescription
		{
			get { return m_salesDescription; }
			set { m_salesDescription = value; }
		}

		public decimal[] SalesQuantity
		{
			// Same lazy 42-entry array as SalesAmount; the two are allocated independently, so
			// their lengths only match if both were left to default or were set to matching
			// arrays.
			get { if (m_salesQuantity == null) m_salesQuantity = new decimal[42]; return m_salesQuantity; }
			set { m_salesQuantity = value; }
		}

		/// <example>Guid of the UnitsQualifier.(Sales) record associated with this Inventory item</example>
		public Guid SalesUMGuid
		{
			get { return m_salesUMGUID; }
			set { m_salesUMGUID = value; }
		}

		/// <example>This is the UPC or SCC code client typically applies to item when selling it</example>
		public string SalesUPC_SCC
		{
			get { return m_salesUPC_sCC; }
			set { m_salesUPC_sCC = value; }
		}

		public decimal SalesWeight
		{
			get { return m_salesWeight; }
			set { m_salesWeight = value; }
		}

		/// <example>What client calls the first built-in attribute of this item in their cases, e.g. Color</example>
		public string PrimaryAttribDescription
		{
			get { return m_ssPrimaryAttribDesc; }
			set { m_ssPrimaryAttribDesc = value; }
		}

		/// <example>Abbreviation for the first built-in attribute of this item in their cases, e.g. CLR</example>
		public string PrimaryAttribID
		{
			get { return m_ssPrimaryAttribID; }
			set { m_ssPrimaryAttribID = value; }
		}

		/// <example>What client calls the second built-in attribute of this item in their cases, e.g. Style</example>
		public string SecondAttribDescription
		{
			get { return m_sssecondAttribDesc; }
			set { m_sssecondAttribDesc = value; }
		}

		public string SecondAttribID
		{
			get { return m_sssecondAttribID; }
			set { m_sssecondAttribID = value; }
		}

		/// <example>How they measure the item for inventory purposes, e.g. 'pcs' if counted as pieces</example>
		public string StockingUM
		{
			get { return m_stockingUM; }
			set { m_stockingUM = value; }
		}

		public uint TaxFlag
		{
			get { return m_taxFlag; }
			set { m_taxFlag = value; }
		}

		/// <example>This is the UPC or SCC code client typically applies to item when selling or purchasing it</example>
		public string UPC_SKU
		{
			get { return m_uPC_SKu; }
			set { m_uPC_SKu = value; }
		}

		public bool UseMultiPacks
		{
			get { return m_useMultiPacks; }
			set { m_useMultiPacks = value; }
		}

		public int VendorRecordNumber
		{
			get { return m_vendorRecordNumber; }
			set { m_vendorRecordNumber = value; }
		}

		public uint WarrantyPeriod
		{
			get { return m_warrantyPeriod; }
			set { m_warrantyPeriod = value; }
		}

		public uint WarrantySpan
		{
			get { return m_warrantySpan; }
			set { m_warrantySpan = value; }
		}

		public decimal Weight
		{
			get { return m_weight; }
			set { m_weight = value; }
		}

		/// <summary>
		/// When set, indicates the Last Saved At time for the Primary Entity of the row.
		///  </summary>
		/// <value>The Last Saved At time for the Primary Entity of the row.</value>
		public DateTime LastSavedAt
		{
			get { return m_lastSavedAt; }
			set { m_lastSavedAt = value; }
		}
		//! END Professional Framework template work area
		// End DHO Professional Framework template generated member variable declarations.

		// Begin DHO Professional Framework template generated child abstract view definition.
		//! BEGIN Professional Framework template child abstract view definition
		public InventoryPriceLevelData[] PriceLevels
		// Begin DHO Professional Framework template generated child interface implementation.
		//! BEGIN Professional Framework template child interface implementation
		{
			// First read fills all ten slots with new InventoryPriceLevelData objects rather than
			// leaving nulls, so every price level can be dereferenced directly. An assigned array
			// is stored as is, with whatever length and null entries it has.
			get { if (m_priceLevels == null) { m_priceLevels = new InventoryPriceLevelData[10]; for (int n = 0; n < 10; ++n) m_priceLevels[n] = new InventoryPriceLevelData(); } return m_priceLevels; }
			set { m_priceLevels = value; }
		}
		//! END Professional Framework template child interface implementation
		// End DHO Professional Framework template generated child interface implementation.
		//! END Professional Framework template child abstract view definition
		// End DHO Professional Framework template generated child abstract view definition.

		/// <summary>
		/// Primary fields are displayed above the tabs for a given entity.
		///  </summary>
		/// <value>Primary (preformatted) fields for this entity.</value>
		public AttributeFieldData PrimaryFields
		{
			get { if (m_primaryFields == null) m_primaryFields = new AttributeFieldData(); return m_primaryFields; }
			set { m_primaryFields = value; }
		}

		/// <summary>
		/// Secondary fields are displayed beside the tabbed fields.
		///  </summary>
		/// <value>Secondary (preformatted) fields for this entity.</value>
		public AttributeFieldData SecondaryFields
		{
			get { if (m_secondaryFields == null) m_secondaryFields = new AttributeFieldData(); return m_secondaryFields; }
			set { m_secondaryFields = value; }
		}

		/// <summary>
		/// <p>Returns the group number that the given property falls into, or -1 if it doesn't
		/// fall into a group.  The basis of group loading is that all non-cross reference properties
		/// are automatically loaded whenever any non-cross reference property is loaded, so any
		/// non-cross reference properties in the same group that were previously unloaded become
		/// loaded.  Cross reference properties are each in their own group.</p>
		///  </summary>
		/// <param name="propertyName">
		/// Name of a property.
		/// </param>
		/// <returns>Group number or -1 if the given property doesn't fall in a group.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// Every property of this record, including the inherited Revision, is in group 0, so
			// loading any one of them marks all as loaded. A property added to the class must also
			// be listed here, or IsPropertyLoaded defers it to the base class. Names are matched
			// case-sensitively and must equal the property names exactly, e.g. "SalesUMGuid", not
			// "SalesUMGUID".
			switch (propertyName)
			{
				case "Category":
				case "COGSAcctRecordNumber":
				case "CostMethod":
				case "CustomField":
				case "DefaultForPurchasing":
				case "DefaultForSales":
				case "EmpRecordNumber":
				case "Guid":
				case "HasCommission":
				case "InvAcctRecordNumber":
				case "Class":
				case "Description":
				case "ID":
				case "IsInactive":
				case "RecordNumber":
				case "ItemsMaster":
				case "ItemUnused7":
				case "ItemUnused8":
				case "LaborCost":
				case "Location":
				case "MasterItemID":
				case "Note":
				case "OrderQuantity":
				case "PartNumber":
				case "PriceLevels":
				case "PrimaryFields":
				case "PrintComponents":
				case "PurchaseDescription":
				case "PurchasingUMGUID":
				case "PurchasingUpC_SCC":
				case "PurchasingWeight":
				case "QtyDiscGUID":
				case "ReorderPoint":
				case "Revision":
				case "SaleAcctRecordNumber":
				case "SalesAmount":
				case "SalesDescription":
				case "SalesQuantity":
				case "SalesUMGuid":
				case "SalesUPC_SCC":
				case "SalesWeight":
				case "SecondaryFields":
				case "PrimaryAttribDescription":
				case "PrimaryAttribID":
				case "SecondAttribDescription":
				case "SecondAttribID":
				case "StockingUM":
				case "TaxFlag":
				case "UPC_SKU":
				case "UseMultiPacks":
				case "VendorRecordNumber":
				case "WarrantyPeriod":
				case "WarrantySpan":
				case "Weight":
				case "LastSavedAt":
					return 0;
				default:
					return -1;
			}
		}

		/// <summary>
		/// <p>Returns true if the specified property has been loaded.  The basis of group loading
		/// is that all non-cross reference properties are automatically loaded whenever any
		/// non-cross reference property is loaded, so that when any such property is checked,
		/// all properties in the group are considered loaded.  Cross reference properties are
		/// each in their own group. If the property name specified is not the name of a
		/// property managed by this object, any non-default DHO framework will simply refer
		/// this question on to the DHO's base implementation.</p>
		///  </summary>
		/// <param name="propertyName">
		/// Name of the property.
		/// </param>
		/// <returns>true if the specified property has been loaded.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			// Any name in group 0 is answered by the group state alone; unknown names, which
			// return -1, fall through to the base class.
			int nGroup = GetGroupNumber(propertyName);
			if (0 <= nGroup)
				return HasGroupBeenLoaded(nGroup);
			return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Make a copy of this object.  Cloned object is distinct from the original.
		///  </summary>
		public override object Clone()
		{
			// The base copy duplicates the references held by the fields, so each array and nested
			// object below would otherwise be shared between original and clone.
			InventoryItemDHO clone = (InventoryItemDHO)(base.Clone());

			// Deep copy all members
			if (m_customField != null)
				clone.m_customField = (string[])m_customField.Clone();
			// Begin DHO Professional Framework template generated child abstract view definition.
			//! BEGIN Professional Framework template child abstract view definition
			if (m_priceLevels != null)
				clone.m_priceLevels = Helpers.DeepCopyArrayUsingClone<InventoryPriceLevelData>(m_priceLevels);
			//! END Professional Framework template child abstract view definition
			// End DHO Professional Framework template generated child abstract view definition.
			if (m_primaryFields != null)
				clone.m_primaryFields = (AttributeFieldData)(m_primaryFields.Clone());
			// Null fields are left null in the clone, so their getters will allocate defaults
			// independently on first read. Decimal arrays hold values, so an array Clone is
			// already a full copy.
			if (m_salesAmount != null)
				clone.m_salesAmount = (decimal[])m_salesAmount.Clone();
			if (m_salesQuantity != null)
				clone.m_salesQuantity = (decimal[])m_salesQuantity.Clone();
			if (m_secondaryFields != null)
				clone.m_secondaryFields = (AttributeFieldData)(m_secondaryFields.Clone());

			return clone;
		}
	}
}
