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
    /// A factory for interacting with <see cref="Sage.Zenvato.Domain.Entities.ReceiptSalesLine">ReceiptSalesLine</see> entities/collections.
    /// This should be accessed exclusively via the Factories property on a <see cref="Sage.Zenvato.Domain.CompanyContext">CompanyContext</see>.
    /// </summary>
    public class ReceiptSalesLineFactory : EntityFactoryBase<Sage.Zenvato.Domain.Entities.ReceiptSalesLine>, ISupportsFilters
    {
        /// <summary>
        /// Returns default filter parameters.
        /// </summary>
        /// <returns>A set of filters which will be included in the final filters for every query for ReceiptSalesLine entities.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Rows are limited to JournalRowEx equal to ARInvoiceSO, ANDed with the
            // row-number/row-type filters for this type name. This value separates these lines
            // from ReceiptInvoiceLine, which shares CashReceiptDetail.
            FilterExpression trnCashReceiptDetaJournRow_FilterView = FilterExpression.Equal(FilterExpression.Property("ReceiptSalesLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CashReceiptSalesRow)); return FilterExpression.AndAlso(TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.ReceiptSalesLine).Name), trnCashReceiptDetaJournRow_FilterView);
        }

        /// <summary>
        /// Constructor -- used by the set of factories for ReceiptSalesLine entities; 
        /// clients should use the ReceiptSalesLine property on <see cref="Sage.Zenvato.Domain.EntityFactorySet">EntityFactorySet</see> rather than instantiating directly.
        /// </summary>
        internal ReceiptSalesLineFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }
        /// <summary>
        /// Creates a default new entity.
        /// </summary>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.ReceiptSalesLine">ReceiptSalesLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.ReceiptSalesLine Create()
        {
            //assert access to the ReceiptSalesLine
            AssertOpenCompany();

            // The new CashReceiptDetail comes from the owning company's wrapped context.
            Sage.Zenvato.BusinessLogic.CashReceiptDetail data = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.ReceiptSalesLine entity = new Sage.Zenvato.Domain.Entities.ReceiptSalesLine(MyCompany, data);
            // Initialization comes first so that LoadDefaults works on an initialized entity.
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }
        /// <summary>
        /// Creates a default new ReceiptSalesLine that wraps the specified data.
        /// </summary>
        /// <param name="initializingData">data to wrap</param>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.ReceiptSalesLine">ReceiptSalesLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.ReceiptSalesLine Create(object initializingData)
        {
            //assert access to the ReceiptSalesLine
            AssertOpenCompany();

            // Null or a different type falls back to creating a new default line.
            if (initializingData is Sage.Zenvato.BusinessLogic.CashReceiptDetail)
            {
                Sage.Zenvato.BusinessLogic.CashReceiptDetail data = (Sage.Zenvato.BusinessLogic.CashReceiptDetail)initializingData;
                // Given data is wrapped without defaults, so its stored values stay unchanged.
                Sage.Zenvato.Domain.Entities.ReceiptSalesLine entity = new Sage.Zenvato.Domain.Entities.ReceiptSalesLine(MyCompany, data);
                InitializeEntity(entity);
                return entity;
            }
            return Create();
        }

        #region ISupportsFilters Members

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Element extraction is the same in every filter member, keeping filter and sort
            // resolution aligned.
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.ReceiptSalesLine.MapReceiptSalesLinePropertyPath(elementName);
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.ReceiptSalesLine.TransformReceiptSalesLinePropertyValue(elementName, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string elementName = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The sorter gets the element name along with the mapped path.
            string mappedPath = Sage.Zenvato.Domain.Entities.ReceiptSalesLine.MapReceiptSalesLinePropertyPath(elementName);
            bool isAscending = domainSort.IsAscending;
            return Sage.Zenvato.Domain.Entities.ReceiptSalesLine.TranslateReceiptSalesLineSorter(elementName, mappedPath, isAscending);
        }
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.ReceiptSalesLine.TranslateReceiptSalesLinePropertyFilterExpression(propExpr, elementName);
        }
        #endregion

        /// <summary>
        /// Directly load an entity -- this will only succeed if the reference refers to a ReceiptSalesLine --
        /// otherwise, an ArgumentException will be thrown.  
        /// </summary>
        /// <param name="key">An EntityReference for a ReceiptSalesLine</param>
        /// <returns>An entity wrapping the requested data</returns>
        /// <exception cref="ArgumentException">Thrown if key is not a valid reference for a ReceiptSalesLine</exception>
        /// <exception cref="EntityNotFoundException">Thrown if the key does not refer to an existing, ReceiptSalesLine record.</exception>
        public override Sage.Zenvato.Domain.Entities.ReceiptSalesLine Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            Sage.Zenvato.Domain.Entities.ReceiptSalesLine retVal = null;
            // A null key or a reference to another entity type fails this cast and throws below.
            Sage.Zenvato.Domain.Entities.EntityReference<ReceiptSalesLine> tRef = key as Sage.Zenvato.Domain.Entities.EntityReference<ReceiptSalesLine>;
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
        internal override Sage.Zenvato.Domain.Entities.ReceiptSalesLine Load(KeyInfoBase keyInfo)
        {
            //assert access to the ReceiptSalesLine and WrappedContextEntity
            AssertOpenCompany();
            Sage.Zenvato.BusinessLogic.CashReceiptDetail data = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create(keyInfo);

            // The wrapping path keeps the stored values, and PostLoad follows.
            Sage.Zenvato.Domain.Entities.ReceiptSalesLine entity = Create(data);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Get a list of ReceiptSalesLine records
        /// </summary>
        /// <returns>A <see cref="EntityList">EntityList</see> of <see cref="Sage.Zenvato.Domain.Entities.ReceiptSalesLine">ReceiptSalesLine</see>s.</returns>
        public EntityList<Sage.Zenvato.Domain.Entities.ReceiptSalesLine> List()
        {
            //assert access to the ReceiptSalesLine
            AssertOpenCompany();
            // Only a company-bound list is created here; the implicit filters limit its contents.
            return new EntityList<Sage.Zenvato.Domain.Entities.ReceiptSalesLine>(MyCompany);
        }
    }
}
