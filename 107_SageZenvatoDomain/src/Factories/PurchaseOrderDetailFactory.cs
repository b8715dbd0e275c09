/*
 * Builds PurchaseOrderDetail domain entities around business logic purchase order detail rows from
 * the company's wrapped context. A new row comes from the wrapped factory and gets initialization
 * and then defaults. An existing row is wrapped as given. Loading by key fetches the row by key
 * info, wraps it and calls PostLoad. Lists are limited by the shared row number and row type
 * filter from TransactionDetailFactory, and filter and sort translation is forwarded to static
 * helpers on the entity.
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
using PurchaseOrderDetail = Sage.Zenvato.Domain.Entities.PurchaseOrderDetail;
using PtePurchaseOrderDetail = Sage.Zenvato.BusinessLogic.PurchaseOrderDetail;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Factory class for creating instances of <see cref="PurchaseOrderDetail"/>.
	/// </summary>
	public class PurchaseOrderDetailFactory : EntityFactoryBase<PurchaseOrderDetail>, ISupportsFilters
	{
		internal PurchaseOrderDetailFactory(CompanyContext owningContext)
			: base(owningContext)
		{

		}

		/// <summary>
		/// Create an empty instance of <see cref="PurchaseOrderDetail"/>
		/// </summary>
		public override PurchaseOrderDetail Create()
		{
			AssertOpenCompany();

			// A new detail starts from the wrapped factory's blank row. InitializeEntity then runs
			// before LoadDefaults, so defaults see a set up entity.
			var ptepurchaseOrderDetail = MyCompany.WrappedContext.Factories.PurchaseOrderDetailFactory.Create();
			var entity = new PurchaseOrderDetail(MyCompany, ptepurchaseOrderDetail);

			InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="PurchaseOrderDetail"/> initialized with the provided data.
		/// </summary>
		/// <param name="initializingData">Data to initialize the new instance with.  Types understood are
		/// <see cref="PtePurchaseOrderDetail"/>.</param>
		public override PurchaseOrderDetail Create(
			Object initializingData)
		{
			AssertOpenCompany();

            // Only a wrapped purchase order detail row is accepted as data. It is wrapped without
            // InitializeEntity or LoadDefaults, so its stored values are kept. Anything else, null
            // included, gives a new empty detail.
            if (initializingData is PtePurchaseOrderDetail)
            {
                PtePurchaseOrderDetail ptepurchaseOrderDetail = (PtePurchaseOrderDetail)initializingData;
                return new PurchaseOrderDetail(MyCompany, ptepurchaseOrderDetail);
            }

			return Create();
		}

		#region ISupportsFilters Members

		/// <summary>
		/// Each filter member reduces the path to its element name and defers to the static mapping
		/// helpers on PurchaseOrderDetail.
		/// </summary>
		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

            return PurchaseOrderDetail.MapPurchaseOrderDetailPropertyPath(elementName);
		}

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

			return PurchaseOrderDetail.TransformPurchaseOrderDetailPropertyValue(elementName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			// The sorter receives both the bare name and its mapped path, and keeps the requested
			// direction.
			string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mappedPath = PurchaseOrderDetail.MapPurchaseOrderDetailPropertyPath(propName);
			bool sortAscending = domainSort.IsAscending;

			return PurchaseOrderDetail.TranslatePurchaseOrderDetailSorter(propName, mappedPath, sortAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);

			return PurchaseOrderDetail.TranslatePurchaseOrderDetailPropertyFilterExpression(propExpr, propertyName);
		}

		#endregion

		/// <summary>
		/// Load an instance of <see cref="PurchaseOrderDetail"/> referred to by key.
		/// </summary>
		/// <param name="key">EntityReference that refers to a PurchaseOrderDetail.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "LoadBegin should always work")]
		public override PurchaseOrderDetail Load(EntityReference key)
		{
			PurchaseOrderDetail pte = null;
			// A null key, or a reference typed for another entity, fails the cast and raises
			// ArgumentException.
			EntityReference<PurchaseOrderDetail> typedKey = key as EntityReference<PurchaseOrderDetail>;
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

		internal override PurchaseOrderDetail Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

			// The row is fetched by key info and wrapped through Create(Object), which skips
			// defaults. PostLoad then runs on the result.
			PtePurchaseOrderDetail ptepurchaseOrderDetail = MyCompany.WrappedContext.Factories.PurchaseOrderDetailFactory.Create(keyInfo);
			PurchaseOrderDetail entity = this.Create(ptepurchaseOrderDetail);
			entity.PostLoad();
			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="EntityList{PurchaseOrderDetail}"/>.
		/// </summary>
		public EntityList<PurchaseOrderDetail> List()
		{
			AssertOpenCompany();

			return new EntityList<PurchaseOrderDetail>(MyCompany);
		}



		/// <summary>
		/// The entity's type name is passed to the shared filter builder, so renaming the class
		/// changes the name that the filter is built from.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
		    return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(PurchaseOrderDetail).Name);
		}
	}
}
