using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using ACSCommon=Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Domain = Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Factories;
using Sage.Collaboration.Common;
using Sage.Collaboration;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// The SerializedAssemblyItem class represents an inventory item that has a UPC identifier, unit of measure, and cost managed through one of the
	/// currently supported costing methods.
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.SerializedAssemblyItemFactory))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
	public class SerializedAssemblyItem : InventoryItem
	{

		#region Properties

		private EntityReference<Employee> m_buyerReference;
		private EntityReference<Account> m_cogsAccountReference;
		private EntityReference<Account> m_inventoryAccountReference;
		private EntityReference<Account> m_salesAccountReference;
		private EntityReference<Vendor> m_vendorReference;

        /// <summary>
        /// Maps each wrapped record field to the domain property that exposes it, used to turn a
        /// changed stored field back into a domain property name. Each entry must stay in step with
        /// the matching case in MapSerializedAssemblyItemPropertyPath, which maps the other way.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
            new Dictionary<string, string>()
            {
				  {"EmpRecordNumber", "BuyerReference"},
				  {"COGSAcctRecordNumber", "COGSAccountReference"},
				  {"CostMethod", "CostingMethod"},
				  {"PurchaseDescription", "DescriptionForPurchases"},
				  {"SalesDescription", "DescriptionForSales"},
				  {"InvAcctRecordNumber", "InventoryAccountReference"},
				  {"Location", "Location"},
				  {"ReorderPoint", "MinimumStock"},
				  {"OrderQuantity", "ReorderQuantity"},
				  {"SaleAcctRecordNumber", "SalesAccountReference"},
				  {"StockingUM", "StockingUM"},
				  {"HasCommission", "SubjectToCommission"},
				  {"UPC_SKU", "UPC"},
				  {"VendorRecordNumber", "VendorReference"},
				  {"Weight", "Weight"}

            };

        /// <summary>
        /// The Key property returns the key of the object.
        /// </summary>
        /// <value>
        /// Type:  Sage.Sage.DALRONO.RALNONO.Framework.EntityReference{SerializedAssemblyItem}\n
        /// The value of the Key property is of type EntityReference{SerializedAssemblyItem}.
        /// </value>
        public EntityReference<SerializedAssemblyItem> Key
        {
           // The base key is cast to the typed reference; GenerateKeyFromWrappedEntity builds it
           // as a SerializedAssemblyItem reference.
           get
               	{ return (EntityReference<SerializedAssemblyItem>) KeyAsBaseType; }
        }

		/// <summary>
		/// Wraps the Key property so that Key is available as an object instead of a generic.
		/// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        	// For the wrapped entity generate a new Key based on the underlying business object's key.
        	{ return EntityReference.Create<SerializedAssemblyItem>(this.WrappedEntity.GetKeys()); }

		/// <summary>
		/// Internal type for the associated entity
		/// </summary>
		internal Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
		{
			get { return (Sage.Zenvato.BusinessLogic.InventoryItem) this.WrappedEntity; }
		}

		/// <summary>
		/// The BuyerReference identifies the buyer who is responsible for purchasing the item.
		/// </summary>
		/// <value>
		/// Type:  Sage.Sage.DALRONO.RALNONO.Framework.EntityReference{Employee}\n
		/// </value>
		public EntityReference<Employee> BuyerReference
		{
			get
			{
				// Lazy load related reference
				if (m_buyerReference == null)
					m_buyerReference = EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));
				return m_buyerReference;
			}
			set
			{
				// Compares references, not keys, so assigning a new but equal reference still
				// writes the record number and raises the property-set event.
				if (BuyerReference != value)
				{
					// Update the underlying entity.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> e = value.GetKey<KeyInfo<int>>();
						// A reference whose key is not an integer key cannot be stored in the
						// record-number field, so it is reported as not found instead of being
						// silently dropped.
						if (e != null)
							MyEntity.EmpRecordNumber = e.Key;
						else
							throw new RecordNotFoundException(value.ToString(), "");
					}
					else
					{
						MyEntity.EmpRecordNumber = 0;
					}
					// The cache is updated only after the stored field has been written, so a
					// thrown lookup failure leaves both the cache and the record unchanged.
					m_buyerReference = value;
					PostPropertySet("BuyerReference", value);
				}
			}
		}

		/// <summary>
		/// A reference to an Account object, that is used to distribute cost of goods sold to this account.
		/// </summary>
		/// <value>
		/// Type:  Sage.Sage.DALRONO.RALNONO.Framework.EntityReference{Account}\n
		/// </value>
		public EntityReference<Account> COGSAccountReference
		{
			get
			{
				// Lazy load related reference
				if (m_cogsAccountReference == null)
					m_cogsAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.COGSAcctRecordNumber));
				return m_cogsAccountReference;
			}
			set
			{
				// Same rules as BuyerReference: null or empty stores zero, a non-integer key
				// throws, and the cache is replaced only after the record is written.
				if (COGSAccountReference != value)
				{
					// Update the underlying entity.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> e = value.GetKey<KeyInfo<int>>();
						if (e != null)
							MyEntity.COGSAcctRecordNumber = e.Key;
						else
							throw new RecordNotFoundException(value.ToString(), "");
					}
					else
					{
						MyEntity.COGSAcctRecordNumber = 0;
					}
					m_cogsAccountReference = value;
					PostPropertySet("COGSAccountReference", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the costing method for the item. For more information about inventory costing methods, see
		/// <see cref="T:Sage.Zenvato.Domain.DataTypes.InventoryCostingMethod"/>.
		/// </summary>
		/// <value>
		/// Type:  Sage.Zenvato.Domain.DataTypes.InventoryCostingMethod\n
		/// </value>
		public Domain.DataTypes.InventoryCostingMethod CostingMethod
		{
			get
				{ return (Domain.DataTypes.InventoryCostingMethod) MyEntity.CostMethod; }

			set
			{
                try
                {
					// Only a real change is written and tracked, so setting the current value
					// raises no property-set event; any failure while writing is rethrown as a
					// domain exception.
					if(this.CostingMethod != value)
					{
						// Update the underlying entity.
						MyEntity.CostMethod = Convert.ToInt32(value);
						// Track the property set event
						PostPropertySet("CostingMethod", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// DescriptionForPurchases is the item's description used when ordering an item.
		/// </summary>
		/// <value>
		/// Type: String\n
		/// </value>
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
					// Strings are compared by value, so assigning an equal string, or null over
					// null, records no change.
					if(this.DescriptionForPurchases != value)
					{
						// Update the underlying entity.
						MyEntity.PurchaseDescription = value;
						// Track the property set event
						PostPropertySet("DescriptionForPurchases", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// DescriptionForSales is the item's description for making sales.
		/// </summary>
		/// <value>
		/// Type: String\n
		/// </value>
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
					if(this.DescriptionForSales != value)
					{
						// Update the underlying entity.
						MyEntity.SalesDescription = value;
						// Track the property set event
						PostPropertySet("DescriptionForSales", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// A reference to an Account object that tracks inventory distribution for this item.
		/// </summary>
		/// <value>
		/// Type:  Sage.Sage.DALRONO.RALNONO.Framework.EntityReference{Account}\n
		/// </value>
		public EntityReference<Account> InventoryAccountReference
		{
			get
			{
				// Lazy load related reference
				if (m_inventoryAccountReference == null)
					m_inventoryAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.InvAcctRecordNumber));
				return m_inventoryAccountReference;
			}
			set
			{
				// Same rules as BuyerReference, applied to the inventory account record number.
				if (InventoryAccountReference != value)
				{
					// Update the underlying entity.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> e = value.GetKey<KeyInfo<int>>();
						if (e != null)
							MyEntity.InvAcctRecordNumber = e.Key;
						else
							throw new RecordNotFoundException(value.ToString(), "");
					}
					else
					{
						MyEntity.InvAcctRecordNumber = 0;
					}
					m_inventoryAccountReference = value;
					PostPropertySet("InventoryAccountReference", value);
				}
			}
		}

		/// <summary>
		/// Location is a user-defined identifier of the place where the inventory item is stored.
		/// </summary>
		/// <value>
		/// Type: String\n
		/// </value>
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
					if(this.Location != value)
					{
						// Update the underlying entity.
						MyEntity.Location = value;
						// Track the property set event
						PostPropertySet("Location", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// MinimumStock is the minimum required quantity to maintain a safe supply of the item.
		/// </summary>
		/// <value>
		/// Type: Decimal\n
		/// </value>
		public decimal MinimumStock
		{
			get
				{ return MyEntity.ReorderPoint; }
			set
			{
                try
                {
					if(this.MinimumStock != value)
					{
						// Update the underlying entity.
						MyEntity.ReorderPoint = value;
						// Track the property set event
						PostPropertySet("MinimumStock", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// ReorderQuantity is the quantity to order each time the item is reordered.
		/// </summary>
		/// <value>
		/// Type: Decimal\n
		/// </value>
		public decimal ReorderQuantity
		{
			get
				{ return MyEntity.OrderQuantity; }
			set
			{
                try
                {
					if(this.ReorderQuantity != value)
					{
						// Update the underlying entity.
						MyEntity.OrderQuantity = value;
						// Track the property set event
						PostPropertySet("ReorderQuantity", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// A reference to the Account that is used to track sales distribution for this item.
		/// </summary>
		/// <value>
		/// Type:  Sage.Sage.DALRONO.RALNONO.Framework.EntityReference{Account}\n
		/// </value>
		public override EntityReference<Account> SalesAccountReference
		{
			get
			{
				// Lazy load related reference
				if (m_salesAccountReference == null)
					m_salesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.SaleAcctRecordNumber));
				return m_salesAccountReference;
			}
			set
			{
				// Same rules as BuyerReference, applied to the sales account record number.
				if (SalesAccountReference != value)
				{
					// Update the underlying entity.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> e = value.GetKey<KeyInfo<int>>();
						if (e != null)
							MyEntity.SaleAcctRecordNumber = e.Key;
						else
							throw new RecordNotFoundException(value.ToString(), "");
					}
					else
					{
						MyEntity.SaleAcctRecordNumber = 0;
					}
					m_salesAccountReference = value;
					PostPropertySet("SalesAccountReference", value);
				}
			}
		}

		/// <summary>
		/// StockingUM is the unit of measure stored in the database to represent a type of item or service.
		/// </summary>
		/// <value>
		/// Type: String\n
		/// </value>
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
					if(this.StockingUM != value)
					{
						// Update the underlying entity.
						MyEntity.StockingUM = value;
						// Track the property set event
						PostPropertySet("StockingUM", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// SubjectToCommission indicates if a sales rep earns a commission when selling the item.
		/// </summary>
		/// <value>
		/// Type: Boolean\n
		/// </value>
		public bool SubjectToCommission
		{
			get
				{ return MyEntity.HasCommission; }
			set
			{
                try
                {
					if(this.SubjectToCommission != value)
					{
						// Update the underlying entity.
						MyEntity.HasCommission = value;
						// Track the property set event
						PostPropertySet("SubjectToCommission", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// UPC is the universal product code associated with the serialized assembly item.
		/// </summary>
		/// <value>
		/// Type: String\n
		/// </value>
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
					if(this.UPC != value)
					{
						// Update the underlying entity.
						MyEntity.UPC_SKU = value;
						// Track the property set event
						PostPropertySet("UPC", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

		/// <summary>
		/// A reference to the Vendor object that is the main supplier of this item.
		/// </summary>
		/// <value>
		/// Type:  Sage.Sage.DALRONO.RALNONO.Framework.EntityReference{Vendor}\n
		/// </value>
		public EntityReference<Vendor> VendorReference
		{
			get
			{
				// Lazy load related reference
				if (m_vendorReference == null)
					m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));
				return m_vendorReference;
			}
			set
			{
				// Same rules as BuyerReference, applied to the vendor record number.
				if (VendorReference != value)
				{
					// Update the underlying entity.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> e = value.GetKey<KeyInfo<int>>();
						if (e != null)
							MyEntity.VendorRecordNumber = e.Key;
						else
							throw new RecordNotFoundException(value.ToString(), "");
					}
					else
					{
						MyEntity.VendorRecordNumber = 0;
					}
					m_vendorReference = value;
					PostPropertySet("VendorReference", value);
				}
			}
		}

		/// <summary>
		/// Weight is the weight of the inventory item.
		/// </summary>
		/// <value>
		/// Type: Decimal\n
		/// </value>
		public decimal Weight
		{
			get
				{ return MyEntity.Weight; }
			set
			{
                try
                {
					if(this.Weight != value)
					{
						// Update the underlying entity.
						MyEntity.Weight = value;
						// Track the property set event
						PostPropertySet("Weight", value);
					}
                }
                catch (Exception ex)
                {
                    // Handle exception
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
	#endregion // Properties

	#region Constructors

		/// <summary>
		/// Internal constructor that ensures that an instance of this class can only be created
		/// for an instance of a matching business logic entity
		/// </summary>
		internal SerializedAssemblyItem(Sage.Zenvato.Domain.CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}
	#endregion // Constructors

	#region Methods

		/// <summary>
		/// Cached references are built from record numbers of the attached record, so they are
		/// dropped before detaching; the next get rebuilds them from whatever record is then
		/// wrapped.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// Clear the entity references
			m_buyerReference = null;
			m_cogsAccountReference = null;
			m_inventoryAccountReference = null;
			m_salesAccountReference = null;
			m_vendorReference = null;
			base.DetachFromDataSource();
		}

		/// <summary>
		/// This method maps public domain property paths to the internal
		/// wrapped BLL entity property paths.
		/// </summary>
		/// <param name="propertyPath">The property name to map</param>
		internal static string MapSerializedAssemblyItemPropertyPath(string propertyPath)
		{
			string mappedPropertyPath = string.Empty;
			// Only the final property name of the path is matched, and each domain name maps to
			// the stored field it wraps; a reference property maps to its record-number field, so
			// filters and sorts run on that number.
			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
				{
			   		// The key is matched against the record's Guid field, in step with the Guid
			   		// key used when filtering on Key.
			   		mappedPropertyPath = "Guid";
			   		break;
				}
				case "BuyerReference":
				{
			   		mappedPropertyPath = "EmpRecordNumber";
			   		break;
				}
				case "COGSAccountReference":
				{
			   		mappedPropertyPath = "COGSAcctRecordNumber";
			   		break;
				}
				case "CostingMethod":
				{
			   		mappedPropertyPath = "CostMethod";
			   		break;
				}
				case "DescriptionForPurchases":
				{
			   		mappedPropertyPath = "PurchaseDescription";
			   		break;
				}
				case "DescriptionForSales":
				{
			   		mappedPropertyPath = "SalesDescription";
			   		break;
				}
				case "InventoryAccountReference":
				{
			   		mappedPropertyPath = "InvAcctRecordNumber";
			   		break;
				}
				case "Location":
				{
			   		mappedPropertyPath = "Location";
			   		break;
				}
				case "MinimumStock":
				{
			   		mappedPropertyPath = "ReorderPoint";
			   		break;
				}
				case "ReorderQuantity":
				{
			   		mappedPropertyPath = "OrderQuantity";
			   		break;
				}
				case "SalesAccountReference":
				{
			   		mappedPropertyPath = "SaleAcctRecordNumber";
			   		break;
				}
				case "StockingUM":
				{
			   		mappedPropertyPath = "StockingUM";
			   		break;
				}
				case "SubjectToCommission":
				{
			   		mappedPropertyPath = "HasCommission";
			   		break;
				}
				case "UPC":
				{
			   		mappedPropertyPath = "UPC_SKU";
			   		break;
				}
				case "VendorReference":
				{
			   		mappedPropertyPath = "VendorRecordNumber";
			   		break;
				}
				case "Weight":
				{
			   		mappedPropertyPath = "Weight";
			   		break;
				}
				// Names not handled here are passed on to the inventory item mapping, so shared
				// inventory properties resolve there.
				default:
				{
					// Fall back to base class if no match is found
					mappedPropertyPath = MapInventoryItemPropertyPath(propertyPath);
					break;
				}
			}
			return mappedPropertyPath;
		}

		/// <summary>
		/// This method transforms a public domain value for an associated domain property.
		/// E.g., The Domain property may be simle value that refers to a reference property on
		/// in the internal BLL.
		/// </summary>
		///
		/// <param name="propertyPath">Property name</param>
		/// <param name="value">Value to transform</param>
		internal static Object TransformSerializedAssemblyItemPropertyValue(string propertyPath, Object value)
		{
			// Properties with no case here are handed to the base transform, which decides what
			// passes through unchanged.
			Object retValue = value;
			string property = GetPropertyNameFromPropertyPath(propertyPath);
			switch (property)
			{
				case "Key":
				{
					// A filter on Key must supply an item reference; its Guid key becomes the
					// compared value. A reference without a Guid key is passed on unchanged.
					if (value is EntityReference<SerializedAssemblyItem>)
					{
						KeyInfo<Guid> k = ((EntityReference<SerializedAssemblyItem>) value).GetKey<KeyInfo<Guid>>();
						if (null != k)
							retValue = k.Key;
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				}
				case "BuyerReference":
				{
					// Reference properties are filtered on their stored record number, so the
					// reference is reduced to its integer key. A reference without an integer key
					// is passed on unchanged, and anything that is not a reference of the right
					// type is rejected.
					if (value is EntityReference<Employee>)
					{
						KeyInfo<int> k = ((EntityReference<Employee>) value).GetKey<KeyInfo<int>>();
						if (null != k)
							retValue = k.Key;
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				}
				case "COGSAccountReference":
				{
					if (value is EntityReference<Account>)
					{
						KeyInfo<int> k = ((EntityReference<Account>) value).GetKey<KeyInfo<int>>();
						if (null != k)
							retValue = k.Key;
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				}
				case "InventoryAccountReference":
				{
					if (value is EntityReference<Account>)
					{
						KeyInfo<int> k = ((EntityReference<Account>) value).GetKey<KeyInfo<int>>();
						if (null != k)
							retValue = k.Key;
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				}
				case "SalesAccountReference":
				{
					if (value is EntityReference<Account>)
					{
						KeyInfo<int> k = ((EntityReference<Account>) value).GetKey<KeyInfo<int>>();
						if (null != k)
							retValue = k.Key;
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				}
				case "VendorReference":
				{
					if (value is EntityReference<Vendor>)
					{
						KeyInfo<int> k = ((EntityReference<Vendor>) value).GetKey<KeyInfo<int>>();
						if (null != k)
							retValue = k.Key;
					}
					else
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					break;
				}
				default:
				{
					// Fall back to base class if no match is found
					retValue = TransformInventoryItemPropertyValue(propertyPath, value);
					break;
				}
			}
			return retValue;
		}

		/// <summary>
		/// This method translates a property name to a filter expression to be used in a query.
		/// </summary>
		///
		/// <param name="propExpr">The filter expression to translate</param>
		/// <param name="propertyPath">The property name to map</param>
		internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslateSerializedAssemblyItemPropertyFilterExpression(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, string propertyPath)
		{
			Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression retExpr = null;
			// Every property this class owns is passed through as is, since the value has already
			// been mapped and transformed; only unknown names go to the base translation.
			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
				{
					// Pass through filter expression
					retExpr = propExpr;
					break;
				}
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
				{
					// Pass through filter expression
					retExpr = propExpr;
					break;
				}
				default:
				{
					// Fall back to base class if no match is found
					retExpr = TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
					break;
				}
			}
			return retExpr;
		}

		/// <summary>
		/// This method builds a sort expression based on the evaluated domain property
		/// name.
		/// </summary>
		///
		/// <param name="domainPropertyPath">Property name defined by domain</param>
		/// <param name="bllPropertyPath">Corresponding property name defined internally</param>
		/// <param name="isAscending">If true, triggers creation of ascending sort</param>
		internal static SortExpression TranslateSerializedAssemblyItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression retEx;
			// Sorting uses the wrapped field name supplied by the caller; this switch only decides
			// whether the name is owned here or must be handled by the base sorter.
			switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				case "Key":
				{
					if (isAscending)
						retEx = SortExpression.OrderByAscending(bllPropertyPath);
					else
						retEx = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				}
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
				{
					if (isAscending)
						retEx = SortExpression.OrderByAscending(bllPropertyPath);
					else
						retEx = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				}
				default:
				{
					// Fall back to base class if no match is found
					retEx = TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
				}
			}
			return retEx;
		}

		/// <summary>
		/// This method gets the domain entity property name from a wrapped
		/// entity property name.
		/// </summary>
		/// <param name="wrappedPropertyName">The wrapped entity property name to evaluate</param>
		/// <returns> the domain property name</returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string retValue = string.Empty;
			// The dictionary is keyed by wrapped field name, so this is a reverse lookup from
			// stored field to domain property; any wrapped name not listed here is resolved by the
			// base class.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retValue))
			{
				retValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}
			return retValue;
		}

		/// <summary>
		/// Returns boolean indicating if specified entity property exists.
		/// </summary>
		internal static bool DoesSerializedAssemblyItemPropertyExist(string propertyName)
		{
			// Matches on the domain-side names, which are the dictionary's values, so a name
			// counts only if it is a target of the wrapped-to-domain map here or is known to the
			// base inventory item.
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
				   InventoryItem.DoesInventoryItemPropertyExist(propertyName);
		}

		#endregion // Methods
	}
}
