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
    /// A factory for interacting with <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine">PurchaseInvoicePurchasesLine</see> entities/collections.
    /// This should be accessed exclusively via the Factories property on a <see cref="Sage.Zenvato.Domain.CompanyContext">CompanyContext</see>.
    /// </summary>
    public class PurchaseInvoicePurchasesLineFactory : EntityFactoryBase<Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine>, ISupportsFilters
    {
        /// <summary>
        /// Returns default filter parameters.
        /// </summary>
        /// <returns>A set of filters which will be included in the final filters for every query for PurchaseInvoicePurchasesLine entities.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Every query for this line kind is ANDed with two conditions: the row-number/row-type
            // filters keyed by this entity's type name, and a JournalRowEx equal to APInvoice.
            // PurchaseInvoiceOrderLine wraps the same PurchaseInvoiceDetail record, so only this
            // JournalRowEx value keeps its rows out of the results. Renaming the class changes the
            // name passed to GetRowNumberRowTypeFilters.
            FilterExpression trnVoucherDetailJournRow_FilterView = FilterExpression.Equal(FilterExpression.Property("PurchaseInvoicePurchasesLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.PurchaseInvoicePurchasesRow)); return FilterExpression.AndAlso(TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine).Name), trnVoucherDetailJournRow_FilterView);
        }

        /// <summary>
        /// Constructor -- used by the set of factories for PurchaseInvoicePurchasesLine entities; 
        /// clients should use the PurchaseInvoicePurchasesLine property on <see cref="Sage.Zenvato.Domain.EntityFactorySet">EntityFactorySet</see> rather than instantiating directly.
        /// </summary>
        internal PurchaseInvoicePurchasesLineFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }
        /// <summary>
        /// Creates a default new entity.
        /// </summary>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine">PurchaseInvoicePurchasesLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine Create()
        {
            //assert access to the PurchaseInvoicePurchasesLine
            AssertOpenCompany();

            // The detail record comes from the wrapped context's factory, so the new line belongs
            // to the same open company as this factory.
            Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail data = MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine entity = new Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine(MyCompany, data);
            // InitializeEntity runs before LoadDefaults, so defaults are applied to an entity that
            // is already initialized.
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }
        /// <summary>
        /// Creates a default new PurchaseInvoicePurchasesLine that wraps the specified data.
        /// </summary>
        /// <param name="initializingData">data to wrap</param>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine">PurchaseInvoicePurchasesLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine Create(object initializingData)
        {
            //assert access to the PurchaseInvoicePurchasesLine
            AssertOpenCompany();

            // A null argument or any other type fails this test and falls through to a fresh
            // default line, so callers never get null back.
            if (initializingData is Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail)
            {
                Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail data = (Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail)initializingData;
                // Wrapped data is returned as it stands: InitializeEntity and LoadDefaults are not
                // called, so the existing record's values are kept.
                return new Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine(MyCompany, data);
            }
            return Create();
        }

        #region ISupportsFilters Members

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // The element name is taken from the path with the flag false, and every filter member
            // below does the same, so mapping, value transform, sort and filter all resolve the
            // same element.
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine.MapPurchaseInvoicePurchasesLinePropertyPath(elementName);
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine.TransformPurchaseInvoicePurchasesLinePropertyValue(elementName, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string elementName = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The mapped path is worked out here and passed on with the unmapped element name, so
            // the entity's sorter can use either one.
            string mappedPath = Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine.MapPurchaseInvoicePurchasesLinePropertyPath(elementName);
            bool isAscending = domainSort.IsAscending;
            return Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine.TranslatePurchaseInvoicePurchasesLineSorter(elementName, mappedPath, isAscending);
        }
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine.TranslatePurchaseInvoicePurchasesLinePropertyFilterExpression(propExpr, elementName);
        }
        #endregion

        /// <summary>
        /// Directly load an entity -- this will only succeed if the reference refers to a PurchaseInvoicePurchasesLine --
        /// otherwise, an ArgumentException will be thrown.  
        /// </summary>
        /// <param name="key">An EntityReference for a PurchaseInvoicePurchasesLine</param>
        /// <returns>An entity wrapping the requested data</returns>
        /// <exception cref="ArgumentException">Thrown if key is not a valid reference for a PurchaseInvoicePurchasesLine</exception>
        /// <exception cref="EntityNotFoundException">Thrown if the key does not refer to an existing, PurchaseInvoicePurchasesLine record.</exception>
        public override Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine retVal = null;
            // Only a reference typed for this entity passes; a null key or a reference for another
            // entity type yields null here and is rejected below.
            Sage.Zenvato.Domain.Entities.EntityReference<PurchaseInvoicePurchasesLine> tRef = key as Sage.Zenvato.Domain.Entities.EntityReference<PurchaseInvoicePurchasesLine>;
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
        internal override Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine Load(KeyInfoBase keyInfo)
        {
            //assert access to the PurchaseInvoicePurchasesLine and WrappedContextEntity
            AssertOpenCompany();
            Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail data = MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create(keyInfo);

            // This goes through the wrapping branch of Create, so the loaded values are not
            // replaced by defaults; PostLoad then runs on the wrapped record.
            Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine entity = Create(data);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Get a list of PurchaseInvoicePurchasesLine records
        /// </summary>
        /// <returns>A <see cref="EntityList">EntityList</see> of <see cref="Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine">PurchaseInvoicePurchasesLine</see>s.</returns>
        public EntityList<Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine> List()
        {
            //assert access to the PurchaseInvoicePurchasesLine
            AssertOpenCompany();
            // No query runs here; the list is only bound to the company, and the implicit filters
            // above limit what it can hold.
            return new EntityList<Sage.Zenvato.Domain.Entities.PurchaseInvoicePurchasesLine>(MyCompany);
        }
    }
}
