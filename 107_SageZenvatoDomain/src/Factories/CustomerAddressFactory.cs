using System;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using EntityList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerAddress>;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BaseCustomerAddressType = Sage.Zenvato.BusinessLogic.Address;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="CustomerAddress"/> objects.
	/// </summary>
	public class CustomerAddressFactory : Sage.Zenvato.Domain.Factories.EntityFactoryBase<Sage.Zenvato.Domain.Entities.CustomerAddress>, 
		Sage.Zenvato.Domain.Factories.ISupportsFilters
	{

		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal CustomerAddressFactory(CompanyContext owningContext) : base(owningContext)
		{

		}

		/// <summary>
		/// Creates a new, unsaved <see cref="CustomerAddress"/> object.
		/// </summary>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.CustomerAddress-->customer address entity</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Sage.Zenvato.Domain.Common.DomainProgrammingException.#ctor(System.String,Sage.Sage.DALRONO.RALNONO.Framework.Common.Resources.IResourceMessage)", Justification = "The method that creates the message throws an exception itself, so we know it's not null.")]
		public override Sage.Zenvato.Domain.Entities.CustomerAddress Create()
		{

			// The open company is checked before MyCompany.WrappedContext is used.
			this.AssertOpenCompany();

			// The business-layer address is created first, then wrapped, so the customer address
			// always has a backing record.
			BaseCustomerAddressType wrappedCustomerAddress = this.MyCompany.WrappedContext.Factories.AddressFactory.Create();
      Entities.CustomerAddress customerAddress = new Sage .Zenvato.Domain.Entities.CustomerAddress(MyCompany, wrappedCustomerAddress);
			// This factory has no initialization override. Only the base initialization runs, and
			// it runs before defaults.
			this.InitializeEntity(customerAddress);

			customerAddress.LoadDefaults();

			return customerAddress;
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="CustomerAddress"/> object.
		/// </summary>
		/// <param name="initializingData">Data used to initialize the new customer address entity</param>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.CustomerAddress-->customer address</returns>
		public override Entities.CustomerAddress Create(object initializingData)
		{
			// Null or any value that is not an address gives a new, defaulted customer address.
			this.AssertOpenCompany();

			if (initializingData is BaseCustomerAddressType) //initializingData is a BaseAddress
			{
				// Existing address data is wrapped without initialization or defaults, so the
				// stored values are kept.
				return new Entities.CustomerAddress(MyCompany, (BaseCustomerAddressType) initializingData);
			}
			else
				return Create();
		}

    #region ISupportsFilters Members
    /// <summary>
    /// The element is taken from the path before mapping, so prefixed paths and bare names resolve
    /// alike.
    /// </summary>
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.CustomerAddress.MapCustomerAddressPropertyPath(element);
    }
    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.CustomerAddress.TransformCustomerAddressPropertyValue(element, value);
    }
		/// <summary>
		/// The entity builds the sort from the element, its mapped path and the requested
		/// direction.
		/// </summary>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);

      string entityPropertyPath = Sage.Zenvato.Domain.Entities.CustomerAddress.MapCustomerAddressPropertyPath(element);
			bool isAscending = domainSort.IsAscending;
      return Sage.Zenvato.Domain.Entities.CustomerAddress.TranslateCustomerAddressSorter(element, entityPropertyPath, isAscending);
    }
		/// <summary>
		/// The element comes from the propertyPath argument, not from the path inside propExpr.
		/// </summary>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.CustomerAddress.TranslateCustomerAddressPropertyFilterExpression(propExpr, element);
    }
    #endregion

    #region Load

		/// <summary>
		/// Loads a existing customer address by it's primary key
		/// </summary>
		/// <param name="key">A customer address reference that defines the primary key of the entity you want to load.</param>
		/// <returns>An existing <see cref="CustomerAddress">customer address</see> entity</returns>
		/// <exception cref="System.ArgumentException">If <paramref name="key"/> is not an <see cref="EntityReference{CustomerAddress}"/></exception>
		public override Sage.Zenvato.Domain.Entities.CustomerAddress Load(Sage.Zenvato.Domain.Entities.EntityReference key)
		{
			Sage.Zenvato.Domain.Entities.CustomerAddress result = null;

			// A reference typed for any other entity gives null here and leads to the
			// ArgumentException below.
			var typedKey = key as Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.CustomerAddress>;

            if (null != typedKey)
            {
				// The untyped AnyKey is forwarded once the reference type has been checked.
				result = this.Load(key.AnyKey); 
            }
            else
            {
                // The message names Job, not customer address. It is kept word for word.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
			
			return result;
		}

		/// <summary>
		/// Loads an existing customer address based on a KeyInfo object.
		/// </summary>
		/// <param name="keyInfo">The kind of key created by the BL framework</param>
		/// <returns>A rich, decorated, enhanced entity</returns>
		internal override Entities.CustomerAddress Load(KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();

			// The cast throws InvalidCastException if the business-layer address factory returns
			// another type.
			BaseCustomerAddressType wrappedCustomerAddress = this.MyCompany.WrappedContext.Factories.AddressFactory.Create(keyInfo);
			// Create(object) wraps the loaded address without defaults, so the stored data is not
			// overwritten.
			Entities.CustomerAddress customerAddress = this.Create(wrappedCustomerAddress);

      // PostLoad runs only for loaded addresses, after wrapping.
      customerAddress.PostLoad();

			return customerAddress;
		}

		#endregion Load

		/// <summary>
		/// Gets an unfiltered list of customer addresses created in, and from, the domain layer.
		/// </summary>
		/// <returns>A list of <see cref="EntityList">CustomerAddress entities</see></returns>
		public EntityList List()
		{
			this.AssertOpenCompany();

			// There is no implicit filter here, so the list is not limited to any subset of
			// addresses.
			EntityList items = new EntityList(this.MyCompany);
			return items;
		}    
	}
}
