using System;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using EntityList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemo>;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BaseCustomerCreditMemoType = Sage.Zenvato.BusinessLogic.CustomerCreditMemo;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="CustomerCreditMemo"/> objects.
	/// </summary>
	public class CustomerCreditMemoFactory : Sage.Zenvato.Domain.Factories.EntityFactoryBase<Sage.Zenvato.Domain.Entities.CustomerCreditMemo>, 
		Sage.Zenvato.Domain.Factories.ISupportsFilters
	{

		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal CustomerCreditMemoFactory(CompanyContext owningContext) : base(owningContext)
		{

		}

		/// <summary>
		/// Creates a new, unsaved <see cref="CustomerCreditMemo"/> object.
		/// </summary>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.CustomerCreditMemo-->customer credit memo entity</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Sage.Zenvato.Domain.Common.DomainProgrammingException.#ctor(System.String,Sage.Sage.DALRONO.RALNONO.Framework.Common.Resources.IResourceMessage)", Justification = "The method that creates the message throws an exception itself, so we know it's not null.")]
		public override Sage.Zenvato.Domain.Entities.CustomerCreditMemo Create()
		{

			// The open company is checked before MyCompany.WrappedContext is touched.
			this.AssertOpenCompany();

			// The business-layer credit memo is created first, then wrapped, so the domain memo
			// never lacks backing data.
			BaseCustomerCreditMemoType wrappedCustomerCreditMemo = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoFactory.Create();
      Entities.CustomerCreditMemo customerCreditMemo = new Sage .Zenvato.Domain.Entities.CustomerCreditMemo(MyCompany, wrappedCustomerCreditMemo);
			// Only the base initialization runs here, and it runs before LoadDefaults fills in the
			// default values.
			this.InitializeEntity(customerCreditMemo);

			customerCreditMemo.LoadDefaults();

			return customerCreditMemo;
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="CustomerCreditMemo"/> object.
		/// </summary>
		/// <param name="initializingData">Data used to initialize the new customer credit memo entity</param>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.CustomerCreditMemo-->customer credit memo</returns>
		public override Entities.CustomerCreditMemo Create(object initializingData)
		{
			// Null or any value that is not a credit memo gives a new, defaulted credit memo
			// instead of an error.
			this.AssertOpenCompany();

			if (initializingData is BaseCustomerCreditMemoType) //initializingData is a BaseCustomerCreditMemo
			{
				// Existing memo data is wrapped only. Skipping defaults keeps the stored values as
				// they are.
				return new Entities.CustomerCreditMemo(MyCompany, (BaseCustomerCreditMemoType) initializingData);
			}
			else
				return Create();
		}

    #region ISupportsFilters Members
    /// <summary>
    /// The element is taken from the path first, so a prefixed path maps the same way as a bare
    /// element name.
    /// </summary>
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.CustomerCreditMemo.MapCustomerCreditMemoPropertyPath(element);
    }
    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.CustomerCreditMemo.TransformCustomerCreditMemoPropertyValue(element, value);
    }
		/// <summary>
		/// Only the direction is taken from the domain sort. The entity builds the rest from the
		/// element and its mapped path.
		/// </summary>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);

      string entityPropertyPath = Sage.Zenvato.Domain.Entities.CustomerCreditMemo.MapCustomerCreditMemoPropertyPath(element);
			bool isAscending = domainSort.IsAscending;
      return Sage.Zenvato.Domain.Entities.CustomerCreditMemo.TranslateCustomerCreditMemoSorter(element, entityPropertyPath, isAscending);
    }
		/// <summary>
		/// The separate propertyPath argument decides the element, not the path inside propExpr.
		/// </summary>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.CustomerCreditMemo.TranslateCustomerCreditMemoPropertyFilterExpression(propExpr, element);
    }
    #endregion

    #region Load

		/// <summary>
		/// Loads a existing customer credit memo by it's primary key
		/// </summary>
		/// <param name="key">A customer credit memo reference that defines the primary key of the entity you want to load.</param>
		/// <returns>An existing <see cref="CustomerCreditMemo">customer credit memo</see> entity</returns>
		/// <exception cref="System.ArgumentException">If <paramref name="key"/> is not an <see cref="EntityReference{CustomerCreditMemo}"/></exception>
		public override Sage.Zenvato.Domain.Entities.CustomerCreditMemo Load(Sage.Zenvato.Domain.Entities.EntityReference key)
		{
			Sage.Zenvato.Domain.Entities.CustomerCreditMemo result = null;

			// A reference typed for any other entity gives null here and is rejected below.
			var typedKey = key as Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.CustomerCreditMemo>;

            if (null != typedKey)
            {
				// The untyped key is forwarded. The typed check only confirms the entity type.
				result = this.Load(key.AnyKey); 
            }
            else
            {
                // The message names Job although this factory loads credit memos. It is kept word
                // for word.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
			
			return result;
		}

		/// <summary>
		/// Loads an existing customer credit memo based on a KeyInfo object.
		/// </summary>
		/// <param name="keyInfo">The kind of key created by the BL framework</param>
		/// <returns>A rich, decorated, enhanced entity</returns>
		internal override Entities.CustomerCreditMemo Load(KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();

			// The cast throws InvalidCastException if the business layer returns a non-credit-memo
			// object.
			BaseCustomerCreditMemoType wrappedCustomerCreditMemo = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoFactory.Create(keyInfo);
			// Create(object) wraps the loaded memo without defaults, so the stored values are
			// kept.
			Entities.CustomerCreditMemo customerCreditMemo = this.Create(wrappedCustomerCreditMemo);

      // PostLoad is called only on this load path.
      customerCreditMemo.PostLoad();

			return customerCreditMemo;
		}

		#endregion Load

		/// <summary>
		/// Gets an unfiltered list of customer credit memos created in, and from, the domain layer.
		/// </summary>
		/// <returns>A list of <see cref="EntityList">CustomerCreditMemo entities</see></returns>
		public EntityList List()
		{
			this.AssertOpenCompany();

			// There is no implicit filter here, so every credit memo in the open company is
			// listed.
			EntityList items = new EntityList(this.MyCompany);
			return items;
		}    
	}
}
