/*
 * Exposes business-logic SalesInvoiceDetail objects from the wrapped context as domain
 * SalesInvoiceRetainageLine entities, for new lines, loads by key and lists. A new line is created
 * by SalesInvoiceDetailFactory, then initialized and defaulted. A line loaded by key is wrapped
 * unchanged and then given PostLoad. The implicit filter tells retainage rows apart from other
 * detail rows by JournalRowEx alone. Path, value, sort and filter translations through
 * ISupportsFilters reduce the path to one element and call static methods on the retainage line
 * entity.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Backlog = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Factories
{
	public class SalesInvoiceRetainageLineFactory : EntityFactoryBase<Entities.SalesInvoiceRetainageLine>, ISupportsFilters
	{
		#region implicit filter definitions
		internal override FilterExpression GetImplicitFilters()
		{
            // Matches "SalesInvoiceRetainageLine.JournalRowEx" against SalesInvoiceRetainageRow.
            // Unlike the proposal, sales and sales order line factories, no row-number or row-type
            // condition is added.
            FilterExpression filter1 = FilterExpression.Equal(FilterExpression.Property(typeof(Entities.SalesInvoiceRetainageLine).Name + ".JournalRowEx"), (FilterExpression.Constant(JournalRowExType.SalesInvoiceRetainageRow)));
			return filter1;
		}
		#endregion
		
		#region constructors
		internal SalesInvoiceRetainageLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}
		#endregion

		#region Create

        public override Entities.SalesInvoiceRetainageLine Create()
		{
			AssertOpenCompany();

            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

            Entities.SalesInvoiceRetainageLine entity = new Entities.SalesInvoiceRetainageLine(this.MyCompany, domainObject);

			// This pair of calls is reserved for brand-new lines; wrapping an existing detail
			// object skips both.
			this.InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

        public override Entities.SalesInvoiceRetainageLine Create(object initializingData)
		{
			AssertOpenCompany();

            // A null or non-detail argument fails this test, and Create() is used instead,
            // returning a fresh defaulted line.
            if (initializingData is Backlog.SalesInvoiceDetail)
			{
                Backlog.SalesInvoiceDetail domainObject = (Backlog.SalesInvoiceDetail)initializingData;

                return new Entities.SalesInvoiceRetainageLine(this.MyCompany, domainObject);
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
			// Every member of this interface strips the path to the element returned by
			// GetElementFromPropertyPath before asking the entity.
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceRetainageLine.MapSalesInvoiceRetainageLinePropertyPath(propertyName);
		}		

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceRetainageLine.TransformSalesInvoiceRetainageLinePropertyValue(propertyName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{

			// The unqualified name and its mapped form are both handed on, with the ascending flag
			// copied from the request.
			string unqualifiedPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string sortExpressionExpression = Sage.Zenvato.Domain.Entities.SalesInvoiceRetainageLine.MapSalesInvoiceRetainageLinePropertyPath(unqualifiedPropertyPath);
			bool isAscending = domainSort.IsAscending;

			return Sage.Zenvato.Domain.Entities.SalesInvoiceRetainageLine.TranslateSalesInvoiceRetainageLineSorter(unqualifiedPropertyPath, sortExpressionExpression, isAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
            string unqualifiedPropertyPath = GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.SalesInvoiceRetainageLine.TranslateSalesInvoiceRetainageLinePropertyFilterExpression(propExpr, unqualifiedPropertyPath);
        }
		#endregion


		#region Load

		public override Entities.SalesInvoiceRetainageLine Load(Entities.EntityReference key)
		{
			Entities.SalesInvoiceRetainageLine entity = null;

			// The cast gives null for a null key or for a reference to another entity type, and
			// that case throws ArgumentException.
			Entities.EntityReference<Entities.SalesInvoiceRetainageLine> typedEntityRef = key as Entities.EntityReference<Entities.SalesInvoiceRetainageLine>;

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

        internal override Entities.SalesInvoiceRetainageLine Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

            // Load(KeyInfoBase): The detail object found for the key is wrapped through
            // Create(object) without LoadDefaults, so loaded values stay as read; PostLoad then
            // completes the entity.
            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create(keyInfo);
            Entities.SalesInvoiceRetainageLine entity = this.Create(domainObject);
			entity.PostLoad();

			return entity;
		}
		#endregion

		#region List


        public Domain.Collections.Generic.EntityList<Entities.SalesInvoiceRetainageLine> List()
		{
			AssertOpenCompany();

            // Binds a new list to the open company; no query is run in this method.
            return new Collections.Generic.EntityList<Entities.SalesInvoiceRetainageLine>(this.MyCompany);
		}
		#endregion
	}
}
