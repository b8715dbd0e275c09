using System;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using DS = Sage.Zenvato.DataTypes;
using PFC = Sage.Zenvato.Common;
using FWC = Sage.DALRONO.RALNONO.Framework.Common;
using FWC_C_G = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using FWDT = Sage.DALRONO.RALNONO.Framework.DataTypes;
using FWDA = Sage.DALRONO.RALNONO.Framework.DataAccess;
using BLL = Sage.Zenvato.BusinessLogic;
using PDC_C_G = Sage.Zenvato.Domain.Collections.Generic;
using PFD = Sage.Zenvato.Domain;
using PFD_E = Sage.Zenvato.Domain.Entities;
using PFC_DT = Sage.Zenvato.DataTypes;
using PMC = Sage.DALRONO.RALNONO.Framework.Common;
using DA = Sage.Zenvato.DataAccess;


namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// Wraps a business-logic Address as a customer address, adding the link to its customer and
	/// the property, filter and sort mappings that let domain queries run against the
	/// business-logic record.
	/// </summary>
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLL.Address))]
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PFD.Factories.CustomerAddressFactory))]
	public class CustomerAddress : Address
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		internal CustomerAddress(CompanyContext owningContext, BLL.Address zenvatoEntity)
			: base(owningContext, zenvatoEntity) { }

		#endregion

		#region Properties

		/// <summary>         
		/// Returns the Key of an entity as an EntityReference
		/// </summary>
		public new EntityReference<CustomerAddress> Key
		{
			get
			{
				// The base class stores the key untyped; this cast is valid because
				// GenerateKeyFromWrappedEntity always builds a CustomerAddress reference.
				return (EntityReference<CustomerAddress>)this.KeyAsBaseType;
			}
		}

		/// <summary>
		/// Generate an entity reference using the wrapped entity key values
		/// </summary>
		protected override PFD.Entities.EntityReference GenerateKeyFromWrappedEntity()
		{
			// The reference is built from whatever keys the wrapped record reports, so it follows
			// the record rather than any cached value.
			return EntityReference.Create<CustomerAddress>(this.WrappedEntity.GetKeys());
		}
		
		/// <summary>         
		/// Gets the Business Logic Address object contained within the base object
		/// </summary>
		internal new BLL.Address MyEntity
		{
			get { return (BLL.Address)WrappedEntity; }
		}

		/// <summary>
		/// Gets or sets the state of the address; assigned values are trimmed.
		/// </summary>
		public override string State
		{
			get
			{
				return MyEntity.AddressData.State;
			}
			set
			{
				try
				{
					// Trimming happens before the comparison, so assigning "  NY " when the state
					// is already "NY" changes nothing and raises no notification. A null value
					// throws here and reaches the caller as a translated domain exception.
					string trimmedValue = value.Trim();
					if (State != trimmedValue)
					{
						MyEntity.AddressData.State = trimmedValue;
						// The change notification is posted only after the record holds the new
						// value, so listeners that read State back see the trimmed text.
						PostPropertySet("State", trimmedValue);
					}
				}
				catch (Exception ex)
				{
					// Any failure, including a null assignment, surfaces as a domain exception
					// rather than a raw framework one.
					throw PFD.Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the associated Customer entity.
		/// Property names and data types are based on the UI property names, thus overriding the MyEntity property names and data types.
		/// </summary>
		public EntityReference<Customer> CustomerEntityReference
		{
			get
			{
				// The reference is created lazily from the record number and cached; it is rebuilt
				// only after the cache is cleared on detach or by a new assignment.
				if (m_customerEntityReference == null)
				{
					m_customerEntityReference = EntityReference.Create<Customer>(new FWDT.KeyInfo<int>(this.MyEntity.CustomerRecordNumber));
				}
				return m_customerEntityReference;
			}
			set
			{
				if (m_customerEntityReference != value || (value == null && MyEntity.CustomerRecordNumber != default(int)))
				{
					
					// A null or empty reference clears the link by writing the integer default,
					// zero, into the record.
					if (value != null && value.IsEmpty == false)
					{
						
						FWDT.KeyInfo<int> keyInfo = value.GetKey<FWDT.KeyInfo<int>>();
						// A non-empty reference whose key is not an integer key cannot name a
						// customer, so it is rejected as not found rather than stored.
						if (null == keyInfo)
						{
							throw new FWDT.RecordNotFoundException(value.ToString(), string.Empty);
						}
						MyEntity.CustomerRecordNumber = keyInfo.Key;	
					}
					else
					{
						
						MyEntity.CustomerRecordNumber = default(int);
					}

					// The cache holds the caller's reference exactly as given, including null; the
					// next read then rebuilds it from the record number.
					m_customerEntityReference = value;

					PostPropertySet("CustomerEntityReference", value);
				}
			}
		}
		#endregion Properties

		
		#region Member Variables
		
		private EntityReference<Customer> m_customerEntityReference;
		
		#endregion Member Variables
		
		
		#region Methods
		
		/// <summary>
		/// Provide the domain entity specific implementation to detach the underlying entity objects (BLL) from any data source
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// The cached customer reference is dropped before the base detaches so that it cannot
			// outlive the record it was built from.
			m_customerEntityReference = null;
			base.DetachFromDataSource();

		}
		/// <summary>
		/// Property filters and sorters
		/// </summary>
		
		/// <summary>
		/// Transform/Map the domain property path of a CustomerAddress to the corresponding underlying 
		/// business entity property name (path).
		/// </summary>
		/// <param name="propertyPath">The domain entity property path.</param>
		/// <returns>The corresponding property path in the business logic entity.</returns>
		internal static new string MapCustomerAddressPropertyPath(string propertyPath)
		{
			string bllPropertyPath = string.Empty;
			
			// Only the last segment of the path decides the mapping; everything not handled here
			// falls through to the Address mapping.
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				
				case "Key":
					// A domain Key filters and sorts on the record's Guid column, which matches
					// the Guid key extracted in TransformCustomerAddressPropertyValue.
					bllPropertyPath = "Guid";
					break;
				
				case "CustomerEntityReference":
					bllPropertyPath = "CustomerRecordNumber";
					break;
				
				default:
					bllPropertyPath = Address.MapAddressPropertyPath(propertyPath);
					break;
			}

			return bllPropertyPath;
		}
		
		/// <summary>
		/// Transform the values assigned to domain properties into their business entity equivalents
		/// </summary>
		/// <param name="propertyPath">The domain-wide property being transformed</param>
		/// <param name="value">The property value to transform</param>
		/// <returns>It is probable that entities are being stored as value objects within the filter; in that case, Key value(s) must be extracted and used
		/// as the filter value since business entities do not understand more complex domain entity types to which filter values should be compared.
		/// <para>
		/// For example, a Transaction entity reference is stored in an Invoice. When filtering by Transactions with EntityReferences, the filter
		/// value that is passed here is an EntityReferenceFilterValue object instance. This filter value must eventually be used somehow in a 
		/// business entity filter. But the business entity is not wrapped in an EntityReference. That begs the question: What should the filter be?
		/// </para>
		/// <para>
		/// Given no other choice, we would apply the filter to the business entity's Key property (since that is what EntityReferences wrap). But
		/// that implies the 'Key' property is being extracted from the EntityReference object and used as the value against which to compare.
		/// </para>
		/// <para>
		/// In even more complex scenarios where dozens of properties contribute to an entity's key, things become more complex and we are faced with
		/// extract several properties from the EntityReference (thus the 'Key' term in this method) and constructing a complex filter to match the
		/// tightly-coupled pairs.
		/// </para>
		/// <para>
		/// Such complex cases will not be addressed at this time. If attempted, the filter may not behave as expected.
		/// </para>
		/// </returns>
		internal static new object TransformCustomerAddressPropertyValue(string propertyPath, object value)
		{
			object transformedValue = value;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				
				case "Key":
					
					// Only a typed reference is accepted. A reference that carries no Guid key
					// falls through to the break below and passes the reference itself on
					// unchanged as the filter value.
					if (value is EntityReference<CustomerAddress>)
					{
						FWDT.KeyInfo<Guid> keyInfo = ((EntityReference<CustomerAddress>)value).GetKey<FWDT.KeyInfo<Guid>>();
						if (null != keyInfo)
						{
							transformedValue = keyInfo.Key;
							break;
						}
					}
					
					else
					{
						
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
						
					}
				
					break;

				case "CustomerEntityReference":
					
					// The customer link is stored as an integer record number, so the filter
					// compares against the integer key pulled out of the reference.
					if (value is EntityReference<Customer>)
					{
						FWDT.KeyInfo<int> keyInfo = ((EntityReference<Customer>)value).GetKey<FWDT.KeyInfo<int>>();
						if (null != keyInfo)
						{
							transformedValue = keyInfo.Key;
							break;
						}
					}
					
					else
					{
						
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
						
					}
				
					break;

				default:
				
					transformedValue = Address.TransformAddressPropertyValue(propertyPath, value);
					
					break;
			}
			return transformedValue;
		}

		/// <summary>		
		/// Transform CustomerAddress filter property constructs into filter expressions.
		/// Default implementation expects that construct values are of the exact type as the filter property.
		/// </summary>
		/// <param name="propExpr">CustomerAddress property filter construct as provided by consuming client.</param>
		/// <param name="propertyPath">Domain property path</param>
		/// <returns>A FilterExpression instance; if construct is invalid or cannot be transformed, returns null.</returns>
		internal static new FWC_C_G.FilterExpression TranslateCustomerAddressPropertyFilterExpression(FWC_C_G.PropertyFilterExpression propExpr, string propertyPath)
		{
			FWC_C_G.FilterExpression retVal = null;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			
			switch (propertyName)
			{
				case "Key":
					// Key and customer filters are passed through as given; their values are
					// converted separately by TransformCustomerAddressPropertyValue.
					retVal = propExpr;
					break;
				
				case "CustomerEntityReference":
					retVal = propExpr;
					break;

				default:
					retVal = Address.TranslateAddressPropertyFilterExpression(propExpr, propertyPath);
					break;
			}
			
			return retVal;
		}

		/// <summary>
		/// Translate a domain sorter definition into a BLL sorter definition.
		/// </summary>
		/// <param name="domainPropertyPath">The domain property path</param>
		/// <param name="bllPropertyPath">The BLL property path</param>
		/// <param name="isAscending">True if the sort direction is ascending for this sort term</param>
		/// <returns>SortExpression instance; null if either path is invalid</returns>
		internal static new FWC_C_G.SortExpression TranslateCustomerAddressSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			FWC_C_G.SortExpression sorter = null;

			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);
			switch (propertyName)
			{
				
				// The sort direction applies directly to the business-logic column that was
				// already mapped, either Guid or CustomerRecordNumber.
				case "Key":
					if (isAscending)
						sorter = FWC_C_G.SortExpression.OrderByAscending(bllPropertyPath);
					else
						sorter = FWC_C_G.SortExpression.OrderByDescending(bllPropertyPath);
					break;
				
				
				case "CustomerEntityReference":
					if (isAscending)
						sorter = FWC_C_G.SortExpression.OrderByAscending(bllPropertyPath);
					else
						sorter = FWC_C_G.SortExpression.OrderByDescending(bllPropertyPath);
					break;

				default:
					sorter = Address.TranslateAddressSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}

			return sorter;
		}

		/// <summary>
		/// If the (domain) property is basically just a direct wrapping of a single (BLL) property, 
		/// this static method will transform the underlying entity's property to the one being wrapped.
		/// </summary>
		/// <param name="wrappedPropertyName"></param>
		/// <returns>The wrapped property if indeed a one-to-one mapping can be found; string.Empty otherwise</returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string returnedPropertyName = string.Empty;

			// This class's own table is checked first, and the Address mapping is used only when
			// the name is not found there. A miss in both yields whatever the base returns.
			if(!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out returnedPropertyName))
			{
				returnedPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			return returnedPropertyName;
		}

		/// <summary>
		/// Verify if property exist within the CustomerAddress objects
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns>True if the exists within the supported mapping of the CustomerAddress</returns>
		internal static new bool DoesCustomerAddressPropertyExist(string propertyName)
		{
			// The search is over the values, meaning domain names, because the dictionary is keyed
			// by business-logic names.
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Address.DoesAddressPropertyExist(propertyName);
		}
		#endregion Methods
		#region Member Variables
		/// <summary>
		/// List where key is the underlying business logic (BLL) property name and value is the domain entity's property name
		/// </summary>
		private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>() {
			{"CustomerRecordNumber", "CustomerEntityReference"}		};
		#endregion Member Variables
	}
}
