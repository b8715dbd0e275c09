/*
 * Turns business-logic SalesInvoiceDetail objects from the wrapped context into domain
 * SalesInvoiceSalesLine entities, for new lines, loads by key and lists. New lines come from
 * SalesInvoiceDetailFactory and are initialized and defaulted. Lines loaded by key are wrapped as
 * they are and then given PostLoad. An implicit filter on JournalRowEx, joined with row-number and
 * row-type conditions, keeps other detail row kinds out. Filter and sort requests arriving through
 * ISupportsFilters are reduced to one path element and handed to the entity's static translators.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Backlog = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Factories
{
	public class SalesInvoiceSalesLineFactory : EntityFactoryBase<Entities.SalesInvoiceSalesLine>, ISupportsFilters
	{
		#region implicit filter definitions
		internal override FilterExpression GetImplicitFilters()
		{
            // Built from the type name, the property becomes "SalesInvoiceSalesLine.JournalRowEx"
            // and must equal SalesInvoiceSalesRow.
            FilterExpression filter1 = FilterExpression.Equal(FilterExpression.Property(typeof(Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine).Name + ".JournalRowEx"), (FilterExpression.Constant(JournalRowExType.SalesInvoiceSalesRow)));
            // Adds the row-number and row-type conditions from TransactionDetailFactory for the
            // same "SalesInvoiceSalesLine" prefix.
            FilterExpression filter2 = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine).Name);
			// A row passes only if it meets both the row-number/row-type conditions and the
			// JournalRowEx match.
			return FilterExpression.AndAlso(filter2, filter1);
		}
		#endregion
		
		#region constructors
		internal SalesInvoiceSalesLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}
		#endregion

		#region Create

        public override Entities.SalesInvoiceSalesLine Create()
		{
			AssertOpenCompany();

            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

            Entities.SalesInvoiceSalesLine entity = new Entities.SalesInvoiceSalesLine(this.MyCompany, domainObject);

			// InitializeEntity and LoadDefaults apply only to a brand-new line; the wrapping
			// overload calls neither.
			this.InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

        public override Entities.SalesInvoiceSalesLine Create(object initializingData)
		{
			AssertOpenCompany();

            // Null or any type other than SalesInvoiceDetail falls back to Create(), giving a new
            // defaulted line rather than throwing.
            if (initializingData is Backlog.SalesInvoiceDetail)
			{
                Backlog.SalesInvoiceDetail domainObject = (Backlog.SalesInvoiceDetail)initializingData;

                return new Entities.SalesInvoiceSalesLine(this.MyCompany, domainObject);
			}
			else
			{
				return Create();
			}
		}
		#endregion
		

		
		
		#region ISupportsFilters implementation

		string ISupportsFilters.MapPropertyPath(string propertyPath)
		{
			// Only the element from GetElementFromPropertyPath reaches the entity's path mapper.
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine.MapSalesInvoiceSalesLinePropertyPath(propertyName);
		}		

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine.TransformSalesInvoiceSalesLinePropertyValue(propertyName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{

			// The sorter receives the unqualified name, its mapped form, and the requested
			// direction.
			string unqualifiedPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string sortExpressionExpression = Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine.MapSalesInvoiceSalesLinePropertyPath(unqualifiedPropertyPath);
			bool isAscending = domainSort.IsAscending;

			return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine.TranslateSalesInvoiceSalesLineSorter(unqualifiedPropertyPath, sortExpressionExpression, isAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
            string unqualifiedPropertyPath = GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesLine.TranslateSalesInvoiceSalesLinePropertyFilterExpression(propExpr, unqualifiedPropertyPath);
        }
		#endregion


		#region Load

		public override Entities.SalesInvoiceSalesLine Load(Entities.EntityReference key)
		{
			Entities.SalesInvoiceSalesLine entity = null;

			// The cast yields null for a null key or for a reference to another entity type, which
			// sends control to the ArgumentException.
			Entities.EntityReference<Entities.SalesInvoiceSalesLine> typedEntityRef = key as Entities.EntityReference<Entities.SalesInvoiceSalesLine>;

			if (null != typedEntityRef)
			{
				entity = Load(key.AnyKey);
			}
			else
			{
				throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
			}

			return entity;
		}

        internal override Entities.SalesInvoiceSalesLine Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

            // Load(KeyInfoBase): The detail object fetched for the key is wrapped through
            // Create(object), skipping LoadDefaults so the loaded data is kept. PostLoad then runs
            // on the new entity.
            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create(keyInfo);
            Entities.SalesInvoiceSalesLine entity = this.Create(domainObject);
			entity.PostLoad();

			return entity;
		}
		#endregion

		#region List


        public Domain.Collections.Generic.EntityList<Entities.SalesInvoiceSalesLine> List()
		{
			AssertOpenCompany();

            // Returns a fresh list tied to the open company; this method does not query.
            return new Collections.Generic.EntityList<Entities.SalesInvoiceSalesLine>(this.MyCompany);
		}
		#endregion
	}
}
