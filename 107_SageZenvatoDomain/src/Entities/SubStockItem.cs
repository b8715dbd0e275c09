/*
 * Exposes a wrapped business-logic inventory record as a stock-item domain entity. Each public
 * property reads straight from the wrapped record, and each setter writes back only when the value
 * differs, then reports the change through PostPropertySet. The five reference properties cache an
 * EntityReference built from an int record number in the wrapped record; DetachFromDataSource
 * clears those caches. The internal static methods turn a domain property path into a wrapped
 * field name, a filter value, a filter expression or a sort expression, and pass any name they
 * don't handle to the InventoryItem versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using domain = Sage.Zenvato.Domain;

using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Domain.Factories;

using bll = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Custom DOT NET type for bspSubStockItems
    /// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(bll.InventoryItem))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SubStockItemFactory))]
	public class SubStockItem : InventoryItem
	{
		/// <summary>
		/// The wrapped entity is passed straight to the base constructor, which stores it; MyEntity
		/// later reads it back through WrappedEntity.
		/// </summary>
		internal SubStockItem(CompanyContext owningContext, bll.InventoryItem zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}

		/// <summary>
        /// Unique key for the SubStockItems table.
        /// </summary>
		/// <remarks>For information on the types of keys supported consult the Dot Net Developers Framework Documentation.</remarks>
        public new EntityReference<SubStockItem> Key
        {
            // Hides the base Key with a typed version; the cast relies on the base key having been
            // built as an EntityReference<SubStockItem>, which GenerateKeyFromWrappedEntity below
            // produces.
            get { return (EntityReference<SubStockItem>)KeyAsBaseType; }
        }


		/// <summary>
		/// Method for derived classes to override to use wrapped entity properties in key reference creation.
		/// </summary>
		protected override Sage.Zenvato.Domain.Entities.EntityReference GenerateKeyFromWrappedEntity()
		{
			// Builds the typed key from whatever key values the wrapped entity reports;
			// TransformSubStockItemPropertyValue expects this key to carry a KeyInfo<Guid>,
			// matching the "Guid" field that Key maps to.
			return EntityReference.Create<SubStockItem>(WrappedEntity.GetKeys());
		}

		/// <summary>
		/// Typed view of the wrapped entity that every property in this class reads and writes; the
		/// cast fails if the base was handed a different entity type.
		/// </summary>
		internal new bll.InventoryItem MyEntity
		{
			get
			{
				return (bll.InventoryItem)WrappedEntity;
			}
		}
		/// <summary>
		/// Lazily built cache for BuyerReference. Null means "rebuild from EmpRecordNumber on next
		/// read", which is also what DetachFromDataSource resets it to.
		/// </summary>
		private Sage.Zenvato.Domain.Entities.EntityReference<Employee> m_buyerReference;
		/// <summary>
		/// Reference to the Employee for this stock item. This property is named buyer because employees are defined as buyers in Zenvato.
		/// </summary>
		public Sage.Zenvato.Domain.Entities.EntityReference<Employee> BuyerReference
		{
            get
            {
				if (m_buyerReference == null)
				{
					// The reference is built from the current record number even when that number
					// is 0, so the getter never returns null.
					m_buyerReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Employee>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.EmpRecordNumber));
				}
                return m_buyerReference;
            }
			set
			{
				// Comparing against the getter, not the field, forces the cache to be built first,
				// so a reference equal to the stored one causes no write and no change
				// notification.
				if (this.BuyerReference != value)
				{
					// A null or empty reference clears the link; any other reference must carry an
					// int key to be stored.
					if ((value != null) && (!value.IsEmpty))
					{
						//get the EmpRecordNumber out of the EntityReference
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						// GetKey returns null when the reference holds some other key type, such
						// as a Guid key, and that case is rejected rather than stored.
						if (null != key)
						{
							//if got a good key, get the record number and save it off
							this.MyEntity.EmpRecordNumber = key.Key;
						}
						else
						{
							// Validate Entity Reference
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// Zero is the value written to mean "no employee"; the getter will later
						// wrap this 0 in a new reference.
						this.MyEntity.EmpRecordNumber = 0;
					}

					// The cache takes the assigned value, possibly null. Example: setting a
					// reference keyed 42 writes EmpRecordNumber = 42 and caches that reference;
					// setting null writes 0 and caches null, so the next read rebuilds a reference
					// keyed 0.
					m_buyerReference = value;
					// Notification happens only after the wrapped record and the cache both hold
					// the new value, so listeners see a consistent state.
					PostPropertySet("BuyerReference", value);
				}
			}
		}

		/// <summary>
		/// Cache for COGSAccountReference, rebuilt from COGSAcctRecordNumber whenever it is null.
		/// </summary>
		private Sage.Zenvato.Domain.Entities.EntityReference<Account> m_cogsAccountReference;
		/// <summary>
		/// Reference to the COGS Account for this stock item
		/// </summary>
		public Sage.Zenvato.Domain.Entities.EntityReference<Account> COGSAccountReference
		{
            get
            {
				if (m_cogsAccountReference == null)
				{
					m_cogsAccountReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Account>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.COGSAcctRecordNumber));
				}
                return m_cogsAccountReference;
            }
			set
			{
				// The same read, compare, write and notify order as BuyerReference. Unlike the
				// scalar setters, a failure here is not passed through ExceptionTranslator.
				if (this.COGSAccountReference != value)
				{
					if ((value != null) && (!value.IsEmpty))
					{
						//get the COGSAcctRecordNumber out of the EntityReference
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if (null != key)
						{
							//if got a good key, get the record number and save it off
							this.MyEntity.COGSAcctRecordNumber = key.Key;
						}
						else
						{
							// Validate Entity Reference
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// A null or empty account reference clears the stored account number to 0.
						this.MyEntity.COGSAcctRecordNumber = 0;
					}

					// Caching the assigned value keeps later reads from rebuilding the reference
					// until DetachFromDataSource clears it.
					m_cogsAccountReference = value;
					PostPropertySet("COGSAccountReference", value);
				}
			}
		}

		/// <summary>
		/// The costing method used by this stock item.
		/// </summary>
		public domain.DataTypes.InventoryCostingMethod CostingMethod
		{
			get
			{
				// The wrapped record stores the costing method as an int; the cast maps it onto
				// the domain enum without checking that the number is a defined member.
				return (domain.DataTypes.InventoryCostingMethod)this.MyEntity.CostMethod;
			}
			set
			{
				try
				{
					// Reading the current value through the getter means an unchanged enum value
					// produces no write and no notification.
					if (this.CostingMethod != value)
					{
						// Convert.ToInt32 on an enum yields its underlying integer, which is the
						// form CostMethod stores.
						this.MyEntity.CostMethod = Convert.ToInt32(value);
						PostPropertySet("CostingMethod", value);
					}
				}
				catch (Exception e)
				{
					// Any failure from the wrapped entity, including one raised by
					// PostPropertySet, is rethrown as a domain exception for this entity.
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the description for purchases.
		/// </summary>
		/// <value>The description for purchases.</value>
		public string DescriptionForPurchases
		{
			get
			{
				return this.MyEntity.PurchaseDescription;
			}
			set
			{
				try
				{
					// String comparison here is ordinal and case-sensitive, so changing only the
					// letter case still counts as a change and is written and posted.
					if (this.DescriptionForPurchases != value)
					{
						this.MyEntity.PurchaseDescription = value;
						PostPropertySet("DescriptionForPurchases", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the description for sales.
		/// </summary>
		/// <value>The description for sales.</value>
		public string DescriptionForSales
		{
			get
			{
				return this.MyEntity.SalesDescription;
			}
			set
			{
				try
				{
					if (this.DescriptionForSales != value)
					{
						this.MyEntity.SalesDescription = value;
						PostPropertySet("DescriptionForSales", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}





		/// <summary>
		/// Cache for InventoryAccountReference, rebuilt from InvAcctRecordNumber whenever it is
		/// null.
		/// </summary>
		private Sage.Zenvato.Domain.Entities.EntityReference<Account> m_inventoryAccountReference;
		/// <summary>
		/// Reference to the Account for inventory for this stock item
		/// </summary>
		public Sage.Zenvato.Domain.Entities.EntityReference<Account> InventoryAccountReference
		{
            get
            {
				if (m_inventoryAccountReference == null)
				{
					m_inventoryAccountReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Account>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.InvAcctRecordNumber));
				}
                return m_inventoryAccountReference;
            }
			set
			{
				// The same pattern as the other reference setters: compare, write the int key or
				// 0, cache the value, then notify.
				if (this.InventoryAccountReference != value)
				{
					if ((value != null) && (!value.IsEmpty))
					{
						//get the InvAcctRecordNumber out of the EntityReference
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if (null != key)
						{
							//if got a good key, get the record number and save it off
							this.MyEntity.InvAcctRecordNumber = key.Key;
						}
						else
						{
							// Validate Entity Reference
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// A null or empty reference stores 0 in InvAcctRecordNumber.
						this.MyEntity.InvAcctRecordNumber = 0;
					}

					m_inventoryAccountReference = value;
					PostPropertySet("InventoryAccountReference", value);
				}
			}
		}




		/// <summary>
		/// The location or aisle this stock item is located in.
		/// </summary>
		public string Location
		{
			get
			{
				return this.MyEntity.Location;
			}
			set
			{
				try
				{
					// Location maps to a wrapped field of the same name; the property path mapping
					// and the dictionary below use the same name on both sides.
					if (this.Location != value)
					{
						this.MyEntity.Location = value;
						PostPropertySet("Location", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the master item ID.
		/// </summary>
		/// <value>The master item ID.</value>
		public string MasterItemID
		{
			get
			{
				return this.MyEntity.MasterItemID;
			}
			set
			{
				try
				{
					if (this.MasterItemID != value)
					{
						this.MyEntity.MasterItemID = value;
						PostPropertySet("MasterItemID", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}




		/// <summary>
		/// Low stock warning threshold.
		/// </summary>
		public decimal MinimumStock
		{
			get
			{
				return this.MyEntity.ReorderPoint;
			}
			set
			{
				try
				{
					// MinimumStock is stored in the wrapped ReorderPoint field; the mapping
					// methods below must keep that renaming so filters and sorts hit the right
					// field.
					if (this.MinimumStock != value)
					{
						this.MyEntity.ReorderPoint = value;
						PostPropertySet("MinimumStock", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Quantity to reorder when stock gets low.
		/// </summary>
		public decimal ReorderQuantity
		{
			get
			{
				return this.MyEntity.OrderQuantity;
			}
			set
			{
				try
				{
					// ReorderQuantity is stored in the wrapped OrderQuantity field.
					if (this.ReorderQuantity != value)
					{
						this.MyEntity.OrderQuantity = value;
						PostPropertySet("ReorderQuantity", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}


		/// <summary>
		/// Cache for SalesAccountReference, rebuilt from SaleAcctRecordNumber whenever it is null.
		/// </summary>
		private Sage.Zenvato.Domain.Entities.EntityReference<Account> m_salesAccountReference;
		/// <summary>
		/// Reference to the Sales Account for this stock item
		/// </summary>
		public override EntityReference<Account> SalesAccountReference
		{
            // This overrides the base property, so callers holding an InventoryItem reach this
            // cached version backed by SaleAcctRecordNumber.
            get
            {
				if (m_salesAccountReference == null)
				{
					m_salesAccountReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Account>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.SaleAcctRecordNumber));
				}
                return m_salesAccountReference;
            }
			set
			{
				// The same compare, write, cache and notify steps as the other reference setters.
				if (this.SalesAccountReference != value)
				{
					if ((value != null) && (!value.IsEmpty))
					{
						//get the SaleAcctRecordNumber out of the EntityReference
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if (null != key)
						{
							//if got a good key, get the record number and save it off
							this.MyEntity.SaleAcctRecordNumber = key.Key;
						}
						else
						{
							// Validate Entity Reference
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// A null or empty sales account reference clears SaleAcctRecordNumber to
						// 0.
						this.MyEntity.SaleAcctRecordNumber = 0;
					}

					m_salesAccountReference = value;
					PostPropertySet("SalesAccountReference", value);
				}
			}
		}


		/// <summary>
		/// The default unit of measure to use for stock levels,
		/// every item must have at least one unit of measure, other unit of
		/// measures are defined on the Unit Of Measure entity.
		/// </summary>
		public string StockingUM
		{
			get
			{
				return this.MyEntity.StockingUM;
			}
			set
			{
				try
				{
					// StockingUM passes straight through to the wrapped field of the same name.
					if (this.StockingUM != value)
					{
						this.MyEntity.StockingUM = value;
						PostPropertySet("StockingUM", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Flag indicating if this item commission is applied on this item.
		/// </summary>
		public bool SubjectToCommission
		{
			get
			{
				return this.MyEntity.HasCommission;
			}
			set
			{
				try
				{
					// SubjectToCommission reads and writes the wrapped HasCommission flag.
					if (this.SubjectToCommission != value)
					{
						this.MyEntity.HasCommission = value;
						PostPropertySet("SubjectToCommission", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// The universal product code to use when integrating with some scanning devices.
		/// </summary>
		public string UPC
		{
			get
			{
				return this.MyEntity.UPC_SKU;
			}
			set
			{
				try
				{
					// UPC is stored in the wrapped UPC_SKU field.
					if (this.UPC != value)
					{
						this.MyEntity.UPC_SKU = value;
						PostPropertySet("UPC", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Cache for VendorReference, rebuilt from VendorRecordNumber whenever it is null.
		/// </summary>
		private Sage.Zenvato.Domain.Entities.EntityReference<Vendor> m_vendorReference;
		/// <summary>
		/// Reference to the Vendor for this stock item
		/// </summary>
		public Sage.Zenvato.Domain.Entities.EntityReference<Vendor> VendorReference
		{
            get
            {
				if (m_vendorReference == null)
				{
					m_vendorReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Vendor>(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.VendorRecordNumber));
				}
                return m_vendorReference;
            }
			set
			{
				// The same setter pattern: a reference whose key is not KeyInfo<int> raises
				// RecordNotFoundException before anything is written.
				if (this.VendorReference != value)
				{
					if ((value != null) && (!value.IsEmpty))
					{
						//get the VendorRecordNumber out of the EntityReference
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if (null != key)
						{
							//if got a good key, get the record number and save it off
							this.MyEntity.VendorRecordNumber = key.Key;
						}
						else
						{
							// Validate Entity Reference
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// A null or empty vendor reference stores 0.
						this.MyEntity.VendorRecordNumber = 0;
					}

					// Caching the value before notifying means a handler that reads
					// VendorReference sees the newly assigned reference.
					m_vendorReference = value;
					PostPropertySet("VendorReference", value);
				}
			}
		}

		/// <summary>
		/// Weight of this item per unit of measure.  Should be in the same unit of measure as standard weights.
		/// </summary>
		public decimal Weight
		{
			get
			{
				return this.MyEntity.Weight;
			}
			set
			{
				try
				{
					// Weight passes straight through to the wrapped Weight field.
					if (this.Weight != value)
					{
						this.MyEntity.Weight = value;
						PostPropertySet("Weight", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}



		#region Overridden BaseDomainEntity Methods
		/// <summary>
		/// <see cref="Sage.Sage.DALRONO.RALNONO.Framework.DataAccess.DomainEntity.DetachFromDataSource"/>
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// Dropping every cached reference makes the next read of each reference property
			// rebuild it from the wrapped record numbers, rather than return a reference from
			// before the detach.
			this.m_buyerReference = null;
			this.m_cogsAccountReference = null;
			this.m_inventoryAccountReference = null;
			this.m_salesAccountReference = null;
			this.m_vendorReference = null;
			
			// The base detach runs after the caches are cleared.
			base.DetachFromDataSource();
		}
		#endregion Overridden BaseDomainEntity Methods

		#region Property Path Descriptor

		/// <summary>
		/// Maps a domain property name, taken from the last part of the path, to the wrapped field
		/// name used in queries. Example: "MinimumStock" becomes "ReorderPoint" and "Key" becomes
		/// "Guid"; any name not listed goes to the InventoryItem mapping.
		/// </summary>
		internal new static string MapSubStockItemPropertyPath(string propertyPath)
		{
			string wrappedPropertyPath = string.Empty;

			// Only the property name taken from the path is switched on, so the mapping is decided
			// by that name alone.
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					wrappedPropertyPath = "Guid";
					break;
				case "BuyerReference":
					wrappedPropertyPath = "EmpRecordNumber";
					break;
				case "COGSAccountReference":
					wrappedPropertyPath = "COGSAcctRecordNumber";
					break;
				case "CostingMethod":
					wrappedPropertyPath = "CostMethod";
					break;
				case "DescriptionForPurchases":
					wrappedPropertyPath = "PurchaseDescription";
					break;
				case "DescriptionForSales":
					wrappedPropertyPath = "SalesDescription";
					break;
				case "InventoryAccountReference":
					wrappedPropertyPath = "InvAcctRecordNumber";
					break;
				case "Location":
					wrappedPropertyPath = "Location";
					break;
				case "MasterItemID":
					wrappedPropertyPath = "MasterItemID";
					break;
				case "MinimumStock":
					wrappedPropertyPath = "ReorderPoint";
					break;
				case "ReorderQuantity":
					wrappedPropertyPath = "OrderQuantity";
					break;
				case "SalesAccountReference":
					wrappedPropertyPath = "SaleAcctRecordNumber";
					break;
				case "StockingUM":
					wrappedPropertyPath = "StockingUM";
					break;
				case "SubjectToCommission":
					wrappedPropertyPath = "HasCommission";
					break;
				case "UPC":
					wrappedPropertyPath = "UPC_SKU";
					break;
				case "VendorReference":
					wrappedPropertyPath = "VendorRecordNumber";
					break;
				case "Weight":
					wrappedPropertyPath = "Weight";
					break;
			

				// Names not listed here, such as properties declared on InventoryItem, are
				// resolved by the base mapping, which decides what an unknown name yields.
				default:
					// Did not match the above, so call the base one.
					wrappedPropertyPath = InventoryItem.MapInventoryItemPropertyPath(propertyPath);
					break;
			}


			return wrappedPropertyPath;
		}


		/// <summary>
		/// Converts a filter value given in domain form into the wrapped form. Reference-typed
		/// properties must be given an EntityReference of the matching type, from which the raw key
		/// is taken; other names go to the InventoryItem version.
		/// </summary>
		internal new static object TransformSubStockItemPropertyValue(string propertyPath, object value)
		{
			// The original value is the default result, so a reference whose key is not of the
			// expected type passes through unchanged rather than failing.
			object realVal = value;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

			switch (propertyName)
			{
				// The entity key is filtered on its Guid, matching the "Guid" field that Key maps
				// to.
				case "Key":
					//need to extract the enclosed value from the EntityReference<T> value.
					if (value is EntityReference<SubStockItem>)
					{
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid> keyInfo = ((EntityReference<SubStockItem>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>>();
						if (null != keyInfo)
						{
							realVal = keyInfo.Key;
						}
					}
					else
					{
						// Any value for Key that is not an EntityReference<SubStockItem>,
						// including null, is rejected with an ArgumentException naming the path.
						throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException, propertyPath));
					}
					break;
				// Example: an EntityReference<Employee> keyed 42 becomes the int 42 to compare
				// against EmpRecordNumber; passing a plain int instead throws.
				case "BuyerReference":
					{
						if (value is EntityReference<Employee>)
						{
							Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> keyInfo = ((EntityReference<Employee>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
							if (null != keyInfo)
							{
								realVal = keyInfo.Key;
							}
						}
						else
						{
							throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException, propertyPath));
						}
					}
					break;
				// The three account references share one shape: only an EntityReference<Account>
				// is accepted, and its int key becomes the filter value.
				case "COGSAccountReference":
					{
						if (value is EntityReference<Account>)
						{
							Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
							if (null != keyInfo)
							{
								realVal = keyInfo.Key;
							}
						}
						else
						{
							throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException, propertyPath));
						}
					}
					break;
				case "InventoryAccountReference":
					{
						if (value is EntityReference<Account>)
						{
							Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
							if (null != keyInfo)
							{
								realVal = keyInfo.Key;
							}
						}
						else
						{
							throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException, propertyPath));
						}
					}
					break;
				case "SalesAccountReference":
					{
						if (value is EntityReference<Account>)
						{
							Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
							if (null != keyInfo)
							{
								realVal = keyInfo.Key;
							}
						}
						else
						{
							throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException, propertyPath));
						}
					}
					break;
				// Only an EntityReference<Vendor> is accepted; its int key is compared against
				// VendorRecordNumber.
				case "VendorReference":
					{
						if (value is EntityReference<Vendor>)
						{
							Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> keyInfo = ((EntityReference<Vendor>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
							if (null != keyInfo)
							{
								realVal = keyInfo.Key;
							}
						}
						else
						{
							throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException, propertyPath));
						}
					}
					break;


				// Scalar properties such as Location or Weight are not listed here, so their
				// values are handled by the InventoryItem version.
				default:
					// Did not match the above, call the base one
					realVal = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
					break;
			}

			return realVal;
		}

		/// <summary>
		/// Each property declared here needs no rewriting of its filter, so the expression is
		/// returned as given; the field renaming is done separately by MapSubStockItemPropertyPath.
		/// </summary>
		internal new static FilterExpression TranslateSubStockItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			FilterExpression bllFilterExpression = null;

			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					bllFilterExpression = propExpr;
					break;
				case "BuyerReference":
					bllFilterExpression = propExpr;
					break;
				case "COGSAccountReference":
					bllFilterExpression = propExpr;
					break;
				case "CostingMethod":
					bllFilterExpression = propExpr;
					break;
				case "DescriptionForPurchases":
					bllFilterExpression = propExpr;
					break;
				case "DescriptionForSales":
					bllFilterExpression = propExpr;
					break;
				case "InventoryAccountReference":
					bllFilterExpression = propExpr;
					break;
				case "Location":
					bllFilterExpression = propExpr;
					break;
				case "MasterItemID":
					bllFilterExpression = propExpr;
					break;
				case "MinimumStock":
					bllFilterExpression = propExpr;
					break;
				case "ReorderQuantity":
					bllFilterExpression = propExpr;
					break;
				case "SalesAccountReference":
					bllFilterExpression = propExpr;
					break;
				case "StockingUM":
					bllFilterExpression = propExpr;
					break;
				case "SubjectToCommission":
					bllFilterExpression = propExpr;
					break;
				case "UPC":
					bllFilterExpression = propExpr;
					break;
				case "VendorReference":
					bllFilterExpression = propExpr;
					break;
				case "Weight":
					bllFilterExpression = propExpr;
					break;

				// Properties not declared in this class are translated by the InventoryItem
				// version.
				default:
					// Did not match the above, so call the base one.
					bllFilterExpression = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
					break;
			}

			return bllFilterExpression;
		}

		/// <summary>
		/// Builds a one-field sort on the already mapped business-logic path. Every property
		/// declared here gets the same ascending or descending sort; the switch only decides
		/// whether this class or InventoryItem handles the name.
		/// </summary>
		internal new static SortExpression TranslateSubStockItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression SortExpression = null;

			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				// The sort direction comes solely from isAscending, and the field comes from
				// bllPropertyPath, not from the domain name.
				case "Key":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "BuyerReference":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "COGSAccountReference":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "CostingMethod":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "DescriptionForPurchases":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "DescriptionForSales":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "InventoryAccountReference":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "Location":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "MasterItemID":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "MinimumStock":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "ReorderQuantity":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "SalesAccountReference":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "StockingUM":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "SubjectToCommission":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "UPC":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "VendorReference":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "Weight":
					if (isAscending)
					{
						SortExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						SortExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;


				// Names not declared here are sorted by the InventoryItem version, which also
				// receives both paths.
				default:
					// Did not match the above, so call the base one.
					SortExpression = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}

			return SortExpression;
		}

		/// <summary>
		/// Reverse mapping from a wrapped field name to a domain property name. The dictionary is
		/// keyed by wrapped name, so "ReorderPoint" returns "MinimumStock"; a name it lacks is
		/// resolved by the base class.
		/// </summary>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string property = string.Empty;

			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
			{
				// TryGetValue sets property to null on a miss, so the base result always replaces
				// it.
				property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			return property;
		}


		/// <summary>
		/// Checks domain names, not wrapped names: ContainsValue searches the right-hand side of
		/// the dictionary, and InventoryItem is asked for anything else, including "Key", which is
		/// not in the dictionary.
		/// </summary>
		internal static bool DoesSubStockItemPropertyExist(string propertyName)
		{
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
			InventoryItem.DoesInventoryItemPropertyExist(propertyName);
		}

		#endregion

		/// <summary>
		/// Keyed by wrapped field name with the domain property name as value, 16 pairs in all. It
		/// must agree with MapSubStockItemPropertyPath, since GetPropertyFromWrappedProperty and
		/// DoesSubStockItemPropertyExist rely on these pairs.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> s_propertyToWrappedPropertyList =
			new System.Collections.Generic.Dictionary<string, string>()
			{
				{"EmpRecordNumber", "BuyerReference"}
				,{"COGSAcctRecordNumber", "COGSAccountReference"}
				,{"CostMethod", "CostingMethod"}
				,{"PurchaseDescription", "DescriptionForPurchases"}
				,{"SalesDescription", "DescriptionForSales"}
				,{"InvAcctRecordNumber", "InventoryAccountReference"}
				,{"Location", "Location"}
				,{"MasterItemID", "MasterItemID"}
				,{"ReorderPoint", "MinimumStock"}
				,{"OrderQuantity", "ReorderQuantity"}
				,{"SaleAcctRecordNumber", "SalesAccountReference"}
				,{"StockingUM", "StockingUM"}
				,{"HasCommission", "SubjectToCommission"}
				,{"UPC_SKU", "UPC"}
				,{"VendorRecordNumber", "VendorReference"}
				,{"Weight", "Weight"}
			};

	}
}
