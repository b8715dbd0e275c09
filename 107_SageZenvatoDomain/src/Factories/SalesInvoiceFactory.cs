/*
 * Wraps the open company's business-logic sales invoice objects in domain SalesInvoice entities,
 * covering new invoices, loads by key and lists. A new invoice gets a fresh business object from
 * the wrapped context's SalesInvoiceFactory, then goes through InitializeEntity and LoadDefaults.
 * A loaded invoice is wrapped as it comes back and then given PostLoad. Filter, sort and value
 * requests come in through ISupportsFilters, are cut down to one path element, and go to static
 * mapping methods on the SalesInvoice entity.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Backlog = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Factories
{
	public class SalesInvoiceFactory : EntityFactoryBase<Entities.SalesInvoice>, ISupportsFilters
	{
		#region implicit filter definitions
		/// <summary>
		/// Keeps shadow invoices out by matching only rows whose SalesInvoice.IsShadow is false.
		/// </summary>
		internal override FilterExpression GetImplicitFilters()
		{
			return FilterExpression.Equal(FilterExpression.Property("SalesInvoice.IsShadow"), FilterExpression.Constant(false));
		}
		#endregion
		
		#region constructors
		internal SalesInvoiceFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}
		#endregion

		#region Create

        public override Entities.SalesInvoice Create()
		{
			AssertOpenCompany();

			Backlog.SalesInvoice domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceFactory.Create();

			Entities.SalesInvoice entity = new Entities.SalesInvoice(this.MyCompany, domainObject);

			// Only this path, used for brand-new invoices, calls InitializeEntity and
			// LoadDefaults; wrapping an existing business object skips both.
			this.InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

        public override Entities.SalesInvoice Create(object initializingData)
		{
			AssertOpenCompany();

			// A null or a wrongly typed argument fails this test and falls back to Create(). The
			// caller then gets a new defaulted invoice rather than an error.
			if (initializingData is Backlog.SalesInvoice)
			{
				Backlog.SalesInvoice domainObject = (Backlog.SalesInvoice) initializingData;

                return new Entities.SalesInvoice(this.MyCompany, domainObject);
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
			// Only the element taken from the path by GetElementFromPropertyPath reaches the
			// entity's mapper. The same reduction is applied in each member of this interface.
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoice.MapSalesInvoicePropertyPath(propertyName);
		}		

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoice.TransformSalesInvoicePropertyValue(propertyName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{

			// The sorter gets both the unqualified name and its mapped form, together with the
			// original sort direction.
			string unqualifiedPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string sortExpressionExpression = Sage.Zenvato.Domain.Entities.SalesInvoice.MapSalesInvoicePropertyPath(unqualifiedPropertyPath);
			bool isAscending = domainSort.IsAscending;

			return Sage.Zenvato.Domain.Entities.SalesInvoice.TranslateSalesInvoiceSorter(unqualifiedPropertyPath, sortExpressionExpression, isAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
            string unqualifiedPropertyPath = GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.SalesInvoice.TranslateSalesInvoicePropertyFilterExpression(propExpr, unqualifiedPropertyPath);
        }
		#endregion


		#region Load

		public override Entities.SalesInvoice Load(Entities.EntityReference key)
		{
			Entities.SalesInvoice entity = null;

			// A null key, or a reference typed for another entity, gives null here and leads to
			// the ArgumentException rather than a NullReferenceException.
			Entities.EntityReference<Entities.SalesInvoice> typedEntityRef = key as Entities.EntityReference<Entities.SalesInvoice>;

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

        internal override Entities.SalesInvoice Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

			// The business object found for the key is handed to Create(object), which takes its
			// wrapping branch, so LoadDefaults is not run over loaded data. PostLoad then runs on
			// the wrapped entity.
			Backlog.SalesInvoice domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceFactory.Create(keyInfo);
			Entities.SalesInvoice entity = this.Create(domainObject);
			entity.PostLoad();

			return entity;
		}
		#endregion

		#region List


        public Domain.Collections.Generic.EntityList<Entities.SalesInvoice> List()
		{
			AssertOpenCompany();

            // Returns a new list bound to the open company; this method runs no query itself.
            return new Collections.Generic.EntityList<Entities.SalesInvoice>(this.MyCompany);
		}
		#endregion
	}
}
