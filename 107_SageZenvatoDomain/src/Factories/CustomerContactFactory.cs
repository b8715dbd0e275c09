/*
 * Builds CustomerContact domain entities on top of the business logic Contact records held by the
 * company's wrapped context, and translates filters and sorts for lists of them. A new contact
 * comes from the wrapped contact factory and then gets initialization and defaults. An existing
 * Contact object is wrapped as it is. Loading by reference first narrows the key to a typed
 * reference, then fetches the Contact by key info, wraps it and calls PostLoad. Each public
 * creating, loading or listing method checks that the company is open before it touches the
 * wrapped context.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Contact = Sage.Zenvato.BusinessLogic.Contact;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Factory class for creating instances of <see cref="CustomerContact"/>.
	/// </summary>
	public class CustomerContactFactory : EntityFactoryBase<CustomerContact>, ISupportsFilters
	{
		internal CustomerContactFactory(CompanyContext owningContext)
			: base(owningContext)
		{

		}

		/// <summary>
		/// Create an empty instance of <see cref="CustomerContact"/>
		/// </summary>
		public override CustomerContact Create()
		{
			// This check runs first, so the wrapped factories are not reached through a company
			// that is not open.
			AssertOpenCompany();

			var pteContact = MyCompany.WrappedContext.Factories.ContactFactory.Create();
			var entity = new CustomerContact(MyCompany, pteContact);

			// InitializeEntity runs before LoadDefaults, so defaults are applied to an entity
			// whose base setup is already done.
			InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="CustomerContact"/> initialized with the provided data.
		/// </summary>
		/// <param name="initializingData">Data to initialize the new instance with.  Types understood are
		/// <see cref="Contact"/>.</param>
		public override CustomerContact Create(
			Object initializingData)
		{
			AssertOpenCompany();

            // Only a Contact is accepted as initializing data. It is wrapped directly, without
            // InitializeEntity or LoadDefaults, so its loaded values are kept. Any other value,
            // null included, falls through to a new empty contact.
            if (initializingData is Contact)
            {
                Contact pteContact = (Contact)initializingData;
                return new CustomerContact(MyCompany, pteContact);
            }

			return Create();
		}

		#region ISupportsFilters Members

		/// <summary>
		/// Each filter member reduces the property path to its element name and passes it to the
		/// matching static helper on CustomerContact, which does the mapping.
		/// </summary>
		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

            return CustomerContact.MapCustomerContactPropertyPath(elementName);
		}

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

			return CustomerContact.TransformCustomerContactPropertyValue(elementName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// The sorter receives both the bare property name and its mapped path, and keeps the
			// requested sort direction.
			string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mappedPath = CustomerContact.MapCustomerContactPropertyPath(propName);
			bool sortAscending = domainSort.IsAscending;

			return CustomerContact.TranslateCustomerContactSorter(propName, mappedPath, sortAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);

			return CustomerContact.TranslateCustomerContactPropertyFilterExpression(propExpr, propertyName);
		}

		#endregion

		/// <summary>
		/// Load an instance of <see cref="CustomerContact"/> referred to by key.
		/// </summary>
		/// <param name="key">EntityReference that refers to a CustomerContact.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "LoadBegin should always work")]
		public override CustomerContact Load(EntityReference key)
		{
			CustomerContact pte = null;
			// A null key, or a reference typed for another entity, gives null from the cast and
			// ends in an ArgumentException. As a result, the key info overload is reached only
			// from a CustomerContact reference.
			EntityReference<CustomerContact> typedKey = key as EntityReference<CustomerContact>;
			if (null != typedKey)
			{
				pte = this.Load(key.AnyKey);
			}
			else
			{
				throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}
			return pte;
		}

		internal override CustomerContact Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

			// The contact is fetched by key info through the wrapped factory and then wrapped
			// through Create(Object), which skips defaults. PostLoad then runs on the loaded
			// entity.
			Contact pteContact = MyCompany.WrappedContext.Factories.ContactFactory.Create(keyInfo);
			CustomerContact entity = this.Create(pteContact);
			entity.PostLoad();
			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="EntityList{CustomerContact}"/>.
		/// </summary>
		public EntityList<CustomerContact> List()
		{
			AssertOpenCompany();

			// The list is tied to the owning company that this factory serves.
			return new EntityList<CustomerContact>(MyCompany);
		}



	}
}
