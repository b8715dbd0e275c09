using System;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using BLL = Sage.Zenvato.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for VendorCashReceiptDetail domain entities. Each one wraps a BLL.CashReceiptDetail
    /// record from the wrapped context's CashReceiptDetailFactory.
    /// </summary>
    public class VendorCashReceiptDetailFactory : EntityFactoryBase<VendorCashReceiptDetail>, ISupportsFilters
    {
        #region Create Methods

        internal VendorCashReceiptDetailFactory(CompanyContext owningContext) : base(owningContext) 
        {
        }

        public override VendorCashReceiptDetail Create()
        {
            // An open company is needed before the business-layer factory is reached through
            // MyCompany.WrappedContext.
            this.AssertOpenCompany();

            BLL.CashReceiptDetail cashReceiptDetail = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();
            VendorCashReceiptDetail entity = new VendorCashReceiptDetail(this.MyCompany, cashReceiptDetail);
            // The order matters: the entity is initialized first and LoadDefaults is applied
            // afterwards.
            this.InitializeEntity(entity);

            entity.LoadDefaults();

            return entity;
        }


        /// <summary>
        /// A BLL.CashReceiptDetail is wrapped as it is, with no initialization or defaults, so the
        /// values it already holds stay unchanged. Other input, or null, falls back to Create() and
        /// gives a new defaulted detail.
        /// </summary>
        public override VendorCashReceiptDetail Create(object initializingData)
        {
            this.AssertOpenCompany();

            if (initializingData is BLL.CashReceiptDetail)
            {
                BLL.CashReceiptDetail initDataObj = (BLL.CashReceiptDetail) initializingData;

                return new VendorCashReceiptDetail(this.MyCompany, initDataObj);
            }            
            
            return Create();
        }

        #endregion Create Methods

        #region ISupportsFilters Branch
        // The following methods support the ISupportsFilters interface.
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            // The path is reduced to its neutral element before being mapped to the cash receipt
            // detail's business-layer name.
            return VendorCashReceiptDetail.MapVendorCashReceiptDetailPropertyPath(neutralPropertyPath);
        }

        Object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            return VendorCashReceiptDetail.TransformVendorCashReceiptDetailPropertyValue(neutralPropertyPath, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Both the neutral and the provider path go to the sorter translation.
            string neutralPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);            
            string providerPropertyPath = VendorCashReceiptDetail.MapVendorCashReceiptDetailPropertyPath(neutralPropertyPath);
            bool ascending = domainSort.IsAscending ;

            // Use any of our translation methods to apply subclass attributes.
            return VendorCashReceiptDetail.TranslateVendorCashReceiptDetailSorter(neutralPropertyPath, providerPropertyPath, ascending);
        }

        /// <summary>
        /// Converts a PropertyFilterExpression that is specified in terms of the Domain Layer (i.e. a property of DomainEntity)
        /// to a specification in terms of the Shared Business Layer (i.e. a property of a SharedBusinessEntity.
        /// </summary>
        /// <param name="propExpr">The PropertyFilterExpression that is specified in Domain Layer terms.</param>
        /// <param name="propertyPath">The name of the Domain Layer property that is being filtered on.</param>
        /// <returns>A FilterExpression that is specified in SBD terms.</returns>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);

            // Use any of our translation methods to apply subclass attributes.
            return VendorCashReceiptDetail.TranslateVendorCashReceiptDetailPropertyFilterExpression(propExpr, neutralPropertyPath);
        }
        #endregion

        #region Load and Get Methods
        /// <summary>
        /// The key must be an EntityReference typed for VendorCashReceiptDetail. Any other key, or
        /// null, raises ArgumentException.
        /// </summary>
        public override VendorCashReceiptDetail Load(EntityReference key)
        {
            VendorCashReceiptDetail e = null;
            EntityReference<VendorCashReceiptDetail> eRef = key as EntityReference<VendorCashReceiptDetail>;
            if (null != eRef)
            {
                e= Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
            }

            return e;
        }

        /// <summary>
        /// Create(object) wraps the loaded record without applying defaults, and PostLoad then runs
        /// on the finished entity.
        /// </summary>
        internal override VendorCashReceiptDetail Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            BLL.CashReceiptDetail eBLL = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create(keyInfo);            
            VendorCashReceiptDetail e = this.Create(eBLL);
            e.PostLoad();
            return e;
        }
        /// <summary>
        /// Returns a company-bound EntityList; this call runs no query.
        /// </summary>
        public EntityList<VendorCashReceiptDetail> List()
        {
            this.AssertOpenCompany();
            
            EntityList<VendorCashReceiptDetail> entities = new EntityList<VendorCashReceiptDetail>(MyCompany);
            return entities;
        }

        #endregion
    }
}
