using System;
using System.Collections.Generic;
using domainEntity = Sage.Zenvato.Domain.Entities;
using blTypes = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Supports creation of and access to CustomerCreditMemoSalesLine objects.
	/// </summary>
	public class CustomerCreditMemoSalesLineFactory : EntityFactoryBase<domainEntity.CustomerCreditMemoSalesLine>, ISupportsFilters
	{
		/// <summary>
		/// Restricts every query from this factory to customer credit memo sales lines, so other
		/// line kinds stored alongside them never show up in its lists.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			//we need to filter by RowType and R6/R7 
			FilterExpression rowNumberRowTypeFilters = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(domainEntity.CustomerCreditMemoSalesLine).Name);
			// The JournalRowEx match separates sales lines from the retainage and invoice lines of
			// the same credit memo, which are also built from CustomerCreditMemoDetail.
			FilterExpression rowTypeFilters = FilterExpression.Equal(FilterExpression.Property("CustomerCreditMemoSalesLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CustomerCreditMemoSalesRow));
			// Both conditions must hold; the row number and row type filter alone would still let
			// other customer credit memo line kinds through.
			return FilterExpression.AndAlso(rowNumberRowTypeFilters, rowTypeFilters);
		}

		internal CustomerCreditMemoSalesLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}

		/// <summary>Creates a new <see cref="domainEntity.CustomerCreditMemoSalesLine"/> object.</summary>
		/// <returns>The new <see cref="domainEntity.CustomerCreditMemoSalesLine"/> object created.</returns>
		public override domainEntity.CustomerCreditMemoSalesLine Create()
		{
			// Throws before any business logic object is made when no company is open.
			AssertOpenCompany();
			// A new line is backed by a fresh business logic detail from the wrapped company
			// context.
			blTypes.CustomerCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();

			domainEntity.CustomerCreditMemoSalesLine ret = new domainEntity.CustomerCreditMemoSalesLine(this.MyCompany, bl);
			// Initialization runs before LoadDefaults so the defaults are applied to an entity the
			// factory already tracks.
			this.InitializeEntity(ret);

			ret.LoadDefaults();

			return ret;
		}

		/// <summary>Creates a new <see cref="domainEntity.CustomerCreditMemoSalesLine"/> object.</summary>
		/// <param name="initializingData">The business logic that initializes the domain object.</param>
		/// <returns>The new <see cref="domainEntity.CustomerCreditMemoSalesLine"/> object created.</returns>
		public override domainEntity.CustomerCreditMemoSalesLine Create(object initializingData)
		{
			// Checked even when the caller supplies the detail, so no entity is built for a closed
			// company.
			AssertOpenCompany();

			// pass it down if it is null so the pl factory can figure it out
			if (initializingData is blTypes.CustomerCreditMemoDetail)
			{
				// An existing detail is wrapped as is, with no InitializeEntity or LoadDefaults;
				// the load path relies on this so stored values are not overwritten by defaults.
				blTypes.CustomerCreditMemoDetail bl = (blTypes.CustomerCreditMemoDetail)initializingData;
				return new domainEntity.CustomerCreditMemoSalesLine(this.MyCompany, bl);
			}
			else
			{
				// Null or any other type falls back to a brand new defaulted line rather than
				// failing.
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
			// Only the element part of the path is mapped; the entity class holds the actual name
			// table.
			string element = GetElementFromPropertyPath(propertyPath, false);
			return domainEntity.CustomerCreditMemoSalesLine.MapCustomerCreditMemoSalesLinePropertyPath(element);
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
			return domainEntity.CustomerCreditMemoSalesLine.TransformCustomerCreditMemoSalesLinePropertyValue(element, value);
		}

		/// <summary>
		/// Translates a <see cref="SortExpression"/> in the domain context to one in the business logic context.
		/// </summary>
		/// <param name="domainSort">The sort expression in the domain context.</param>
		/// <returns>The sort express in the business logic context.</returns>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// The element is mapped to its business logic path and passed along with the domain
			// element, so the entity can decide how to sort it.
			string element = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string baPath = domainEntity.CustomerCreditMemoSalesLine.MapCustomerCreditMemoSalesLinePropertyPath(element);
			bool isAscending = domainSort.IsAscending;
			return domainEntity.CustomerCreditMemoSalesLine.TranslateCustomerCreditMemoSalesLineSorter(element, baPath, isAscending);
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

			return domainEntity.CustomerCreditMemoSalesLine.TranslateCustomerCreditMemoSalesLinePropertyFilterExpression(
				propExpr,
				element);
		}

		#endregion

		/// <summary>
		/// Loads the <see cref="domainEntity.CustomerCreditMemoSalesLine"/> with the specified key.
		/// </summary>
		/// <param name="key">The <see cref="EntityReference"/> to the customercreditmemosalesline to be loaded.</param>
		/// <returns>The customercreditmemosalesline.</returns>
		public override domainEntity.CustomerCreditMemoSalesLine Load(domainEntity.EntityReference key)
		{
			// Only a reference typed to this entity is accepted; references to other entities fail
			// the cast and throw.
			domainEntity.CustomerCreditMemoSalesLine ret = null;
			domainEntity.EntityReference<domainEntity.CustomerCreditMemoSalesLine> entityRef = key as domainEntity.EntityReference<domainEntity.CustomerCreditMemoSalesLine>;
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
		/// Loads the <see cref="domainEntity.CustomerCreditMemoSalesLine"/> with the specified key.
		/// </summary>
		/// <param name="keyInfo">Information about the objects key.</param>
		/// <returns>The customercreditmemosalesline.</returns>
		internal override domainEntity.CustomerCreditMemoSalesLine Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			// Wrapping goes through Create(object), so the loaded detail keeps its stored values
			// and gets no defaults.
			this.AssertOpenCompany();
			blTypes.CustomerCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create(keyInfo);
			domainEntity.CustomerCreditMemoSalesLine ret = this.Create(bl);
			// PostLoad runs after wrapping, once the entity is bound to its detail.
			ret.PostLoad();

			return ret;
		}

		/// <summary>
		/// Generate an <see cref="EntityList&lt;CustomerCreditMemoSalesLine&gt;"/> object.
		/// </summary>
		/// <returns>The list.</returns>
		public Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemoSalesLine> List()
		{
			// The list is built empty here; this factory's implicit filters limit its contents to
			// sales lines.
			this.AssertOpenCompany();
			return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemoSalesLine>(this.MyCompany);
		}
	}
}
