using System;
using System.Collections.Generic;
using domainEntity = Sage.Zenvato.Domain.Entities;
using blTypes = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Supports creation of and access to PaymentInvoiceLine objects.
	/// </summary>
	public class PaymentInvoiceLineFactory : EntityFactoryBase<domainEntity.PaymentInvoiceLine>, ISupportsFilters
	{
		/// <summary>
		/// Payment invoice lines are backed by CashDisbursementDetail, not a credit memo detail.
		/// </summary>
		internal PaymentInvoiceLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}

		/// <summary>Creates a new <see cref="domainEntity.PaymentInvoiceLine"/> object.</summary>
		/// <returns>The new <see cref="domainEntity.PaymentInvoiceLine"/> object created.</returns>
		public override domainEntity.PaymentInvoiceLine Create()
		{
			// Throws before any business logic object is made when no company is open.
			AssertOpenCompany();
			blTypes.CashDisbursementDetail bl = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();

			domainEntity.PaymentInvoiceLine ret = new domainEntity.PaymentInvoiceLine(this.MyCompany, bl);
			// Initialization runs before LoadDefaults so the defaults land on an entity the
			// factory already tracks.
			this.InitializeEntity(ret);

			ret.LoadDefaults();

			return ret;
		}

		/// <summary>Creates a new <see cref="domainEntity.PaymentInvoiceLine"/> object.</summary>
		/// <param name="initializingData">The business logic that initializes the domain object.</param>
		/// <returns>The new <see cref="domainEntity.PaymentInvoiceLine"/> object created.</returns>
		public override domainEntity.PaymentInvoiceLine Create(object initializingData)
		{
			// Checked even when the caller supplies the detail, so no entity is built for a closed
			// company.
			AssertOpenCompany();

			// pass it down if it is null so the pl factory can figure it out
			if (initializingData is blTypes.CashDisbursementDetail)
			{
				blTypes.CashDisbursementDetail bl = (blTypes.CashDisbursementDetail)initializingData;
				// An existing cash disbursement detail is wrapped without defaults, keeping the
				// values loaded from storage.
				return new domainEntity.PaymentInvoiceLine(this.MyCompany, bl);
			}
			else
			{
				// Null or any other type, including a credit memo detail, creates a new defaulted
				// line.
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
			return domainEntity.PaymentInvoiceLine.MapPaymentInvoiceLinePropertyPath(element);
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
			return domainEntity.PaymentInvoiceLine.TransformPaymentInvoiceLinePropertyValue(element, value);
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
			string baPath = domainEntity.PaymentInvoiceLine.MapPaymentInvoiceLinePropertyPath(element);
			bool isAscending = domainSort.IsAscending;
			return domainEntity.PaymentInvoiceLine.TranslatePaymentInvoiceLineSorter(element, baPath, isAscending);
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

			return domainEntity.PaymentInvoiceLine.TranslatePaymentInvoiceLinePropertyFilterExpression(
				propExpr,
				element);
		}

		#endregion

		/// <summary>
		/// Loads the <see cref="domainEntity.PaymentInvoiceLine"/> with the specified key.
		/// </summary>
		/// <param name="key">The <see cref="EntityReference"/> to the paymentinvoiceline to be loaded.</param>
		/// <returns>The paymentinvoiceline.</returns>
		public override domainEntity.PaymentInvoiceLine Load(domainEntity.EntityReference key)
		{
			domainEntity.PaymentInvoiceLine ret = null;
			// Only a reference typed to payment invoice lines passes; any other reference throws
			// ArgumentException.
			domainEntity.EntityReference<domainEntity.PaymentInvoiceLine> entityRef = key as domainEntity.EntityReference<domainEntity.PaymentInvoiceLine>;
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
		/// Loads the <see cref="domainEntity.PaymentInvoiceLine"/> with the specified key.
		/// </summary>
		/// <param name="keyInfo">Information about the objects key.</param>
		/// <returns>The paymentinvoiceline.</returns>
		internal override domainEntity.PaymentInvoiceLine Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			blTypes.CashDisbursementDetail bl = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create(keyInfo);
			// The stored detail is wrapped through Create(object), which skips defaults.
			domainEntity.PaymentInvoiceLine ret = this.Create(bl);
			// PostLoad runs only after the entity is bound to its loaded detail.
			ret.PostLoad();

			return ret;
		}

		/// <summary>
		/// Generate an <see cref="EntityList&lt;PaymentInvoiceLine&gt;"/> object.
		/// </summary>
		/// <returns>The list.</returns>
		public Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.PaymentInvoiceLine> List()
		{
			this.AssertOpenCompany();
			// The list starts empty; GetImplicitFilters below limits its contents to payment
			// invoice lines.
			return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.PaymentInvoiceLine>(this.MyCompany);
		}

		/// <summary>
		/// Limits queries to cash disbursement rows that are payment invoice lines, matching both
		/// the row number and row type filter and the JournalRowEx value.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			//we need to filter by RowType and R6/R7
			FilterExpression rowNumberRowTypeFilters = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(domainEntity.PaymentInvoiceLine).Name);
			FilterExpression compoundR6R7Filters = FilterExpression.Equal(FilterExpression.Property("PaymentInvoiceLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CashDisbursementInvoiceRow));
			// Both conditions must hold for a row to be returned.
			return FilterExpression.AndAlso(rowNumberRowTypeFilters, compoundR6R7Filters);
		}

	}

}
