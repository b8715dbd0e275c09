using System;
using System.Collections.Generic;
using domainEntity = Sage.Zenvato.Domain.Entities;
using blTypes = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Supports creation of and access to CustomerCreditMemoRetainageLine objects.
	/// </summary>
	public class CustomerCreditMemoRetainageLineFactory : EntityFactoryBase<domainEntity.CustomerCreditMemoRetainageLine>, ISupportsFilters
	{
		/// <summary>
		/// Unlike the sales and invoice line factories, only JournalRowEx is matched here, with no
		/// row number or row type condition.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			// Retainage lines share CustomerCreditMemoDetail with sales and invoice lines, so this
			// value is the only thing that keeps those lines out of the results.
			FilterExpression JournalRowExFilters = FilterExpression.Equal(FilterExpression.Property("CustomerCreditMemoRetainageLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CustomerCreditMemoRetainageRow));
			return JournalRowExFilters;
		}

		internal CustomerCreditMemoRetainageLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}

		/// <summary>Creates a new <see cref="domainEntity.CustomerCreditMemoRetainageLine"/> object.</summary>
		/// <returns>The new <see cref="domainEntity.CustomerCreditMemoRetainageLine"/> object created.</returns>
		public override domainEntity.CustomerCreditMemoRetainageLine Create()
		{
			// Throws before any business logic object is made when no company is open.
			AssertOpenCompany();
			// A new line is backed by a fresh customer credit memo detail from the wrapped company
			// context.
			blTypes.CustomerCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();

			domainEntity.CustomerCreditMemoRetainageLine ret = new domainEntity.CustomerCreditMemoRetainageLine(this.MyCompany, bl);
			// Initialization runs before LoadDefaults so the defaults are applied to an entity the
			// factory already tracks.
			this.InitializeEntity(ret);

			ret.LoadDefaults();

			return ret;
		}

		/// <summary>Creates a new <see cref="domainEntity.CustomerCreditMemoRetainageLine"/> object.</summary>
		/// <param name="initializingData">The business logic that initializes the domain object.</param>
		/// <returns>The new <see cref="domainEntity.CustomerCreditMemoRetainageLine"/> object created.</returns>
		public override domainEntity.CustomerCreditMemoRetainageLine Create(object initializingData)
		{
			// Checked even when the caller supplies the detail, so no entity is built for a closed
			// company.
			AssertOpenCompany();

			// pass it down if it is null so the pl factory can figure it out
			if (initializingData is blTypes.CustomerCreditMemoDetail)
			{
				blTypes.CustomerCreditMemoDetail bl = (blTypes.CustomerCreditMemoDetail)initializingData;
				// An existing detail is wrapped without initialization or defaults; Load depends
				// on this so stored values stay unchanged.
				return new domainEntity.CustomerCreditMemoRetainageLine(this.MyCompany, bl);
			}
			else
			{
				// Null or any other type falls back to a new defaulted line rather than failing.
				return this.Create();
			}
		}

		#region ISupportsFilters Members

		/// <summary>
		/// Maps property paths in the specified domain context to the appropriate names in the
		/// business logic context.
		/// </summary>
		/// <param name="propertyPath">The property path in the domain context.</param>
		/// <returns>The property path in the business logic context.</returns>
		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			// Only the element part of the path is mapped; the name table lives in the entity
			// class.
			string element = GetElementFromPropertyPath(propertyPath, false);
			return domainEntity.CustomerCreditMemoRetainageLine.MapCustomerCreditMemoRetainageLinePropertyPath(element);
		}

		/// <summary>
		/// Transforms the value in the domain context of the specified property path to the appropriate value
		/// in the business logic context.
		/// </summary>
		/// <param name="propertyPath">The property path.</param>
		/// <param name="value">The property value in the domain context.</param>
		/// <returns>The property value in the business logic context.</returns>
		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string element = GetElementFromPropertyPath(propertyPath, false);
			return domainEntity.CustomerCreditMemoRetainageLine.TransformCustomerCreditMemoRetainageLinePropertyValue(element, value);
		}

		/// <summary>
		/// Translates a <see cref="SortExpression"/> in the domain context to one in the business logic context.
		/// </summary>
		/// <param name="domainSort">The sort expression in the domain context.</param>
		/// <returns>The sort express in the business logic context.</returns>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// The entity receives both the domain element and its mapped business logic path to
			// build the sort.
			string element = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string baPath = domainEntity.CustomerCreditMemoRetainageLine.MapCustomerCreditMemoRetainageLinePropertyPath(element);
			bool isAscending = domainSort.IsAscending;
			return domainEntity.CustomerCreditMemoRetainageLine.TranslateCustomerCreditMemoRetainageLineSorter(element, baPath, isAscending);
		}

		/// <summary>
		/// Translates a <see cref="FilterExpression"/> in the domain context to one in the business logic context.
		/// </summary>
		/// <param name="propExpr">The property filter expression in the domain context.</param>
		/// <param name="propertyPath">The property path in the domain context.</param>
		/// <returns>The filter expression in the business logic context.</returns>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			string element = GetElementFromPropertyPath(propertyPath, false);
			return domainEntity.CustomerCreditMemoRetainageLine.TranslateCustomerCreditMemoRetainageLinePropertyFilterExpression(
				propExpr,
				element);
		}

		#endregion

		/// <summary>
		/// Loads the <see cref="domainEntity.CustomerCreditMemoRetainageLine"/> with the specified key.
		/// </summary>
		/// <param name="key">The <see cref="EntityReference"/> to the customercreditmemoretainageline to be loaded.</param>
		/// <returns>The customercreditmemoretainageline.</returns>
		public override domainEntity.CustomerCreditMemoRetainageLine Load(domainEntity.EntityReference key)
		{
			domainEntity.CustomerCreditMemoRetainageLine ret = null;
			// Only a reference typed to retainage lines passes; any other reference throws
			// ArgumentException.
			domainEntity.EntityReference<domainEntity.CustomerCreditMemoRetainageLine> entityRef = key as domainEntity.EntityReference<domainEntity.CustomerCreditMemoRetainageLine>;
			if (entityRef != null)
			{
				// Passes the untyped key on to the KeyInfoBase overload, which reads the stored
				// detail.
				ret = this.Load(key.AnyKey);
			}
			else
			{
				throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
			}

			return ret;
		}

		/// <summary>
		/// Loads the <see cref="domainEntity.CustomerCreditMemoRetainageLine"/> with the specified key.
		/// </summary>
		/// <param name="keyInfo">Information about the objects key.</param>
		/// <returns>The customercreditmemoretainageline.</returns>
		internal override domainEntity.CustomerCreditMemoRetainageLine Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			// The stored detail is wrapped through Create(object), which skips defaults.
			blTypes.CustomerCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create(keyInfo);
			domainEntity.CustomerCreditMemoRetainageLine ret = this.Create(bl);
			// PostLoad runs only after the entity is bound to its loaded detail.
			ret.PostLoad();

			return ret;
		}

		/// <summary>
		/// Generate an <see cref="EntityList&lt;CustomerCreditMemoRetainageLine&gt;"/> object.
		/// </summary>
		/// <returns>The list.</returns>
		public Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemoRetainageLine> List()
		{
			// The list starts empty; the JournalRowEx filter limits it to retainage lines.
			this.AssertOpenCompany();
			return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemoRetainageLine>(this.MyCompany);
		}
	}
}
