#region Using directives

using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Zenvato = Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;

#endregion

namespace Sage.Zenvato.Domain.Entities
{
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes( Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof( Zenvato.BusinessLogic.InventoryItem ) )]
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes( Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof( SerializedStockItemFactory ) )]
	public class SerializedStockItem : InventoryItem
	{
		#region Construction

		/// <summary>
		/// Create an instance of a SerializedStockItem object given a zenvatoEntity
		/// </summary>
		/// <param name="owningContext">CompanyContext of the company to which the SerializedStockItem object belongs</param>
		/// <param name="zenvatoEntity">InventoryItem zenvato pntity</param>
		internal SerializedStockItem( CompanyContext owningContext, Zenvato.BusinessLogic.InventoryItem zenvatoEntity )
			: base( owningContext, zenvatoEntity )
		{}

		#endregion

		#region Reference Methods

		/// <summary>
		/// Retrieve the key of this item.
		/// </summary>
		/// <returns>The key of the item</returns>
		public EntityReference<SerializedStockItem> Key
		{
			// KeyAsBaseType is expected to hold the reference built by
			// GenerateKeyFromWrappedEntity, so this cast succeeds only while that override creates
			// an EntityReference<SerializedStockItem>.
			get { return (EntityReference<SerializedStockItem>)KeyAsBaseType; }
		}

		/// <summary>
		/// Get the key from the wrapped Entity
		/// </summary>
		/// <returns>An updated key</returns>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			// The key is built from the record's own keys. Filters on "Key" map to "Guid" and pull
			// a KeyInfo<Guid> out of the reference, so both sides must agree on that key shape.
			return EntityReference.Create<SerializedStockItem>( WrappedEntity.GetKeys() );
		}
		#endregion

		#region Zenvato Entity Related
		/// <summary>
		/// The zenvato entity that owns all of the data
		/// </summary>
		/// <returns>The zenvato InventoryItem entity</returns>
		internal new Zenvato.BusinessLogic.InventoryItem MyEntity
		{
			// This hides the base MyEntity with the narrower record type, so code in this class
			// can reach the record's fields without casting each time.
			get { return (Zenvato.BusinessLogic.InventoryItem)WrappedEntity; }
		}
		#endregion
		#region Public Methods
		#region Buyer
		/// <summary>
		/// This is a cached view of EmpRecordNumber. It is built on first read and cleared by
		/// DetachFromDataSource. Any code that writes EmpRecordNumber directly leaves this cache
		/// stale.
		/// </summary>
		private EntityReference<Employee> m_buyerReference;
		public EntityReference<Employee> BuyerReference
		{
			get
			{
				if ( null == m_buyerReference )
				{
					// A record number of 0 still yields a reference here; 0 is also what the
					// setter stores when the buyer is cleared.
					m_buyerReference = EntityReference.Create<Employee>( new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>( MyEntity.EmpRecordNumber ) );
				}
                
				return m_buyerReference;
			}
			set
			{

				// When the value equals the cache, nothing is written and no PostPropertySet
				// notification is raised.
				if ( BuyerReference != value )
				{
					// If there was a value passed in
					if ( ( null != value ) && !value.IsEmpty )
					{
						// Ensure it is of correct type
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

						// A reference whose key is not an int KeyInfo is rejected before the
						// record changes, so the record and the cache stay as they were.
						if ( null != key )
						{
							MyEntity.EmpRecordNumber = key.Key;
						}
						else
						{
							//Indicating the object is not found
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException( value.ToString(), "" );
						}
					}
					else
					{
						// There was not a value passed in.  Clear it out
						// of the underlying data source.
						MyEntity.EmpRecordNumber = 0;
					}

					// The cache is updated only after the record write has succeeded. After a
					// clear it may hold null or an empty reference; the next read then rebuilds it
					// from the stored 0 only if it holds null.
					m_buyerReference = value;
					// Unlike the plain properties, this setter has no try/catch, so
					// RecordNotFoundException reaches the caller untranslated.
					PostPropertySet( "BuyerReference", value );
				}
			}
		}
		#endregion
		#region COGS Account Reference
		/// <summary>
		/// This follows the same caching rules as the buyer reference, backed by
		/// COGSAcctRecordNumber.
		/// </summary>
		private EntityReference<Account> m_cogsAccountReference;
		public EntityReference<Account> COGSAccountReference
		{
			get
			{
				if ( null == m_cogsAccountReference )
				{
					// Account record number 0 means no COGS account; the setter writes 0 for a
					// null or empty reference.
					m_cogsAccountReference = EntityReference.Create<Account>( new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>( MyEntity.COGSAcctRecordNumber ) );
				}
                
				return m_cogsAccountReference;
			}
			set
			{

				// If a lookup fails below, the throw leaves both the record and this cache
				// untouched.
				if ( COGSAccountReference != value )
				{
					// If there was a value passed in
					if ( ( null != value ) && !value.IsEmpty )
					{
						// Ensure it is of correct type
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

						if ( null != key )
						{
							MyEntity.COGSAcctRecordNumber = key.Key;
						}
						else
						{
							//Indicating the object is not found
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException( value.ToString(), "" );
						}
					}
					else
					{
						// There was not a value passed in.  Clear it out
						// of the underlying data source.
						MyEntity.COGSAcctRecordNumber = 0;
					}

					m_cogsAccountReference = value;
					PostPropertySet( "COGSAccountReference", value );
				}
			}
		}
		#endregion
		#region Costing Method
		/// <summary>
		/// The enum and CostMethod must keep matching numbers. The getter casts the stored int
		/// directly, so an unknown stored number comes back as an undefined enum value rather than
		/// an error.
		/// </summary>
		public InventoryCostingMethod CostingMethod
		{
			get
			{
				// Every read goes to the record; there is no cache to reset for this property.
				return (InventoryCostingMethod)MyEntity.CostMethod;
			}
			set
			{
				try
				{


					// The comparison reads through the getter, so the current stored value is what
					// gets compared, not a cached one.
					if ( CostingMethod != value )
					{
						// Convert.ToInt32 on an enum yields its underlying number, which is the
						// form the record stores.
						MyEntity.CostMethod = Convert.ToInt32( value );

						PostPropertySet( "CostingMethod", value );
					}
				}
				catch ( Exception ex )
				{
					// Any failure in the write or the notification is rethrown in its domain form.
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Description for Purchases
		/// <summary>
		/// This is a pass-through to PurchaseDescription. Null and empty strings are stored as
		/// given; no trimming or length check happens here.
		/// </summary>
		public string DescriptionForPurchases
		{
			get
			{
				return MyEntity.PurchaseDescription;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( DescriptionForPurchases != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.PurchaseDescription = value;

						PostPropertySet( "DescriptionForPurchases", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Description for Sales
		public string DescriptionForSales
		{
			get
			{
				return MyEntity.SalesDescription;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( DescriptionForSales != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.SalesDescription = value;

						PostPropertySet( "DescriptionForSales", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Inventory Account Reference
		/// <summary>
		/// This follows the same caching rules as the buyer reference, backed by
		/// InvAcctRecordNumber.
		/// </summary>
		private EntityReference<Account> m_inventoryAccountReference;
		public EntityReference<Account> InventoryAccountReference
		{
			get
			{
				if ( null == m_inventoryAccountReference )
				{
					m_inventoryAccountReference = EntityReference.Create<Account>( new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>( MyEntity.InvAcctRecordNumber ) );
				}
                
				return m_inventoryAccountReference;
			}
			set
			{

				// The setter writes the record first, then the cache, then notifies. Reordering
				// these would let listeners see the old number.
				if ( InventoryAccountReference != value )
				{
					// If there was a value passed in
					if ( ( null != value ) && !value.IsEmpty )
					{
						// Ensure it is of correct type
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

						if ( null != key )
						{
							MyEntity.InvAcctRecordNumber = key.Key;
						}
						else
						{
							//Indicating the object is not found
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException( value.ToString(), "" );
						}
					}
					else
					{
						// There was not a value passed in.  Clear it out
						// of the underlying data source.
						MyEntity.InvAcctRecordNumber = 0;
					}

					m_inventoryAccountReference = value;
					PostPropertySet( "InventoryAccountReference", value );
				}
			}
		}
		#endregion
		#region Location
		public string Location
		{
			get
			{
				return MyEntity.Location;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( Location != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.Location = value;

						PostPropertySet( "Location", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Minimum Stock
		/// <summary>
		/// The domain name differs from the stored field; MinimumStock is the record's
		/// ReorderPoint. The mapping table and the path switch below must keep the same pairing.
		/// </summary>
		public decimal MinimumStock
		{
			get
			{
				return MyEntity.ReorderPoint;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( MinimumStock != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.ReorderPoint = value;

						PostPropertySet( "MinimumStock", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Reorder Quantity
		/// <summary>
		/// ReorderQuantity is stored as OrderQuantity. No range check happens here, so zero or
		/// negative values go to the record as given.
		/// </summary>
		public decimal ReorderQuantity
		{
			get
			{
				return MyEntity.OrderQuantity;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( ReorderQuantity != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.OrderQuantity = value;

						PostPropertySet( "ReorderQuantity", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Sales Account Reference
		/// <summary>
		/// This overrides the base sales account reference, so base code reading
		/// SalesAccountReference sees this cache backed by SaleAcctRecordNumber.
		/// </summary>
		private EntityReference<Account> m_salesAccountReference;
		public override EntityReference<Account> SalesAccountReference
		{
			get
			{
				if ( null == m_salesAccountReference )
				{
					m_salesAccountReference = EntityReference.Create<Account>( new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>( MyEntity.SaleAcctRecordNumber ) );
				}
                
				return m_salesAccountReference;
			}
			set
			{

				// The same clear-to-0 and throw-on-wrong-key rules as the other references apply
				// here.
				if ( SalesAccountReference != value )
				{
					// If there was a value passed in
					if ( ( null != value ) && !value.IsEmpty )
					{
						// Ensure it is of correct type
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

						if ( null != key )
						{
							MyEntity.SaleAcctRecordNumber = key.Key;
						}
						else
						{
							//Indicating the object is not found
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException( value.ToString(), "" );
						}
					}
					else
					{
						// There was not a value passed in.  Clear it out
						// of the underlying data source.
						MyEntity.SaleAcctRecordNumber = 0;
					}

					m_salesAccountReference = value;
					PostPropertySet( "SalesAccountReference", value );
				}
			}
		}
		#endregion
		#region Stocking UM
		/// <summary>
		/// The unit text is stored exactly as given.
		/// </summary>
		public string StockingUM
		{
			get
			{
				return MyEntity.StockingUM;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( StockingUM != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.StockingUM = value;

						PostPropertySet( "StockingUM", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Subject to Commission
		/// <summary>
		/// This maps to HasCommission; the setter raises no notification when the flag is
		/// unchanged.
		/// </summary>
		public bool SubjectToCommission
		{
			get
			{
				return MyEntity.HasCommission;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( SubjectToCommission != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.HasCommission = value;

						PostPropertySet( "SubjectToCommission", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region UPC
		/// <summary>
		/// UPC is stored in UPC_SKU; the domain name and the field name differ.
		/// </summary>
		public string UPC
		{
			get
			{
				return MyEntity.UPC_SKU;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( UPC != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.UPC_SKU = value;

						PostPropertySet( "UPC", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#region Vendor
		/// <summary>
		/// This follows the same caching rules as the buyer reference, backed by
		/// VendorRecordNumber.
		/// </summary>
		private EntityReference<Vendor> m_vendorReference;
		public EntityReference<Vendor> VendorReference
		{
			get
			{
				if ( null == m_vendorReference )
				{
					m_vendorReference = EntityReference.Create<Vendor>( new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>( MyEntity.VendorRecordNumber ) );
				}
                
				return m_vendorReference;
			}
			set
			{

				if ( VendorReference != value )
				{
					// If there was a value passed in
					if ( ( null != value ) && !value.IsEmpty )
					{
						// Ensure it is of correct type
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

						if ( null != key )
						{
							MyEntity.VendorRecordNumber = key.Key;
						}
						else
						{
							//Indicating the object is not found
							throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException( value.ToString(), "" );
						}
					}
					else
					{
						// There was not a value passed in.  Clear it out
						// of the underlying data source.
						MyEntity.VendorRecordNumber = 0;
					}

					m_vendorReference = value;
					PostPropertySet( "VendorReference", value );
				}
			}
		}
		#endregion
		#region Weight
		/// <summary>
		/// Weight is stored without unit conversion or a range check.
		/// </summary>
		public decimal Weight
		{
			get
			{
				return MyEntity.Weight;
			}
			set
			{
				try
				{
					// Check that the value passed to set is not the current value 
					if ( Weight != value )
					{
						// do not set the underlying entity's value if it is the same.
						// This prevents unnecesary work (like io) from occurring
						MyEntity.Weight = value;

						PostPropertySet( "Weight", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}
		#endregion
		#endregion

		#region Detachment
		/// <summary>
		/// Recover the memory associated with the cached property
		/// references
		/// </summary>
		protected override void DetachFromDataSource( )
		{
			// The cached references are dropped before the base detaches, so a later read rebuilds
			// them from whatever record is current instead of keeping stale keys.
			m_buyerReference = null;
			m_cogsAccountReference = null;
			m_inventoryAccountReference = null;
			m_salesAccountReference = null;
			m_vendorReference = null;
			base.DetachFromDataSource();
		}
		#endregion

		#region Property/Filter Expression support
		/// <summary>
		/// Transform a zenvato specific path into a domain specific property path.
		/// </summary>
		/// <param name="propertyPath">The zenvato path</param>
		/// <returns>The domain path</returns>
		internal static string MapSerializedStockItemPropertyPath( string propertyPath )
		{
			// Names handled neither here nor by InventoryItem end up with whatever the base
			// mapping returns.
			string mappedPropertyPath = string.Empty;

			switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath ) )
			{
				// "Key" maps to the record's "Guid" field, matching the Guid key pulled out in
				// TransformSerializedStockItemPropertyValue.
				case "Key":
					mappedPropertyPath = "Guid";
					break;

				case "BuyerReference":
					mappedPropertyPath = "EmpRecordNumber";
					break;

				case "COGSAccountReference":
					mappedPropertyPath = "COGSAcctRecordNumber";
					break;

				case "CostingMethod":
					mappedPropertyPath = "CostMethod";
					break;

				case "DescriptionForPurchases":
					mappedPropertyPath = "PurchaseDescription";
					break;

				case "DescriptionForSales":
					mappedPropertyPath = "SalesDescription";
					break;

				case "InventoryAccountReference":
					mappedPropertyPath = "InvAcctRecordNumber";
					break;

				case "Location":
					mappedPropertyPath = "Location";
					break;

				case "MinimumStock":
					mappedPropertyPath = "ReorderPoint";
					break;

				case "ReorderQuantity":
					mappedPropertyPath = "OrderQuantity";
					break;

				case "SalesAccountReference":
					mappedPropertyPath = "SaleAcctRecordNumber";
					break;

				case "StockingUM":
					mappedPropertyPath = "StockingUM";
					break;

				case "SubjectToCommission":
					mappedPropertyPath = "HasCommission";
					break;

				case "UPC":
					mappedPropertyPath = "UPC_SKU";
					break;

				case "VendorReference":
					mappedPropertyPath = "VendorRecordNumber";
					break;

				case "Weight":
					mappedPropertyPath = "Weight";
					break;

				default:
					// Unknown names fall through to the base inventory item mapping, so this
					// switch lists only the names this subclass adds or overrides.
					mappedPropertyPath = InventoryItem.MapInventoryItemPropertyPath( propertyPath );
					break;
			}
			return mappedPropertyPath;
		}

		/// <summary>
		/// Transform the value of the specified property if required.
		/// </summary>
		/// <remarks>
		///	Transformation of the property value is required when a cross-domain expression
		///	is constructed that filters on EntityReference properties.
		/// </remarks>
		/// <param name="propertyPath">The domain path describing the property</param>
		/// <param name="value">The value to transform</param>
		/// <returns>The transformed object</returns>
		internal static object TransformSerializedStockItemPropertyValue( string propertyPath, object value )
		{
			// Non-reference properties, and references whose key is not of the expected type, pass
			// through unchanged.
			object translation = value;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath );

			switch ( propertyName )
			{
				case "Key":
					// Filters on a reference property must supply an EntityReference, because the
					// record stores only the raw key. For example, a buyer reference with key 42
					// becomes the int 42 compared against EmpRecordNumber.
					if ( value is EntityReference<SerializedStockItem> )
					{
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid> key = ( (EntityReference<SerializedStockItem>)value ).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>>();
						// When the key is not a Guid KeyInfo, translation keeps the original reference
						// object rather than throwing.
						if ( null != key )
						{
							translation = key.Key;
						}
					}
					else
					{
						throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
					}
					break;

				case "BuyerReference":
					if ( value is EntityReference<Employee> )
					{
						// The int key is compared against EmpRecordNumber. A cleared buyer is
						// stored as 0, so filtering for "no buyer" needs a key of 0.
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = ( (EntityReference<Employee>)value ).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if ( null != key )
						{
							translation = key.Key;
						}
					}
					else
					{
						throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
					}
					break;

				case "COGSAccountReference":
					if ( value is EntityReference<Account> )
					{
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = ( (EntityReference<Account>)value ).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if ( null != key )
						{
							translation = key.Key;
						}
					}
					else
					{
						throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
					}
					break;

				case "InventoryAccountReference":
					if ( value is EntityReference<Account> )
					{
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = ( (EntityReference<Account>)value ).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if ( null != key )
						{
							translation = key.Key;
						}
					}
					else
					{
						throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
					}
					break;

				case "SalesAccountReference":
					if ( value is EntityReference<Account> )
					{
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = ( (EntityReference<Account>)value ).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if ( null != key )
						{
							translation = key.Key;
						}
					}
					else
					{
						throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
					}
					break;

				case "VendorReference":
					if ( value is EntityReference<Vendor> )
					{
						Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> key = ( (EntityReference<Vendor>)value ).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
						if ( null != key )
						{
							translation = key.Key;
						}
					}
					else
					{
						throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
					}
					break;

				default:
					// The base handles any reference properties it declares; names unknown to both
					// are expected to come back unchanged from there.
					translation = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value);
					break;
			}

			return translation;
		}

		/// <summary>
		/// Modify the filter expression to utilize zenvato specific constructs.
		/// </summary>
		/// <param name="propExpr">The expression to modify</param>
		/// <param name="propertyPath">The derived PropertyFilterExpression.PropertyPath</param>
		/// <returns>The modified PropertyFilterExpression</returns>
		internal static FilterExpression TranslateSerializedStockItemPropertyFilterExpression( PropertyFilterExpression propExpr, string propertyPath )
		{
			// Every property of this class needs no rewriting; only names it does not know are
			// sent to the base.
			FilterExpression derivedExpression = null;

			switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath ) )
			{
				case "Key":
					derivedExpression = propExpr;
					break;

				case "BuyerReference":
				case "COGSAccountReference":
				case "CostingMethod":
				case "DescriptionForPurchases":
				case "DescriptionForSales":
				case "InventoryAccountReference":
				case "Location":
				case "MinimumStock":
				case "ReorderQuantity":
				case "SalesAccountReference":
				case "StockingUM":
				case "SubjectToCommission":
				case "UPC":
				case "VendorReference":
				case "Weight":
					derivedExpression = propExpr;
					break;

				default:
					derivedExpression = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
					break;

			}
			return derivedExpression;
		}

		/// <summary>
		/// Translate the domain's sorter into one that is applicable for zenvato
		/// </summary>
		/// <param name="domainPropertyPath">The domain specific property path (unmapped)</param>
		/// <param name="bllPropertyPath">The zenvato specific property path (presumably mapped already)</param>
		/// <param name="isAscending">Sort direction</param>
		/// <returns>The sorter</returns>
		internal static SortExpression TranslateSerializedStockItemSorter( string domainPropertyPath, string bllPropertyPath, bool isAscending )
		{
			SortExpression derivedExpression = null;

			// The switch uses the unmapped domain name, while the sort itself uses
			// bllPropertyPath, which the caller is expected to have mapped already.
			switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( domainPropertyPath ) )
			{
				case "Key":
					if ( isAscending )
					{
						derivedExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						derivedExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;

				case "BuyerReference":
				case "COGSAccountReference":
				case "CostingMethod":
				case "DescriptionForPurchases":
				case "DescriptionForSales":
				case "InventoryAccountReference":
				case "Location":
				case "MinimumStock":
				case "ReorderQuantity":
				case "SalesAccountReference":
				case "StockingUM":
				case "SubjectToCommission":
				case "UPC":
				case "VendorReference":
				case "Weight":
					if ( isAscending )
					{
						derivedExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						derivedExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;

				default:
					derivedExpression = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}
			return derivedExpression;
		}

		#endregion

		#region Entity Methods
		/// <summary>
		/// Extend the translation of properties between the supporting sdk and this domain entity
		/// </summary>
		/// <param name="wrappedPropertyName">The name of the underlying supporting sdk wrapped property.</param>
		/// <returns>The corresponding property name of this domain entity</returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			// The lookup goes from stored field name to domain name. Fields this class does not
			// list fall back to the base mapping.
			string propertyName = string.Empty;

			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
			{
				propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			return propertyName;
		}

		/// <summary>
		/// Determine if a property exist on the SerializedStockItem domain entity
		/// </summary>
		/// <param name="propertyName">Name of the property to check for existance</param>
		/// <returns>True if found, otherwise false.</returns>
		internal static bool DoesSerializedStockItemPropertyExist(string propertyName)
		{
			// This checks the values, which are domain names, not the keys. Passing a stored field
			// name such as "ReorderPoint" finds nothing here.
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
				InventoryItem.DoesInventoryItemPropertyExist(propertyName);
		}

		/// <summary>
		/// Keys are stored field names and values are domain property names. Each pair must match
		/// the switch in MapSerializedStockItemPropertyPath, and duplicate keys would make this
		/// initializer throw when the type is first used.
		/// </summary>
		private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
		{
			{ "EmpRecordNumber", "BuyerReference" },
			{ "COGSAcctRecordNumber", "COGSAccountReference" },
			{ "CostMethod", "CostingMethod" },
			{ "PurchaseDescription", "DescriptionForPurchases" },
			{ "SalesDescription", "DescriptionForSales" },
			{ "InvAcctRecordNumber", "InventoryAccountReference" },
			{ "Location", "Location" },
			{ "ReorderPoint", "MinimumStock" },
			{ "OrderQuantity", "ReorderQuantity" },
			{ "SaleAcctRecordNumber", "SalesAccountReference" },
			{ "StockingUM", "StockingUM" },
			{ "HasCommission", "SubjectToCommission" },
			{ "UPC_SKU", "UPC" },
			{ "VendorRecordNumber", "VendorReference" },
			{ "Weight", "Weight" }
		};

		#endregion
	}
}
