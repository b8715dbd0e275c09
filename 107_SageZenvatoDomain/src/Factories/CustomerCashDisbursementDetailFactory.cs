namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.Domain.Entities;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

    using LegacyBizLogic = Sage.Zenvato.BusinessLogic;

    /// <summary>
    /// This class represents a factory that creates instances of CustomerCashDisbursementDetail(s) in 
    /// the Domain model.
    /// </summary>
    public class CustomerCashDisbursementDetailFactory : EntityFactoryBase<CustomerCashDisbursementDetail>, ISupportsFilters
    {
        ///
        /// Constructor
        /// 
        /// <param name="owningContext">The company context that owns
        /// this factory instance.</param>
        internal CustomerCashDisbursementDetailFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new CashDisbursementDetail
        /// </summary>
        /// <returns>A new CashDisbursementDetail</returns>
        public override CustomerCashDisbursementDetail Create()
        {
            this.AssertOpenCompany();

            // The line comes from the legacy CashDisbursementDetailFactory, and this domain type
            // wraps it.
            var newCashDisbursementDetail = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();
            var newCustomerCashDisbursementDetail = new CustomerCashDisbursementDetail(this.MyCompany, newCashDisbursementDetail);

            // Initialization precedes LoadDefaults so defaults are applied to an already
            // initialized entity.
            this.InitializeEntity(newCustomerCashDisbursementDetail);
            newCustomerCashDisbursementDetail.LoadDefaults();

            return newCustomerCashDisbursementDetail;
        }

        /// <summary>
        /// Creates a new CashDisbursementDetail from another CashDisbursementDetail
        /// </summary>
        /// <param name="initializingData">A CashDisbursementDetail that serves to initialize the data
        /// in the new CashDisbursementDetail.</param>
        /// <returns>An instance of a CashDisbursementDetail that represents the data
        /// in the initializing CashDisbursementDetail.</returns>
        public override CustomerCashDisbursementDetail Create(object initializingData)
        {
            this.AssertOpenCompany();

            // Only a wrapped CashDisbursementDetail is wrapped as is; any other argument,
            // including null, returns a new defaulted detail.
            if (initializingData is LegacyBizLogic.CashDisbursementDetail)
            {
                LegacyBizLogic.CashDisbursementDetail wrappedCashDisbursementDetail =
                    (LegacyBizLogic.CashDisbursementDetail)initializingData;
                return new CustomerCashDisbursementDetail(this.MyCompany, wrappedCashDisbursementDetail);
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
            // Only the last element of the path is mapped, using the detail entity's own name
            // table.
            string mapped = CustomerCashDisbursementDetail.MapCustomerCashDisbursementDetailPropertyPath(current);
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
            return CustomerCashDisbursementDetail.TransformCustomerCashDisbursementDetailPropertyValue(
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
            // Both the domain name and its wrapped counterpart reach the sorter translator, which
            // needs the domain name to choose the rule.
            string wrappedPropName = CustomerCashDisbursementDetail.MapCustomerCashDisbursementDetailPropertyPath(propName);
            bool isAscending = domainSort.IsAscending;

            return CustomerCashDisbursementDetail.TranslateCustomerCashDisbursementDetailSorter(propName, wrappedPropName, isAscending);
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
            return CustomerCashDisbursementDetail.TranslateCustomerCashDisbursementDetailPropertyFilterExpression(propExpr, elementName);
        }

        #endregion

        /// <summary>
        /// Loads a CashDisbursementDetail
        /// </summary>
        /// <param name="key">An EntityReference that refers to the BusinessObject to load.</param>
        /// <returns>The entity referred to by the key.</returns>
        public override CustomerCashDisbursementDetail Load(EntityReference key)
        {
            CustomerCashDisbursementDetail entity = null;
            EntityReference<CustomerCashDisbursementDetail> typedKey = key as EntityReference<CustomerCashDisbursementDetail>;

            // Only a reference typed for CustomerCashDisbursementDetail is accepted; any other
            // reference throws.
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
        /// Loads a CashDisbursementDetail
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying CashDisbursementDetail entity key.</param>
        /// <returns>The CashDisbursementDetail referred to by the key.</returns>
        internal override CustomerCashDisbursementDetail Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            LegacyBizLogic.CashDisbursementDetail wrappedCashDisbursementDetail =
                this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create(keyInfo);
            // Wrapping via Create(object) keeps stored values from being replaced by defaults
            // before PostLoad runs.
            CustomerCashDisbursementDetail retEntity = this.Create(wrappedCashDisbursementDetail);
            retEntity.PostLoad();

            return retEntity;
        }

        /// <summary>
        /// Returns a list of all CashDisbursementDetail(s)
        /// </summary>
        /// <returns>An EntityList of CashDisbursementDetail(s)</returns>
        public EntityList<CustomerCashDisbursementDetail> List()
        {
            this.AssertOpenCompany();
            // No implicit filter is defined in this factory, so the list is not narrowed to cross
            // payments here.
            EntityList<CustomerCashDisbursementDetail> list = new EntityList<CustomerCashDisbursementDetail>(this.MyCompany);
            return list;
        }
    }
}
