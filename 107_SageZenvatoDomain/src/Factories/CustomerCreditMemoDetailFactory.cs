/*
 * Turns business logic customer credit memo detail rows into domain entities, and picks the entity
 * type from the row's journal row kind. Invoice, sales and retainage rows go to their own line
 * factories on the company. Other kinds become a plain CustomerCreditMemoDetail. Loading by key
 * fetches the row through the wrapped factory and sends it through the same dispatch, so a load
 * can return any of those line types. The factory also supplies an implicit filter on row number
 * and row type, and forwards filter and sort translation to static helpers on the entity.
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
using CustomerCreditMemoDetail = Sage.Zenvato.Domain.Entities.CustomerCreditMemoDetail;
using PteCustomerCreditMemoDetail = Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Factory class for creating instances of <see cref="CustomerCreditMemoDetail"/>.
	/// </summary>
	public class CustomerCreditMemoDetailFactory : EntityFactoryBase<CustomerCreditMemoDetail>, ISupportsFilters
	{
		/// <summary>
		/// Create an instance of <see cref="CustomerCreditMemoDetail"/> initialized with the provided data.
		/// </summary>
		/// <param name="initializingData">Data to initialize the new instance with.  Types understood are
		/// <see cref="PteCustomerCreditMemoDetail"/>.</param>
		public override CustomerCreditMemoDetail Create(
			Object initializingData)
		{
			// The variable starts as null, and each branch below assigns it before the return.
			CustomerCreditMemoDetail domainCustomerCreditMemoDetail = null;

			AssertOpenCompany();

			if( initializingData is PteCustomerCreditMemoDetail)
			{
				PteCustomerCreditMemoDetail pteCustomerCreditMemoDetail = (PteCustomerCreditMemoDetail)initializingData;

				// The journal row kind picks the concrete line type. For example, a row whose
				// JournalRowEx is CustomerCreditMemoSalesRow comes back from the sales line
				// factory, typed here as the base detail.
				switch( pteCustomerCreditMemoDetail.JournalRowEx)
				{
				case JournalRowExType.CustomerCreditMemoInvoiceRow:
					domainCustomerCreditMemoDetail = MyCompany.Factories.CustomerCreditMemoInvoiceLineFactory.Create(pteCustomerCreditMemoDetail);
					break;
				case JournalRowExType.CustomerCreditMemoSalesRow:
					domainCustomerCreditMemoDetail = MyCompany.Factories.CustomerCreditMemoSalesLineFactory.Create(pteCustomerCreditMemoDetail);
					break;
				case JournalRowExType.CustomerCreditMemoRetainageRow:
					domainCustomerCreditMemoDetail = MyCompany.Factories.CustomerCreditMemoRetainageLineFactory.Create(pteCustomerCreditMemoDetail);
					break;
				// A row kind that has no line factory of its own is still wrapped as the base
				// entity rather than rejected.
				default:
					domainCustomerCreditMemoDetail = new CustomerCreditMemoDetail(MyCompany, pteCustomerCreditMemoDetail);
					break;
				}
			}
			else
			{
				// Anything other than a wrapped detail row, null included, gives a new empty
				// detail with defaults loaded.
				domainCustomerCreditMemoDetail = Create();
			}

			return domainCustomerCreditMemoDetail;
		}
		/// <summary>
		/// Lists from this factory keep only rows whose row number is not zero and whose row type
		/// is Normal. The row number term and the row type term are joined with AndAlso, so a row
		/// must pass both.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			// A row with row number zero is left out, whatever its row type.
			BinaryFilterExpression rowNumberFilter =
							FilterExpression.NotEqual(
								FilterExpression.Property("CustomerCreditMemoDetail.RowNumber"),
								FilterExpression.Constant(0));

			BinaryFilterExpression invItemFilter = FilterExpression.Equal(
					FilterExpression.Property("CustomerCreditMemoDetail.RowType"),
					FilterExpression.Constant(JrnlRowType.Normal));

			FilterExpression itemCategoryFilter = FilterExpression.Equal(
					FilterExpression.Property("CustomerCreditMemoDetail.RowType"),
					FilterExpression.Constant(JrnlRowType.Normal));

			FilterExpression invItemFilterOrItemCategoryFilter = FilterExpression.OrElse(
				invItemFilter, itemCategoryFilter);

			return FilterExpression.AndAlso(rowNumberFilter,
				invItemFilterOrItemCategoryFilter);

		}

		internal CustomerCreditMemoDetailFactory(CompanyContext owningContext)
			: base(owningContext)
		{

		}

		/// <summary>
		/// Create an empty instance of <see cref="CustomerCreditMemoDetail"/>
		/// </summary>
		public override CustomerCreditMemoDetail Create()
		{
			AssertOpenCompany();

			// A new detail starts from the wrapped factory's blank row, then gets initialization
			// and defaults in that order.
			var pteCustomerCreditMemoDetail = MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();
			var entity = new CustomerCreditMemoDetail(MyCompany, pteCustomerCreditMemoDetail);

			InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

		#region ISupportsFilters Members

		/// <summary>
		/// Each filter member reduces the path to its element name and defers to the static mapping
		/// helpers on CustomerCreditMemoDetail.
		/// </summary>
		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

            return CustomerCreditMemoDetail.MapCustomerCreditMemoDetailPropertyPath(elementName);
		}

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

			return CustomerCreditMemoDetail.TransformCustomerCreditMemoDetailPropertyValue(elementName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// The sorter receives both the bare name and its mapped path, and keeps the requested
			// direction.
			string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mappedPath = CustomerCreditMemoDetail.MapCustomerCreditMemoDetailPropertyPath(propName);
			bool sortAscending = domainSort.IsAscending;

			return CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailSorter(propName, mappedPath, sortAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);

			return CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailPropertyFilterExpression(propExpr, propertyName);
		}

		#endregion

		/// <summary>
		/// Load an instance of <see cref="CustomerCreditMemoDetail"/> referred to by key.
		/// </summary>
		/// <param name="key">EntityReference that refers to a CustomerCreditMemoDetail.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "LoadBegin should always work")]
		public override CustomerCreditMemoDetail Load(EntityReference key)
		{
			CustomerCreditMemoDetail pte = null;
			// A null key, or a reference typed for another entity, fails the cast and raises
			// ArgumentException.
			EntityReference<CustomerCreditMemoDetail> typedKey = key as EntityReference<CustomerCreditMemoDetail>;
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

		internal override CustomerCreditMemoDetail Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

			// Loading goes through Create(Object) instead of building the entity directly. The
			// stored row's journal row kind therefore decides which line type comes back, and
			// PostLoad runs on that instance.
			PteCustomerCreditMemoDetail pteCustomerCreditMemoDetail = MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create(keyInfo);
			CustomerCreditMemoDetail entity = this.Create(pteCustomerCreditMemoDetail);
			entity.PostLoad();
			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="EntityList{CustomerCreditMemoDetail}"/>.
		/// </summary>
		public EntityList<CustomerCreditMemoDetail> List()
		{
			AssertOpenCompany();

			// The list is tied to the owning company that this factory serves.
			return new EntityList<CustomerCreditMemoDetail>(MyCompany);
		}



	}
}
