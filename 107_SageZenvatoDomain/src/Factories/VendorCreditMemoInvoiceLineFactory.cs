using System;
using System.Diagnostics.CodeAnalysis;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using VendorCreditMemoDetail = Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Factory class for creating instances of <see cref="VendorCreditMemoInvoiceLine"/>.
	/// </summary>
	public class VendorCreditMemoInvoiceLineFactory : EntityFactoryBase<VendorCreditMemoInvoiceLine>, ISupportsFilters
	{
		/// <summary>
		/// The implicit filter is combined with any caller filter, so lists from this factory only
		/// hold rows that pass both the shared row number and row type rules and the vendor credit
		/// memo invoice row check.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			FilterExpression rowTypeFilter = FilterExpression.Equal(
					FilterExpression.Property("VendorCreditMemoInvoiceLine.JournalRowEx"),
					FilterExpression.Constant(JournalRowExType.VendorCreditMemoInvoiceRow));
			
			// Both conditions must hold; dropping the row kind check would let rows of other journal row
			// kinds with the same row shape show up as vendor credit memo lines.
			return FilterExpression.AndAlso(
				TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(VendorCreditMemoInvoiceLine).Name),
				rowTypeFilter);
		}

		internal VendorCreditMemoInvoiceLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{

		}

		/// <summary>
		/// Create an empty instance of <see cref="VendorCreditMemoInvoiceLine"/>
		/// </summary>
		public override VendorCreditMemoInvoiceLine Create()
		{
			AssertOpenCompany();

			// The stored record comes from the wrapped context's factory so it belongs to the same
			// open company as the domain entity.
			var pteVendorCreditMemoDetail = MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create();
			var entity = new VendorCreditMemoInvoiceLine(MyCompany, pteVendorCreditMemoDetail);

			// Initialization runs before defaults are loaded, so defaults may overwrite anything
			// set during initialization.
			InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="VendorCreditMemoInvoiceLine"/> initialized with the provided data.
		/// </summary>
		/// <param name="initializingData">Data to initialize the new instance with.  Types understood are
		/// <see cref="VendorCreditMemoDetail"/>.</param>
		public override VendorCreditMemoInvoiceLine Create(
			Object initializingData)
		{
			AssertOpenCompany();

            // Any other type, including null, is ignored and a new empty line is returned instead
            // of throwing.
            if (initializingData is VendorCreditMemoDetail)
            {
                VendorCreditMemoDetail pteVendorCreditMemoDetail = (VendorCreditMemoDetail)initializingData;
                // A wrapped existing record skips InitializeEntity and LoadDefaults so stored
                // values are not overwritten.
                return new VendorCreditMemoInvoiceLine(MyCompany, pteVendorCreditMemoDetail);
            }

			return Create();
		}

		#region ISupportsFilters Members

		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

            return VendorCreditMemoInvoiceLine.MapVendorCreditMemoInvoiceLinePropertyPath(elementName);
		}

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string elementName = GetElementFromPropertyPath(propertyPath, false);

			return VendorCreditMemoInvoiceLine.TransformVendorCreditMemoInvoiceLinePropertyValue(elementName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{
			string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string mappedPath = VendorCreditMemoInvoiceLine.MapVendorCreditMemoInvoiceLinePropertyPath(propName);
			bool sortAscending = domainSort.IsAscending;

			return VendorCreditMemoInvoiceLine.TranslateVendorCreditMemoInvoiceLineSorter(propName, mappedPath, sortAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);

			return VendorCreditMemoInvoiceLine.TranslateVendorCreditMemoInvoiceLinePropertyFilterExpression(propExpr, propertyName);
		}

		#endregion

		/// <summary>
		/// Load an instance of <see cref="VendorCreditMemoInvoiceLine"/> referred to by key.
		/// </summary>
		/// <param name="key">EntityReference that refers to a VendorCreditMemoInvoiceLine.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "LoadBegin should always work")]
		public override VendorCreditMemoInvoiceLine Load(EntityReference key)
		{
			VendorCreditMemoInvoiceLine pte = null;
			// Only a reference typed for this entity is accepted; a reference of another entity
			// type throws instead of loading a wrong record.
			EntityReference<VendorCreditMemoInvoiceLine> typedKey = key as EntityReference<VendorCreditMemoInvoiceLine>;
			if (null != typedKey)
			{
				// The untyped key is passed on; the typed reference serves only as the type check.
				pte = this.Load(key.AnyKey);
			}
			else
			{
				throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}
			return pte;
		}

		internal override VendorCreditMemoInvoiceLine Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

			// The record is read by key first and then wrapped, and PostLoad runs only after
			// wrapping.
			VendorCreditMemoDetail pteVendorCreditMemoDetail = MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create(keyInfo);
			VendorCreditMemoInvoiceLine entity = this.Create(pteVendorCreditMemoDetail);
			entity.PostLoad();
			return entity;
		}

		/// <summary>
		/// Create an instance of <see cref="EntityList{VendorCreditMemoInvoiceLine}"/>.
		/// </summary>
		public EntityList<VendorCreditMemoInvoiceLine> List()
		{
			AssertOpenCompany();

			return new EntityList<VendorCreditMemoInvoiceLine>(MyCompany);
		}



	}
}
