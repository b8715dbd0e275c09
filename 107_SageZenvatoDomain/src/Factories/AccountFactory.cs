using System;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using EntityList=Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.Account>;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BaseAccountType = Sage.Zenvato.BusinessLogic.Account;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="Account"/> objects.
	/// </summary>
	public class AccountFactory : Sage.Zenvato.Domain.Factories.EntityFactoryBase<Sage.Zenvato.Domain.Entities.Account>, 
		Sage.Zenvato.Domain.Factories.ISupportsFilters
	{

		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal AccountFactory(CompanyContext owningContext) : base(owningContext)
		{

		}

		/// <summary>
		/// Creates a new, unsaved <see cref="Account"/> object.
		/// </summary>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.Account-->account entity</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Sage.Zenvato.Domain.Common.DomainProgrammingException.#ctor(System.String,Sage.Sage.DALRONO.RALNONO.Framework.Common.Resources.IResourceMessage)", Justification = "The method that creates the message throws an exception itself, so we know it's not null.")]
		public override Sage.Zenvato.Domain.Entities.Account Create()
		{

			// The open company is checked before the business-layer factories are reached through
			// MyCompany.
			this.AssertOpenCompany();

			// The business-layer account is created first, then wrapped, so the domain account is
			// never left without backing data.
			BaseAccountType wrappedAccount = this.MyCompany.WrappedContext.Factories.AccountFactory.Create();
      Entities.Account account = new Sage .Zenvato.Domain.Entities.Account(MyCompany, wrappedAccount);
			// This factory adds no initialization of its own. The base keys and defaults are
			// applied before LoadDefaults.
			this.InitializeEntity(account);

			account.LoadDefaults();

			return account;
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="Account"/> object.
		/// </summary>
		/// <param name="initializingData">Data used to initialize the new account entity</param>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.Account-->account</returns>
		public override Entities.Account Create(object initializingData)
		{
			// Null or any non-account value gives a new, defaulted account instead of an error.
			this.AssertOpenCompany();

			if (initializingData is BaseAccountType) //initializingData is a BaseLedgerAccount
			{
				// Existing data is wrapped only. InitializeEntity and LoadDefaults are skipped, so
				// stored values stay as they are.
				return new Entities.Account(MyCompany, (BaseAccountType) initializingData);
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
      return Sage.Zenvato.Domain.Entities.Account.MapAccountPropertyPath(element);
    }
    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.Account.TransformAccountPropertyValue(element, value);
    }
		/// <summary>
		/// Only IsAscending is carried over from the domain sort. The entity rebuilds the rest from
		/// the element.
		/// </summary>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);

      string entityPropertyPath = Sage.Zenvato.Domain.Entities.Account.MapAccountPropertyPath(element);
			bool isAscending = domainSort.IsAscending;
      return Sage.Zenvato.Domain.Entities.Account.TranslateAccountSorter(element, entityPropertyPath, isAscending);
    }
		/// <summary>
		/// The separate propertyPath argument decides the element, not the path inside propExpr.
		/// </summary>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.Account.TranslateAccountPropertyFilterExpression(propExpr, element);
    }
    #endregion

    #region Load

		/// <summary>
		/// Loads a existing account by it's primary key
		/// </summary>
		/// <param name="key">A account reference that defines the primary key of the entity you want to load.</param>
		/// <returns>An existing <see cref="Account">account</see> entity</returns>
		/// <exception cref="System.ArgumentException">If <paramref name="key"/> is not an <see cref="EntityReference{Account}"/></exception>
		public override Sage.Zenvato.Domain.Entities.Account Load(Sage.Zenvato.Domain.Entities.EntityReference key)
		{
			Sage.Zenvato.Domain.Entities.Account result = null;

			// Any reference typed for another entity gives null here and is rejected below.
			var typedKey = key as Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>;

            if (null != typedKey)
            {
				// The untyped key is forwarded. The typed check only confirms that the reference
				// is for an account.
				result = this.Load(key.AnyKey); 
            }
            else
            {
                // The message names Job although this factory loads accounts. It is kept word for
                // word.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
			
			return result;
		}

		/// <summary>
		/// Loads an existing account based on a KeyInfo object.
		/// </summary>
		/// <param name="keyInfo">The kind of key created by the BL framework</param>
		/// <returns>A rich, decorated, enhanced entity</returns>
		internal override Entities.Account Load(KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();

			// The cast throws InvalidCastException if the business layer returns a non-account
			// object.
			BaseAccountType wrappedAccount = this.MyCompany.WrappedContext.Factories.AccountFactory.Create(keyInfo);
			// Create(object) wraps without applying defaults, so the loaded values are kept.
			Entities.Account account = this.Create(wrappedAccount);

      // PostLoad is called only on this load path.
      account.PostLoad();

			return account;
		}

		#endregion Load

		/// <summary>
		/// Gets an unfiltered list of accounts created in, and from, the domain layer.
		/// </summary>
		/// <returns>A list of <see cref="EntityList">Account entities</see></returns>
		public EntityList List()
		{
			this.AssertOpenCompany();

			// There is no implicit filter here, so the list covers every account in the open
			// company.
			EntityList items = new EntityList(this.MyCompany);
			return items;
		}    
	}
}
