/*
 * Maps business-logic SalesInvoiceDetail objects from the wrapped context onto domain
 * SalesInvoiceSalesOrderLine entities, for new lines, loads by key and lists. A new line is made
 * by SalesInvoiceDetailFactory, then initialized and given defaults. A line loaded by key is
 * wrapped directly and then given PostLoad. The implicit filter picks sales order rows out of the
 * shared detail data using JournalRowEx plus row-number and row-type conditions. Filter, sort and
 * value requests through ISupportsFilters are cut down to one path element and handed to static
 * methods on the entity.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Backlog = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Factories
{
	public class SalesInvoiceSalesOrderLineFactory : EntityFactoryBase<Entities.SalesInvoiceSalesOrderLine>, ISupportsFilters
	{
		#region implicit filter definitions
		internal override FilterExpression GetImplicitFilters()
        {
            // With the short type name as prefix, this compares
            // "SalesInvoiceSalesOrderLine.JournalRowEx" with SalesInvoiceSalesOrderRow.
            FilterExpression filter1 = FilterExpression.Equal(FilterExpression.Property(typeof(Entities.SalesInvoiceSalesOrderLine).Name + ".JournalRowEx"), (FilterExpression.Constant(JournalRowExType.SalesInvoiceSalesOrderRow)));
            // Adds the row-number and row-type conditions that TransactionDetailFactory builds for
            // the "SalesInvoiceSalesOrderLine" prefix.
            FilterExpression filter2 = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Entities.SalesInvoiceSalesOrderLine).Name);
            // Joins both conditions, so a row must pass the row-number/row-type checks as well as
            // the JournalRowEx match.
            return FilterExpression.AndAlso(filter2, filter1);
		}
		#endregion
		
		#region constructors
		internal SalesInvoiceSalesOrderLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}
		#endregion

		#region Create

        public override Entities.SalesInvoiceSalesOrderLine Create()
		{
			AssertOpenCompany();

            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

            Entities.SalesInvoiceSalesOrderLine entity = new Entities.SalesInvoiceSalesOrderLine(this.MyCompany, domainObject);

			// Only this brand-new path runs InitializeEntity and LoadDefaults; wrapping an
			// existing detail object leaves both out.
			this.InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

        public override Entities.SalesInvoiceSalesOrderLine Create(object initializingData)
		{
			AssertOpenCompany();

            // If the argument is null or not a SalesInvoiceDetail, control falls back to Create()
            // and a new defaulted line comes back.
            if (initializingData is Backlog.SalesInvoiceDetail)
			{
                Backlog.SalesInvoiceDetail domainObject = (Backlog.SalesInvoiceDetail)initializingData;

                return new Entities.SalesInvoiceSalesOrderLine(this.MyCompany, domainObject);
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
			// The entity's path mapper receives only the element extracted by
			// GetElementFromPropertyPath.
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesOrderLine.MapSalesInvoiceSalesOrderLinePropertyPath(propertyName);
		}		

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesOrderLine.TransformSalesInvoiceSalesOrderLinePropertyValue(propertyName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{

			// Both the unqualified name and its mapped form go to the sorter, along with the
			// requested direction.
			string unqualifiedPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string sortExpressionExpression = Sage.Zenvato.Domain.Entities.SalesInvoiceSalesOrderLine.MapSalesInvoiceSalesOrderLinePropertyPath(unqualifiedPropertyPath);
			bool isAscending = domainSort.IsAscending;

			return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesOrderLine.TranslateSalesInvoiceSalesOrderLineSorter(unqualifiedPropertyPath, sortExpressionExpression, isAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
            string unqualifiedPropertyPath = GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.SalesInvoiceSalesOrderLine.TranslateSalesInvoiceSalesOrderLinePropertyFilterExpression(propExpr, unqualifiedPropertyPath);
        }
		#endregion


		#region Load

		public override Entities.SalesInvoiceSalesOrderLine Load(Entities.EntityReference key)
		{
			Entities.SalesInvoiceSalesOrderLine entity = null;

			// A null key or a reference typed for another entity makes this null, which leads to
			// the ArgumentException.
			Entities.EntityReference<Entities.SalesInvoiceSalesOrderLine> typedEntityRef = key as Entities.EntityReference<Entities.SalesInvoiceSalesOrderLine>;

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

        internal override Entities.SalesInvoiceSalesOrderLine Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

            // Load(KeyInfoBase): The detail object for the key takes Create(object)'s wrapping
            // branch, so LoadDefaults does not overwrite the loaded values. PostLoad is then
            // applied.
            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create(keyInfo);
            Entities.SalesInvoiceSalesOrderLine entity = this.Create(domainObject);
			entity.PostLoad();

			return entity;
		}
		#endregion

		#region List


        public Domain.Collections.Generic.EntityList<Entities.SalesInvoiceSalesOrderLine> List()
		{
			AssertOpenCompany();

            // Creates a list bound to the open company without running a query here.
            return new Collections.Generic.EntityList<Entities.SalesInvoiceSalesOrderLine>(this.MyCompany);
		}
		#endregion
	}
}
