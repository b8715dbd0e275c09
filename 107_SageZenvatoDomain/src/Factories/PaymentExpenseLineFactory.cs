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
    /// A factory for interacting with <see cref="Sage.Zenvato.Domain.Entities.PaymentExpenseLine">PaymentExpenseLine</see> entities/collections.
    /// This should be accessed exclusively via the Factories property on a <see cref="Sage.Zenvato.Domain.CompanyContext">CompanyContext</see>.
    /// </summary>
    public class PaymentExpenseLineFactory : EntityFactoryBase<Sage.Zenvato.Domain.Entities.PaymentExpenseLine>, ISupportsFilters
    {
        /// <summary>
        /// Returns default filter parameters.
        /// </summary>
        /// <returns>A set of filters which will be included in the final filters for every query for PaymentExpenseLine entities.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Queries are restricted to JournalRowEx equal to APPayment, together with the
            // row-number/row-type filters for this type name. Renaming the class changes the name
            // those row filters receive.
            FilterExpression trnCashDisburseDetaJournRow_FilterView = FilterExpression.Equal(FilterExpression.Property("PaymentExpenseLine.JournalRowEx"), FilterExpression.Constant(JournalRowExType.CashDisbursementExpensesRow)); return FilterExpression.AndAlso(TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.PaymentExpenseLine).Name), trnCashDisburseDetaJournRow_FilterView);
        }

        /// <summary>
        /// Constructor -- used by the set of factories for PaymentExpenseLine entities; 
        /// clients should use the PaymentExpenseLine property on <see cref="Sage.Zenvato.Domain.EntityFactorySet">EntityFactorySet</see> rather than instantiating directly.
        /// </summary>
        internal PaymentExpenseLineFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }
        /// <summary>
        /// Creates a default new entity.
        /// </summary>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.PaymentExpenseLine">PaymentExpenseLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.PaymentExpenseLine Create()
        {
            //assert access to the PaymentExpenseLine
            AssertOpenCompany();

            // The CashDisbursementDetail is created through the owning company's wrapped context.
            Sage.Zenvato.BusinessLogic.CashDisbursementDetail data = MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.PaymentExpenseLine entity = new Sage.Zenvato.Domain.Entities.PaymentExpenseLine(MyCompany, data);
            // InitializeEntity precedes LoadDefaults so that the defaults are applied to an
            // initialized entity.
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }
        /// <summary>
        /// Creates a default new PaymentExpenseLine that wraps the specified data.
        /// </summary>
        /// <param name="initializingData">data to wrap</param>
        /// <returns>A new <see cref="Sage.Zenvato.Domain.Entities.PaymentExpenseLine">PaymentExpenseLine</see>.</returns>
        public override Sage.Zenvato.Domain.Entities.PaymentExpenseLine Create(object initializingData)
        {
            //assert access to the PaymentExpenseLine
            AssertOpenCompany();

            // Null or any other type yields a fresh default line instead of null.
            if (initializingData is Sage.Zenvato.BusinessLogic.CashDisbursementDetail)
            {
                Sage.Zenvato.BusinessLogic.CashDisbursementDetail data = (Sage.Zenvato.BusinessLogic.CashDisbursementDetail)initializingData;
                // Existing data is wrapped as is, with no initialization and no defaults.
                return new Sage.Zenvato.Domain.Entities.PaymentExpenseLine(MyCompany, data);
            }
            return Create();
        }

        #region ISupportsFilters Members

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Every filter member extracts the element name the same way.
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PaymentExpenseLine.MapPaymentExpenseLinePropertyPath(elementName);
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PaymentExpenseLine.TransformPaymentExpenseLinePropertyValue(elementName, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string elementName = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The mapped path and the raw element name are both passed to the sorter.
            string mappedPath = Sage.Zenvato.Domain.Entities.PaymentExpenseLine.MapPaymentExpenseLinePropertyPath(elementName);
            bool isAscending = domainSort.IsAscending;
            return Sage.Zenvato.Domain.Entities.PaymentExpenseLine.TranslatePaymentExpenseLineSorter(elementName, mappedPath, isAscending);
        }
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = this.GetElementFromPropertyPath(propertyPath, false);
            return Sage.Zenvato.Domain.Entities.PaymentExpenseLine.TranslatePaymentExpenseLinePropertyFilterExpression(propExpr, elementName);
        }
        #endregion

        /// <summary>
        /// Directly load an entity -- this will only succeed if the reference refers to a PaymentExpenseLine --
        /// otherwise, an ArgumentException will be thrown.  
        /// </summary>
        /// <param name="key">An EntityReference for a PaymentExpenseLine</param>
        /// <returns>An entity wrapping the requested data</returns>
        /// <exception cref="ArgumentException">Thrown if key is not a valid reference for a PaymentExpenseLine</exception>
        /// <exception cref="EntityNotFoundException">Thrown if the key does not refer to an existing, PaymentExpenseLine record.</exception>
        public override Sage.Zenvato.Domain.Entities.PaymentExpenseLine Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            Sage.Zenvato.Domain.Entities.PaymentExpenseLine retVal = null;
            // Only a PaymentExpenseLine reference passes; null or another type throws
            // ArgumentException.
            Sage.Zenvato.Domain.Entities.EntityReference<PaymentExpenseLine> tRef = key as Sage.Zenvato.Domain.Entities.EntityReference<PaymentExpenseLine>;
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
        internal override Sage.Zenvato.Domain.Entities.PaymentExpenseLine Load(KeyInfoBase keyInfo)
        {
            //assert access to the PaymentExpenseLine and WrappedContextEntity
            AssertOpenCompany();
            Sage.Zenvato.BusinessLogic.CashDisbursementDetail data = MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create(keyInfo);

            // The wrapping branch keeps the loaded values, and PostLoad runs afterward.
            Sage.Zenvato.Domain.Entities.PaymentExpenseLine entity = Create(data);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Get a list of PaymentExpenseLine records
        /// </summary>
        /// <returns>A <see cref="EntityList">EntityList</see> of <see cref="Sage.Zenvato.Domain.Entities.PaymentExpenseLine">PaymentExpenseLine</see>s.</returns>
        public EntityList<Sage.Zenvato.Domain.Entities.PaymentExpenseLine> List()
        {
            //assert access to the PaymentExpenseLine
            AssertOpenCompany();
            // No query runs here; the list is only bound to the company.
            return new EntityList<Sage.Zenvato.Domain.Entities.PaymentExpenseLine>(MyCompany);
        }
    }
}
