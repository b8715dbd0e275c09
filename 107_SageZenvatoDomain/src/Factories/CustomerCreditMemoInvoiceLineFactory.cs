using System;
using System.Collections.Generic;
using domainEntity = Sage.Zenvato.Domain.Entities;
using blTypes = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Supports creation of and access to CustomerCreditMemoInvoiceLine objects.
	/// </summary>
	public class CustomerCreditMemoInvoiceLineFactory : EntityFactoryBase<domainEntity.CustomerCreditMemoInvoiceLine>, ISupportsFilters
	{
		/// <summary>
		/// Restricts queries to customer credit memo invoice lines, which share
		/// CustomerCreditMemoDetail with the sales and retainage lines.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			//we need to filter by RowType and R6/R7 
			FilterExpression rowNumberRowTypeFilters = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(domainEntity.CustomerCreditMemoInvoiceLine).Name);
			// This JournalRowEx value separates invoice lines from sales lines that pass the same
			// row number and row type filter.
			FilterExpression rowTypeFilters = FilterExpression.Equal(FilterExpression.Property("CustomerCreditMemoInvoiceLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CustomerCreditMemoInvoiceRow));
			// Both conditions must hold for a row to be returned.
			return FilterExpression.AndAlso(rowNumberRowTypeFilters, rowTypeFilters);
		}

		internal CustomerCreditMemoInvoiceLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}

		/// <summary>Creates a new <see cref="domainEntity.CustomerCreditMemoInvoiceLine"/> object.</summary>
		/// <returns>The new <see cref="domainEntity.CustomerCreditMemoInvoiceLine"/> object created.</returns>
		public override domainEntity.CustomerCreditMemoInvoiceLine Create()
		{
			// Throws before any business logic object is made when no company is open.
			AssertOpenCompany();
			// A new line is backed by a fresh customer credit memo detail from the wrapped company
			// context.
			blTypes.CustomerCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();

			domainEntity.CustomerCreditMemoInvoiceLine ret = new domainEntity.CustomerCreditMemoInvoiceLine(this.MyCompany, bl);
			// Initialization runs before LoadDefaults so the defaults land on an entity the
			// factory already tracks.
			this.InitializeEntity(ret);

			ret.LoadDefaults();

			return ret;
		}

		/// <summary>Creates a new <see cref="domainEntity.CustomerCreditMemoInvoiceLine"/> object.</summary>
		/// <param name="initializingData">The business logic that initializes the domain object.</param>
		/// <returns>The new <see cref="domainEntity.CustomerCreditMemoInvoiceLine"/> object created.</returns>
		public override domainEntity.CustomerCreditMemoInvoiceLine Create(object initializingData)
		{
			// Checked even when the caller supplies the detail, so no entity is built for a closed
			// company.
			AssertOpenCompany();

			// pass it down if it is null so the pl factory can figure it out
			if (initializingData is blTypes.CustomerCreditMemoDetail)
			{
				blTypes.CustomerCreditMemoDetail bl = (blTypes.CustomerCreditMemoDetail)initializingData;
				// An existing detail is wrapped without initialization or defaults, keeping the
				// values loaded from storage.
				return new domainEntity.CustomerCreditMemoInvoiceLine(this.MyCompany, bl);
			}
			else
			{
				// Null or any other type creates a new defaulted line instead of failing.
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
			return domainEntity.CustomerCreditMemoInvoiceLine.MapCustomerCreditMemoInvoiceLinePropertyPath(element);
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
			return domainEntity.CustomerCreditMemoInvoiceLine.TransformCustomerCreditMemoInvoiceLinePropertyValue(element, value);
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
			string baPath = domainEntity.CustomerCreditMemoInvoiceLine.MapCustomerCreditMemoInvoiceLinePropertyPath(element);
			bool isAscending = domainSort.IsAscending;
			return domainEntity.CustomerCreditMemoInvoiceLine.TranslateCustomerCreditMemoInvoiceLineSorter(element, baPath, isAscending);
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

			return domainEntity.CustomerCreditMemoInvoiceLine.TranslateCustomerCreditMemoInvoiceLinePropertyFilterExpression(
				propExpr,
				element);
		}

		#endregion

		/// <summary>
		/// Loads the <see cref="domainEntity.CustomerCreditMemoInvoiceLine"/> with the specified key.
		/// </summary>
		/// <param name="key">The <see cref="EntityReference"/> to the customercreditmemoinvoiceline to be loaded.</param>
		/// <returns>The customercreditmemoinvoiceline.</returns>
		public override domainEntity.CustomerCreditMemoInvoiceLine Load(domainEntity.EntityReference key)
		{
			domainEntity.CustomerCreditMemoInvoiceLine ret = null;
			// Only a reference typed to invoice lines passes; any other reference throws
			// ArgumentException.
			domainEntity.EntityReference<domainEntity.CustomerCreditMemoInvoiceLine> entityRef = key as domainEntity.EntityReference<domainEntity.CustomerCreditMemoInvoiceLine>;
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
		/// Loads the <see cref="domainEntity.CustomerCreditMemoInvoiceLine"/> with the specified key.
		/// </summary>
		/// <param name="keyInfo">Information about the objects key.</param>
		/// <returns>The customercreditmemoinvoiceline.</returns>
		internal override domainEntity.CustomerCreditMemoInvoiceLine Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			blTypes.CustomerCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create(keyInfo);
			// The stored detail is wrapped through Create(object), which skips defaults.
			domainEntity.CustomerCreditMemoInvoiceLine ret = this.Create(bl);
			// PostLoad runs only after the entity is bound to its loaded detail.
			ret.PostLoad();

			return ret;
		}

		/// <summary>
		/// Generate an <see cref="EntityList&lt;CustomerCreditMemoInvoiceLine&gt;"/> object.
		/// </summary>
		/// <returns>The list.</returns>
		public Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemoInvoiceLine> List()
		{
			this.AssertOpenCompany();
			// The list starts empty; the implicit filters limit its contents to invoice lines.
			return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemoInvoiceLine>(this.MyCompany);
		}
	}
}
