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
    /// A factory for interacting with <see cref="Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine">ReceiptInvoiceLine</see> entities/collections.
    /// This should be accessed exclusively via the Factories property on a <see cref="Sage.Zenvato.Domain.CompanyContext">CompanyContext</see>.
    /// </summary>
    public class ReceiptInvoiceLineFactory : EntityFactoryBase<Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine>, ISupportsFilters
    {
        /// <summary>
        /// Returns default filter parameters.
        /// </summary>
        /// <returns>A set of filters which will be included in the final filters for every query for ReceiptInvoiceLine entities.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Each query is narrowed to JournalRowEx equal to ARInvoice, together with the
            // row-number/row-type filters for this type name. ReceiptSalesLine wraps the same
            // CashReceiptDetail record, and this value keeps the two kinds apart.
            FilterExpression trnCashReceiptDetaJournRow_FilterView = FilterExpression.Equal(FilterExpression.Property("ReceiptInvoiceLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CashReceiptInvoiceRow)); return FilterExpression.AndAlso(TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine).Name), trnCashReceiptDetaJournRow_FilterView);
        }

        /// <summary>
        /// Constructor -- used by the set of factories for ReceiptInvoiceLine entities; 
        /// clients should use the ReceiptInvoiceLine property on <see cref="Sage.Zenvato.Domain.EntityFactorySet">EntityFactorySet</see> rather than instantiating directly.
        /// </summary>
        internal ReceiptInvoiceLineFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }
        /// <summary>
        /// Creates a default new entity.
        /// </summary>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine">ReceiptInvoiceLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine Create()
        {
            //assert access to the ReceiptInvoiceLine
            AssertOpenCompany();

            // The CashReceiptDetail is created through the wrapped context of the owning company.
            Sage.Zenvato.BusinessLogic.CashReceiptDetail data = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine entity = new Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine(MyCompany, data);
            // InitializeEntity must run before LoadDefaults so that the defaults are set on an
            // initialized entity.
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }
        /// <summary>
        /// Creates a default new ReceiptInvoiceLine that wraps the specified data.
        /// </summary>
        /// <param name="initializingData">data to wrap</param>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine">ReceiptInvoiceLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine Create(object initializingData)
        {
            //assert access to the ReceiptInvoiceLine
            AssertOpenCompany();

            // For null or an object that is not a CashReceiptDetail, this falls back to a new
            // default line rather than returning null.
            if (initializingData is Sage.Zenvato.BusinessLogic.CashReceiptDetail)
            {
                Sage.Zenvato.BusinessLogic.CashReceiptDetail data = (Sage.Zenvato.BusinessLogic.CashReceiptDetail)initializingData;
                // Wrapping skips initialization and defaults, so the record's current values are
                // preserved.
                return new Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine(MyCompany, data);
            }
            return Create();
        }

        #region ISupportsFilters Members

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // The element name comes from the same extraction, with the flag false, in every
            // filter member.
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine.MapReceiptInvoiceLinePropertyPath(elementName);
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine.TransformReceiptInvoiceLinePropertyValue(elementName, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string elementName = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // Both the element name and its mapped path are handed to the entity's sorter.
            string mappedPath = Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine.MapReceiptInvoiceLinePropertyPath(elementName);
            bool isAscending = domainSort.IsAscending;
            return Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine.TranslateReceiptInvoiceLineSorter(elementName, mappedPath, isAscending);
        }
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine.TranslateReceiptInvoiceLinePropertyFilterExpression(propExpr, elementName);
        }
        #endregion

        /// <summary>
        /// Directly load an entity -- this will only succeed if the reference refers to a ReceiptInvoiceLine --
        /// otherwise, an ArgumentException will be thrown.  
        /// </summary>
        /// <param name="key">An EntityReference for a ReceiptInvoiceLine</param>
        /// <returns>An entity wrapping the requested data</returns>
        /// <exception cref="ArgumentException">Thrown if key is not a valid reference for a ReceiptInvoiceLine</exception>
        /// <exception cref="EntityNotFoundException">Thrown if the key does not refer to an existing, ReceiptInvoiceLine record.</exception>
        public override Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine retVal = null;
            // Only EntityReference of ReceiptInvoiceLine is accepted; anything else, including
            // null, throws.
            Sage.Zenvato.Domain.Entities.EntityReference<ReceiptInvoiceLine> tRef = key as Sage.Zenvato.Domain.Entities.EntityReference<ReceiptInvoiceLine>;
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
        internal override Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine Load(KeyInfoBase keyInfo)
        {
            //assert access to the ReceiptInvoiceLine and WrappedContextEntity
            AssertOpenCompany();
            Sage.Zenvato.BusinessLogic.CashReceiptDetail data = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create(keyInfo);

            // Loaded data is wrapped without defaults, and PostLoad runs after wrapping.
            Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine entity = Create(data);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Get a list of ReceiptInvoiceLine records
        /// </summary>
        /// <returns>A <see cref="EntityList">EntityList</see> of <see cref="Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine">ReceiptInvoiceLine</see>s.</returns>
        public EntityList<Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine> List()
        {
            //assert access to the ReceiptInvoiceLine
            AssertOpenCompany();
            // The list is created bound to the company and runs no query itself.
            return new EntityList<Sage.Zenvato.Domain.Entities.ReceiptInvoiceLine>(MyCompany);
        }
    }
}
