using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// A factory for interacting with <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine">PurchaseInvoiceOrderLine</see> entities/collections.
    /// This should be accessed exclusively via the Factories property on a <see cref="Sage.Zenvato.Domain.CompanyContext">CompanyContext</see>.
    /// </summary>
    public class PurchaseInvoiceOrderLineFactory : EntityFactoryBase<Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine>, ISupportsFilters
    {
        /// <summary>
        /// Returns default filter parameters.
        /// </summary>
        /// <returns>A set of filters which will be included in the final filters for every query for PurchaseInvoiceOrderLine entities.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Queries are limited to rows whose JournalRowEx is APInvoicePO and to the
            // row-number/row-type filters for this type name. PurchaseInvoicePurchasesLine shares
            // the PurchaseInvoiceDetail record, so this value is what separates the two kinds.
            // Renaming the class changes the name used for the row filters.
            FilterExpression trnVoucherDetailJournRow_FilterView = FilterExpression.Equal(FilterExpression.Property("PurchaseInvoiceOrderLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.PurchaseInvoicePurchaseOrderRow)); return FilterExpression.AndAlso(TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine).Name), trnVoucherDetailJournRow_FilterView);
        }

        /// <summary>
        /// Constructor -- used by the set of factories for PurchaseInvoiceOrderLine entities; 
        /// clients should use the PurchaseInvoiceOrderLine property on <see cref="Sage.Zenvato.Domain.EntityFactorySet">EntityFactorySet</see> rather than instantiating directly.
        /// </summary>
        internal PurchaseInvoiceOrderLineFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }
        /// <summary>
        /// Creates a default new entity.
        /// </summary>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine">PurchaseInvoiceOrderLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine Create()
        {
            //assert access to the PurchaseInvoiceOrderLine
            AssertOpenCompany();

            // The PurchaseInvoiceDetail comes from the wrapped context's factory, which ties the
            // new line to this company.
            Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail data = MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine entity = new Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine(MyCompany, data);
            // Initialization has to come before LoadDefaults so the defaults are applied to a
            // fully set-up entity.
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }
        /// <summary>
        /// Creates a default new PurchaseInvoiceOrderLine that wraps the specified data.
        /// </summary>
        /// <param name="initializingData">data to wrap</param>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine">PurchaseInvoiceOrderLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine Create(object initializingData)
        {
            //assert access to the PurchaseInvoiceOrderLine
            AssertOpenCompany();

            // Null or data of another type is not wrapped; a new default line is created in its
            // place.
            if (initializingData is Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail)
            {
                Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail data = (Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail)initializingData;
                // Existing data is wrapped without InitializeEntity or LoadDefaults, so its stored
                // values are kept.
                return new Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine(MyCompany, data);
            }
            return Create();
        }

        #region ISupportsFilters Members

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // The element name is extracted the same way in all four filter members, which keeps
            // filter and sort resolution consistent.
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine.MapPurchaseInvoiceOrderLinePropertyPath(elementName);
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine.TransformPurchaseInvoiceOrderLinePropertyValue(elementName, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string elementName = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The sorter receives both the raw element name and its mapped storage path.
            string mappedPath = Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine.MapPurchaseInvoiceOrderLinePropertyPath(elementName);
            bool isAscending = domainSort.IsAscending;
            return Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine.TranslatePurchaseInvoiceOrderLineSorter(elementName, mappedPath, isAscending);
        }
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine.TranslatePurchaseInvoiceOrderLinePropertyFilterExpression(propExpr, elementName);
        }
        #endregion

        /// <summary>
        /// Directly load an entity -- this will only succeed if the reference refers to a PurchaseInvoiceOrderLine --
        /// otherwise, an ArgumentException will be thrown.  
        /// </summary>
        /// <param name="key">An EntityReference for a PurchaseInvoiceOrderLine</param>
        /// <returns>An entity wrapping the requested data</returns>
        /// <exception cref="ArgumentException">Thrown if key is not a valid reference for a PurchaseInvoiceOrderLine</exception>
        /// <exception cref="EntityNotFoundException">Thrown if the key does not refer to an existing, PurchaseInvoiceOrderLine record.</exception>
        public override Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine retVal = null;
            // A cast that fails, or a null key, leaves tRef null and leads to the
            // ArgumentException.
            Sage.Zenvato.Domain.Entities.EntityReference<PurchaseInvoiceOrderLine> tRef = key as Sage.Zenvato.Domain.Entities.EntityReference<PurchaseInvoiceOrderLine>;
            if (null != tRef)
            {
                retVal = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
            return retVal;
        }

        /// <summary>
        /// Directly load a data entity -- this API is bubbled out from the data entity factory -- relevant information in the keyInfo
        /// context is used to open the appropriate journal details DL record, if applicable, and which CompanyContext property is used. When callers
        /// can effectively get a loaded wrapped data entity but may not have access to the collections the data sits in, this API makes that usage pattern of
        /// the factory possible to the outside world.UI should not use this referential equivalent and instead use the EntityReference based API.
        /// </summary>
        /// <param name="keyInfo">keyInfo used to load and associate the wrapped data with initialized context as well as specify additional context such as generalJournNumbers</param>
        /// <returns>A wrapped entity which can be rebound if required</returns>
        internal override Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine Load(KeyInfoBase keyInfo)
        {
            //assert access to the PurchaseInvoiceOrderLine and WrappedContextEntity
            AssertOpenCompany();
            Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail data = MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create(keyInfo);

            // Create(data) takes the wrapping path, so defaults are not loaded over the stored
            // record before PostLoad.
            Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine entity = Create(data);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Get a list of PurchaseInvoiceOrderLine records
        /// </summary>
        /// <returns>A <see cref="EntityList">EntityList</see> of <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine">PurchaseInvoiceOrderLine</see>s.</returns>
        public EntityList<Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine> List()
        {
            //assert access to the PurchaseInvoiceOrderLine
            AssertOpenCompany();
            // This only builds a company-bound list; what the list can hold is limited by
            // GetImplicitFilters.
            return new EntityList<Sage.Zenvato.Domain.Entities.PurchaseInvoiceOrderLine>(MyCompany);
        }
    }
}
