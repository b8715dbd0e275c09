using System;
using System.Collections.Generic;
using domainEntity = Sage.Zenvato.Domain.Entities;
using blTypes = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Supports creation of and access to VendorCreditMemoPurchasesLine objects.
	/// </summary>
	public class VendorCreditMemoPurchasesLineFactory : EntityFactoryBase<domainEntity.VendorCreditMemoPurchasesLine>, ISupportsFilters
	{
		/// <summary>
		/// Restricts queries to vendor credit memo purchases lines by row number and row type and
		/// by the JournalRowEx value.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			//we need to filter by RowType and R6/R7 
			FilterExpression rowNumberRowTypeFilters = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(domainEntity.VendorCreditMemoPurchasesLine).Name);
			// This JournalRowEx value separates purchases lines from other rows that pass the row
			// number and row type filter.
			FilterExpression rowTypeFilters = FilterExpression.Equal(FilterExpression.Property("VendorCreditMemoPurchasesLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.VendorCreditMemoPurchasesRow));
			// Both conditions must hold for a row to be returned.
			return FilterExpression.AndAlso(rowNumberRowTypeFilters, rowTypeFilters);
		}

		internal VendorCreditMemoPurchasesLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}

		/// <summary>Creates a new <see cref="domainEntity.VendorCreditMemoPurchasesLine"/> object.</summary>
		/// <returns>The new <see cref="domainEntity.VendorCreditMemoPurchasesLine"/> object created.</returns>
		public override domainEntity.VendorCreditMemoPurchasesLine Create()
		{
			// Throws before any business logic object is made when no company is open.
			AssertOpenCompany();
			// A new line is backed by a fresh vendor credit memo detail from the wrapped company
			// context.
			blTypes.VendorCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create();

			domainEntity.VendorCreditMemoPurchasesLine ret = new domainEntity.VendorCreditMemoPurchasesLine(this.MyCompany, bl);
			// Initialization runs before LoadDefaults so the defaults land on an entity the
			// factory already tracks.
			this.InitializeEntity(ret);

			ret.LoadDefaults();

			return ret;
		}

		/// <summary>Creates a new <see cref="domainEntity.VendorCreditMemoPurchasesLine"/> object.</summary>
		/// <param name="initializingData">The business logic that initializes the domain object.</param>
		/// <returns>The new <see cref="domainEntity.VendorCreditMemoPurchasesLine"/> object created.</returns>
		public override domainEntity.VendorCreditMemoPurchasesLine Create(object initializingData)
		{
			// Checked even when the caller supplies the detail, so no entity is built for a closed
			// company.
			AssertOpenCompany();

			// pass it down if it is null so the pl factory can figure it out
			if (initializingData is blTypes.VendorCreditMemoDetail)
			{
				blTypes.VendorCreditMemoDetail bl = (blTypes.VendorCreditMemoDetail)initializingData;
				// An existing detail is wrapped without initialization or defaults, keeping the
				// values loaded from storage.
				return new domainEntity.VendorCreditMemoPurchasesLine(this.MyCompany, bl);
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
			return domainEntity.VendorCreditMemoPurchasesLine.MapVendorCreditMemoPurchasesLinePropertyPath(element);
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
			return domainEntity.VendorCreditMemoPurchasesLine.TransformVendorCreditMemoPurchasesLinePropertyValue(element, value);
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
			string baPath = domainEntity.VendorCreditMemoPurchasesLine.MapVendorCreditMemoPurchasesLinePropertyPath(element);
			bool isAscending = domainSort.IsAscending;
			return domainEntity.VendorCreditMemoPurchasesLine.TranslateVendorCreditMemoPurchasesLineSorter(element, baPath, isAscending);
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

			return domainEntity.VendorCreditMemoPurchasesLine.TranslateVendorCreditMemoPurchasesLinePropertyFilterExpression(
				propExpr,
				element);
		}

		#endregion

		/// <summary>
		/// Loads the <see cref="domainEntity.VendorCreditMemoPurchasesLine"/> with the specified key.
		/// </summary>
		/// <param name="key">The <see cref="EntityReference"/> to the vendorcreditmemopurchasesline to be loaded.</param>
		/// <returns>The vendorcreditmemopurchasesline.</returns>
		public override domainEntity.VendorCreditMemoPurchasesLine Load(domainEntity.EntityReference key)
		{
			domainEntity.VendorCreditMemoPurchasesLine ret = null;
			// Only a reference typed to purchases lines passes; any other reference throws
			// ArgumentException.
			domainEntity.EntityReference<domainEntity.VendorCreditMemoPurchasesLine> entityRef = key as domainEntity.EntityReference<domainEntity.VendorCreditMemoPurchasesLine>;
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
		/// Loads the <see cref="domainEntity.VendorCreditMemoPurchasesLine"/> with the specified key.
		/// </summary>
		/// <param name="keyInfo">Information about the objects key.</param>
		/// <returns>The vendorcreditmemopurchasesline.</returns>
		internal override domainEntity.VendorCreditMemoPurchasesLine Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();
			blTypes.VendorCreditMemoDetail bl = this.MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create(keyInfo);
			// The stored detail is wrapped through Create(object), which skips defaults.
			domainEntity.VendorCreditMemoPurchasesLine ret = this.Create(bl);
			// PostLoad runs only after the entity is bound to its loaded detail.
			ret.PostLoad();

			return ret;
		}

		/// <summary>
		/// Generate an <see cref="EntityList&lt;VendorCreditMemoPurchasesLine&gt;"/> object.
		/// </summary>
		/// <returns>The list.</returns>
		public Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.VendorCreditMemoPurchasesLine> List()
		{
			this.AssertOpenCompany();
			// The list starts empty; the implicit filters limit its contents to purchases lines.
			return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.VendorCreditMemoPurchasesLine>(this.MyCompany);
		}
	}
}
