namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.Domain.Entities;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

    using LegacyBizLogic = Sage.Zenvato.BusinessLogic;

    /// <summary>
    /// This class represents a factory that creates instances of CustomerCashDisbursement(s) in 
    /// the Domain model.
    /// </summary>
    public class CustomerCashDisbursementFactory : EntityFactoryBase<CustomerCashDisbursement>, ISupportsFilters
    {
        #region IFilterImplementation

        /// <summary>
        /// Restricts every query from this factory to cash disbursements flagged as cross payments,
        /// which is what separates customer refunds from other disbursements in the same wrapped
        /// table.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            FilterExpression isCroosPayment = FilterExpression.Property("CustomerCashDisbursement.IsCrossPayment");

            FilterExpression filterExpression =
                FilterExpression.Equal(
                    isCroosPayment,
                    FilterExpression.Constant(true));

            return filterExpression;
        }

        #endregion

        ///
        /// Constructor
        /// 
        /// <param name="owningContext">The company context that owns
        /// this factory instance.</param>
        internal CustomerCashDisbursementFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new CashDisbursement
        /// </summary>
        /// <returns>A new CashDisbursement</returns>
        public override CustomerCashDisbursement Create()
        {
            this.AssertOpenCompany();

            // The wrapped record comes from the legacy CashDisbursementFactory; this type only
            // adds the domain wrapper and the customer-refund filter.
            var newCashDisbursement = this.MyCompany.WrappedContext.Factories.CashDisbursementFactory.Create();
            var newCustomerCashDisbursement = new CustomerCashDisbursement(this.MyCompany, newCashDisbursement);

            // InitializeEntity runs before LoadDefaults so the defaults are applied to an entity
            // that is already set up.
            this.InitializeEntity(newCustomerCashDisbursement);
            newCustomerCashDisbursement.LoadDefaults();

            return newCustomerCashDisbursement;
        }

        /// <summary>
        /// Creates a new CashDisbursement from another CashDisbursement
        /// </summary>
        /// <param name="initializingData">A CashDisbursement that serves to initialize the data
        /// in the new CashDisbursement.</param>
        /// <returns>An instance of a CashDisbursement that represents the data
        /// in the initializing CashDisbursement.</returns>
        public override CustomerCashDisbursement Create(object initializingData)
        {
            this.AssertOpenCompany();

            // A wrapped disbursement is wrapped as loaded, with no defaults; any other argument,
            // including null, quietly produces a brand-new disbursement.
            if (initializingData is LegacyBizLogic.CashDisbursement)
            {
                LegacyBizLogic.CashDisbursement wrappedCashDisbursement =
                    (LegacyBizLogic.CashDisbursement)initializingData;
                return new CustomerCashDisbursement(this.MyCompany, wrappedCashDisbursement);
            }
            else
            {
                return this.Create();
            }
        }

        #region ISupportsFilters Members

        /// <summary>
        /// Gets the wrapped name of a domain entity property. This
        /// name will be used to construct query filters in the wrapped
        /// data access layer.
        /// </summary>
        /// <param name="propertyPath">The name of the entity property in the
        /// domain entity to be queried.</param>
        /// <returns>The corresponding name of the property
        /// in the wrapped BLL entity to use to run the query.</returns>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            string current = GetElementFromPropertyPath(propertyPath, false);
            // Only the final element of the path is mapped to its wrapped name; the rest of the
            // path is dropped by GetElementFromPropertyPath.
            string mapped = CustomerCashDisbursement.MapCustomerCashDisbursementPropertyPath(current);
            return mapped;
        }

        /// <summary>
        /// Transforms the supplied property value into a form that
        /// can be used to construct a query filter in the wrapped
        /// data access layer.
        /// </summary>
        /// <param name="propertyPath">The name of the DomainEntity property
        /// being queried.</param>
        /// <param name="value">The property value to transform.</param>
        /// <returns>The transformed property value</returns>
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return CustomerCashDisbursement.TransformCustomerCashDisbursementPropertyValue(
                GetElementFromPropertyPath(propertyPath, false),
                value);
        }

        /// <summary>
        /// Converts a domain entity <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// into a wrapped data access layer <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// </summary>
        /// <param name="domainSort">The domain entity <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// to translate.</param>
        /// <returns>The wrapped data access layer <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/></returns>
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The domain name and the mapped wrapped name are both passed on, so the translator
            // can decide from the domain property while sorting on the wrapped column.
            string wrappedPropName = CustomerCashDisbursement.MapCustomerCashDisbursementPropertyPath(propName);
            bool isAscending = domainSort.IsAscending;

            return CustomerCashDisbursement.TranslateCustomerCashDisbursementSorter(propName, wrappedPropName, isAscending);
        }

        /// <summary>
        /// Reconstructs a <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression"/> that refers to a
        /// domain entity property into a corresponding <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression"/>
        /// that refers to the wrapped BLL entity as it's based on the wrapped data access namespace.
        /// </summary>
        /// <param name="propExpr">The original <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression"/>
        /// that refers to a domain entity property.</param>
        /// <param name="propertyPath">The resolved path that refers to a wrapped BLL
        /// entity property</param>
        /// <returns>A new <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression"/> that tests an equivalent
        /// property from the wrapped BLL entity.</returns>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = GetElementFromPropertyPath(propertyPath, false);
            return CustomerCashDisbursement.TranslateCustomerCashDisbursementPropertyFilterExpression(propExpr, elementName);
        }

        #endregion

        /// <summary>
        /// Loads a CashDisbursement
        /// </summary>
        /// <param name="key">An EntityReference that refers to the BusinessObject to load.</param>
        /// <returns>The entity referred to by the key.</returns>
        public override CustomerCashDisbursement Load(EntityReference key)
        {
            CustomerCashDisbursement entity = null;
            EntityReference<CustomerCashDisbursement> typedKey = key as EntityReference<CustomerCashDisbursement>;

            // Only a reference typed for CustomerCashDisbursement is accepted; any other reference
            // throws ArgumentException.
            if (typedKey != null)
            {
                entity = this.Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException(
                    "Load requires an EntityReference that refers to a Job.",
                    "key");
            }

            return entity;
        }

        /// <summary>
        /// Loads a CashDisbursement
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying CashDisbursement entity key.</param>
        /// <returns>The CashDisbursement referred to by the key.</returns>
        internal override CustomerCashDisbursement Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            LegacyBizLogic.CashDisbursement bllCashDisbursement =
                this.MyCompany.WrappedContext.Factories.CashDisbursementFactory.Create(keyInfo);
            // Routes through Create(object) so the loaded record is wrapped without defaults
            // overwriting stored values, then PostLoad runs on it.
            CustomerCashDisbursement retEntity = this.Create(bllCashDisbursement);
            retEntity.PostLoad();

            return retEntity;
        }

        /// <summary>
        /// Returns a list of all CashDisbursement(s)
        /// </summary>
        /// <returns>An EntityList of CashDisbursement(s)</returns>
        public EntityList<CustomerCashDisbursement> List()
        {
            this.AssertOpenCompany();
            // Returned unfilled; the contents come from the company's query, narrowed by the
            // cross-payment filter above.
            EntityList<CustomerCashDisbursement> list = new EntityList<CustomerCashDisbursement>(this.MyCompany);
            return list;
        }
    }
}
