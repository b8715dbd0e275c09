/*
 * Builds domain SalesInvoiceProposalLine entities on top of business-logic SalesInvoiceDetail
 * objects taken from the wrapped context's SalesInvoiceDetailFactory. A new line is created,
 * initialized and defaulted. A line loaded by key is only wrapped and then given PostLoad. Queries
 * are narrowed by an implicit filter on JournalRowEx plus row-number and row-type conditions,
 * because the same detail type also backs other invoice line kinds. Filter and sort requests
 * arriving through ISupportsFilters are cut down to one path element and passed to the entity's
 * static mapping methods.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Backlog = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Factories
{
	public class SalesInvoiceProposalLineFactory : EntityFactoryBase<Entities.SalesInvoiceProposalLine>, ISupportsFilters
	{
		#region implicit filter definitions
		internal override FilterExpression GetImplicitFilters()
		{
            // The property name is built from the entity's type name, giving
            // "SalesInvoiceProposalLine.JournalRowEx", which must match SalesInvoiceProposalRow.
            FilterExpression filter1 = FilterExpression.Equal(FilterExpression.Property(typeof(Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine).Name + ".JournalRowEx"), (FilterExpression.Constant(JournalRowExType.SalesInvoiceProposalRow)));
            // Adds the row-number and row-type conditions that TransactionDetailFactory builds for
            // the same property prefix.
            FilterExpression filter2 = TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine).Name);
			// Both conditions must hold: a detail row of the right JournalRowEx still has to pass
			// the row-number and row-type checks.
			return FilterExpression.AndAlso(filter2, filter1);
		}
		#endregion
		
		#region constructors
		internal SalesInvoiceProposalLineFactory(CompanyContext owningContext)
			: base(owningContext)
		{
		}
		#endregion

		#region Create

        public override Entities.SalesInvoiceProposalLine Create()
		{
			AssertOpenCompany();

            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

            Entities.SalesInvoiceProposalLine entity = new Entities.SalesInvoiceProposalLine(this.MyCompany, domainObject);

			// InitializeEntity and LoadDefaults run only for a brand-new line, never when an
			// existing detail object is wrapped.
			this.InitializeEntity(entity);

			entity.LoadDefaults();

			return entity;
		}

        public override Entities.SalesInvoiceProposalLine Create(object initializingData)
		{
			AssertOpenCompany();

            // Any argument that is not a SalesInvoiceDetail, including null, falls through to
            // Create() and yields a new defaulted line instead of an error.
            if (initializingData is Backlog.SalesInvoiceDetail)
			{
                Backlog.SalesInvoiceDetail domainObject = (Backlog.SalesInvoiceDetail)initializingData;

                return new Entities.SalesInvoiceProposalLine(this.MyCompany, domainObject);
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
			// The entity mapper sees only the element that GetElementFromPropertyPath extracts,
			// never the full incoming path.
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine.MapSalesInvoiceProposalLinePropertyPath(propertyName);
		}		

		object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
		{
			string propertyName = GetElementFromPropertyPath(propertyPath, false);
			return Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine.TransformSalesInvoiceProposalLinePropertyValue(propertyName, value);
		}

		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
		{

			// The sorter is given the unqualified name, its mapped form, and the requested
			// direction.
			string unqualifiedPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);
			string sortExpressionExpression = Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine.MapSalesInvoiceProposalLinePropertyPath(unqualifiedPropertyPath);
			bool isAscending = domainSort.IsAscending;

			return Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine.TranslateSalesInvoiceProposalLineSorter(unqualifiedPropertyPath, sortExpressionExpression, isAscending);
		}

		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
            string unqualifiedPropertyPath = GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.SalesInvoiceProposalLine.TranslateSalesInvoiceProposalLinePropertyFilterExpression(propExpr, unqualifiedPropertyPath);
        }
		#endregion


		#region Load

		public override Entities.SalesInvoiceProposalLine Load(Entities.EntityReference key)
		{
			Entities.SalesInvoiceProposalLine entity = null;

			// A null key or a reference typed for a different entity gives null here, so the
			// ArgumentException below is raised.
			Entities.EntityReference<Entities.SalesInvoiceProposalLine> typedEntityRef = key as Entities.EntityReference<Entities.SalesInvoiceProposalLine>;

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

        internal override Entities.SalesInvoiceProposalLine Load(KeyInfoBase keyInfo)
		{
			AssertOpenCompany();

            // Load(KeyInfoBase): The detail object found for the key goes through Create(object)'s
            // wrapping branch, so loaded values are not reset by LoadDefaults. PostLoad then
            // finishes the entity.
            Backlog.SalesInvoiceDetail domainObject = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create(keyInfo);
            Entities.SalesInvoiceProposalLine entity = this.Create(domainObject);
			entity.PostLoad();

			return entity;
		}
		#endregion

		#region List


        public Domain.Collections.Generic.EntityList<Entities.SalesInvoiceProposalLine> List()
		{
			AssertOpenCompany();

            // The list is only bound to the open company here; no rows are fetched by this method.
            return new Collections.Generic.EntityList<Entities.SalesInvoiceProposalLine>(this.MyCompany);
		}
		#endregion
	}
}
