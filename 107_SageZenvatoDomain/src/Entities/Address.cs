/*
 * Wraps a business-logic address entity as a domain object. Getters read the wrapped entity's
 * AddressData, except SalesTaxCode, which is read from the entity itself. Each setter writes only
 * when the value differs, then posts a PostPropertySet notification, and rethrows any failure
 * through ExceptionTranslator. The static helpers map domain property names to business-logic
 * query fields, turn filter values into keys, and build filter and sort expressions; names they do
 * not handle go to the DomainAddress equivalents. ReplaceBackingEntity copies the current values
 * onto a new business-logic object before wrapping it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.Domain.Entities
{

	/// <summary>
	/// An Address contains information about a particular contact location.
	/// </summary>
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Address))]
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.AddressFactory))]
	public abstract class Address : DomainAddress
	{
		// Construction
		internal Address(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Address zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{ }

		#region Properties

		/// <summary>
		/// Returns the underlying PAW Business Logic entity object for this domain entity instance.
		/// </summary>
		internal Sage.Zenvato.BusinessLogic.Address MyEntity
		{
			// The cast throws InvalidCastException if the wrapped entity is some other type, so
			// every property below depends on the factory having passed a business-logic Address.
			get { return (Sage.Zenvato.BusinessLogic.Address)this.WrappedEntity; }
		}


		/// <summary>
		/// Gets or sets the first line of the Address.
		/// </summary>
		/// <exception cref="RequiredException"><paramref name="value"/> is <see langword="null"/></exception>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string Address1
		{
			get { return this.MyEntity.AddressData.Address1; }
			set
			{
				try
				{
					// The write and the notification happen only when the string differs. String
					// inequality compares by value, so a null and an empty string count as
					// different and trigger a write.
					if (this.Address1 != value)
					{
						this.MyEntity.AddressData.Address1 = value;
						// The notification follows the write, so a write that throws posts no
						// change for this property.
						this.PostPropertySet("Address1", value);
					}
				}
				catch (Exception e)
				{
					// Whatever the write or the notification throws is passed to
					// ExceptionTranslator, and its result is what the caller sees, rather than e
					// directly.
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the second line of the Address.
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string Address2
		{
			get { return this.MyEntity.AddressData.Address2; }
			set
			{
				try
				{
					if (this.Address2 != value)
					{
						this.MyEntity.AddressData.Address2 = value;
						this.PostPropertySet("Address2", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the City of the Address.
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string City
		{
			get { return this.MyEntity.AddressData.City; }
			set
			{
				try
				{
					if (this.City != value)
					{
						this.MyEntity.AddressData.City = value;
						this.PostPropertySet("City", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Country of the Address.
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string Country
		{
			get { return this.MyEntity.AddressData.Country; }
			set
			{
				try
				{
					if (this.Country != value)
					{
						this.MyEntity.AddressData.Country = value;
						this.PostPropertySet("Country", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Sales Tax Code
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string SalesTaxCode
		{
			// Unlike the other address fields, the sales tax code sits on the entity itself and
			// not in AddressData, which is why its query mapping below has no AddressData_ prefix.
			get { return MyEntity.SalesTaxCode; }
			set
			{
				try
				{
					if (this.SalesTaxCode != value)
					{
						MyEntity.SalesTaxCode = value;
						this.PostPropertySet("SalesTaxCode", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		///Gets or sets the State or Province of the Address.
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string State
		{
			get { return this.MyEntity.AddressData.State; }
			set
			{
				try
				{
					if (this.State != value)
					{
						this.MyEntity.AddressData.State = value;
						this.PostPropertySet("State", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Zip code/Postal Code of the Address.
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public override string Zip
		{
			get { return this.MyEntity.AddressData.Zip; }
			set
			{
				try
				{
					if (this.Zip != value)
					{
						this.MyEntity.AddressData.Zip = value;
						this.PostPropertySet("Zip", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}
		#endregion

		
		#region IEntityFactory implementation	
		/// <summary>
		/// Turns a domain property name into the business-logic field name used in queries. Fields
		/// stored in AddressData get an AddressData_ prefix, for example "City" becomes
		/// "AddressData_City", and "Key" becomes "Guid". Any other name is passed, as the full
		/// path, to MapDomainAddressPropertyPath.
		/// </summary>
		internal static string MapAddressPropertyPath(string propertyPath)
		{
			string mappedPropertyPath = string.Empty;

			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					mappedPropertyPath = "Guid";
					break;
				case "Address1":
					mappedPropertyPath = "AddressData_Address1";
					break;
				case "Address2":
					mappedPropertyPath = "AddressData_Address2";
					break;
				case "City":
					mappedPropertyPath = "AddressData_City";
					break;
				case "Country":
					mappedPropertyPath = "AddressData_Country";
					break;
				case "Name":
					mappedPropertyPath = "AddressData_Name";
					break;

				case "SalesTaxCode":
					mappedPropertyPath = "SalesTaxCode";
					break;

				case "State":
					mappedPropertyPath = "AddressData_State";
					break;
				case "Zip":
					mappedPropertyPath = "AddressData_Zip";
					break;
				
				default:
					mappedPropertyPath = MapDomainAddressPropertyPath(propertyPath);
					break;
			}

			return mappedPropertyPath;
		}

		/// <summary>
		/// For "Key" the filter value must be an EntityReference&lt;Address&gt;, and its Guid key
		/// replaces it. If the reference yields no Guid key, the reference itself is returned
		/// unchanged. A null value, or a value of any other type, fails the is-check and throws
		/// ArgumentException.
		/// </summary>
		internal static object TransformAddressPropertyValue(string propertyPath, object value)
		{
			object transformedValue = value;

			if (GetPropertyNameFromPropertyPath(propertyPath) == "Key")
			{
				if (value is EntityReference<Address>)
				{
					KeyInfo<Guid> paw = ((EntityReference<Address>)value).GetKey<KeyInfo<Guid>>();
					if (null != paw)
					{
						transformedValue = paw.Key;
					}
				}
				else
				{
					throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
				}
			}
			else
			{
				transformedValue = TransformDomainAddressPropertyValue(propertyPath, value);
			}

			return transformedValue;
		}

		/// <summary>
		/// Every address field handled here, and Key, keeps the filter expression as it is, because
		/// the field translation is done by MapAddressPropertyPath. Only other names are rewritten
		/// by the DomainAddress translator.
		/// </summary>
		internal static FilterExpression TranslateAddressPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			FilterExpression translatedFilterExpr = null;

			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					translatedFilterExpr = propExpr;
					break;
				case "Address1":
				case "Address2":
				case "City":
				case "Country":
				case "Name":
				case "SalesTaxCode":
				case "State":
				case "Zip":
					translatedFilterExpr = propExpr;
					break;
				
				default:
					translatedFilterExpr = TranslateDomainAddressPropertyFilterExpression(propExpr, propertyPath);
					break;
			}

			return translatedFilterExpr;
		}

		/// <summary>
		/// For Key and the address fields, the sort runs on the business-logic path that is already
		/// mapped, ascending or descending by isAscending. Other names are delegated with all three
		/// arguments.
		/// </summary>
		internal static SortExpression TranslateAddressSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression sortExpr = null;

			switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				case "Key":
					if (isAscending)
					{
						sortExpr = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						sortExpr = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "Address1":
				case "Address2":
				case "City":
				case "Country":
				case "Name":
				case "SalesTaxCode":
				case "State":
				case "Zip":
					if (isAscending)
					{
						sortExpr = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						sortExpr = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				
				default:
					sortExpr = TranslateDomainAddressSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}

			return sortExpr;
		}
		#endregion

		#region IDomainEntity implementation

		#region Member property lists
		/// <summary>
		/// Keys are business-logic property names and values are domain names. They are identical
		/// for this type, but the two lookups read different sides: GetPropertyFromWrappedProperty
		/// searches by key and DoesAddressPropertyExist by value.
		/// </summary>
		static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>() {
			{ "Address1", "Address1" },
			{ "Address2", "Address2" },
			{ "City", "City" },
			{ "Country", "Country" },
			{ "Name", "Name" },
			{ "SalesTaxCode", "SalesTaxCode" },
			{ "State", "State" },
			{ "Zip", "Zip" }
		};
		#endregion

		/// <summary>
		/// Translates a property name from the wrapped entity into the domain name, for example
		/// "Zip" to "Zip". A name missing from the table is resolved by the base class instead.
		/// </summary>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string property = string.Empty;

			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
			{
				property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			return property;
		}
		internal static bool DoesAddressPropertyExist(string propertyName)
		{
			// ContainsValue scans all entries, and a name not found here is checked against the
			// DomainAddress list.
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DomainAddress.DoesDomainAddressPropertyExist(propertyName);
		}
		#endregion


		// Internal methods
		internal void ReplaceBackingEntity(Sage.Zenvato.BusinessLogic.Address pawAddress)
		{
			// A null argument does nothing, and the current backing entity stays in place.
			if (pawAddress != null)
			{
				// Values are read through the current wrapped entity before the swap below.
				// Swapping first would make these getters read from pawAddress itself and copy
				// nothing. No PostPropertySet is raised for the copied values.
				pawAddress.Name = this.Name;
				pawAddress.Address1 = this.Address1;
				pawAddress.Address2 = this.Address2;
				pawAddress.City = this.City;
				pawAddress.State = this.State;
				pawAddress.Zip = this.Zip;
				pawAddress.Country = this.Country;
				pawAddress.SalesTaxCode = this.SalesTaxCode;

				// From here on, the getters and setters of this object work on pawAddress.
				this.WrappedComponent = pawAddress;
			}
		}

		/// <summary>
		/// Gets or sets the Name of the Address.
		/// </summary>
		/// <exception cref="StringMaxLengthExceededException"><paramref name="value"/> is too long</exception>
		public string Name
		{
			// Name follows the same read, compare, write and notify pattern as the overridden
			// properties above. For queries it maps to "AddressData_Name".
			get { return this.MyEntity.AddressData.Name; }
			set
			{
				try
				{
					if (this.Name != value)
					{
						this.MyEntity.AddressData.Name = value;
						this.PostPropertySet("Name", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

	}
}
