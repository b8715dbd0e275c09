using System;

using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using BLL = Sage.Zenvato.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for PurchaseInvoiceRetainageLine domain entities. Each one wraps a
    /// BLL.PurchaseInvoiceDetail record, so retainage lines share their business-layer type with
    /// ordinary purchase invoice details.
    /// </summary>
    public class PurchaseInvoiceRetainageLineFactory : EntityFactoryBase<PurchaseInvoiceRetainageLine>, ISupportsFilters
    {
        #region Create Methods

        internal PurchaseInvoiceRetainageLineFactory(CompanyContext owningContext) : base(owningContext) 
        {
        }

        public override PurchaseInvoiceRetainageLine Create()
        {
            // An open company is required because the detail record comes from
            // MyCompany.WrappedContext.
            this.AssertOpenCompany();

            BLL.PurchaseInvoiceDetail piDetail = MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create();
            PurchaseInvoiceRetainageLine piRetainageLineEntity = new PurchaseInvoiceRetainageLine(this.MyCompany, piDetail);
            // The entity is initialized before LoadDefaults, so the defaults are applied to a
            // fully set-up wrapper.
            this.InitializeEntity(piRetainageLineEntity);

            piRetainageLineEntity.LoadDefaults();
            
            return piRetainageLineEntity;
        }


        /// <summary>
        /// A BLL.PurchaseInvoiceDetail is wrapped directly, with no initialization or defaults, so
        /// values already loaded into it are kept. Any other object, or null, falls back to
        /// Create() and yields a new defaulted line.
        /// </summary>
        public override PurchaseInvoiceRetainageLine Create(object initializingData)
        {
            this.AssertOpenCompany();

            if (initializingData is BLL.PurchaseInvoiceDetail)
            {
                BLL.PurchaseInvoiceDetail initDataObj = (BLL.PurchaseInvoiceDetail) initializingData;

                return new PurchaseInvoiceRetainageLine(this.MyCompany, initDataObj);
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
            // The incoming path is reduced to its neutral element before being mapped to the
            // business-layer property name.
            return PurchaseInvoiceRetainageLine.MapPurchaseInvoiceRetainageLinePropertyPath(neutralPropertyPath);
        }

        Object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            return PurchaseInvoiceRetainageLine.TransformPurchaseInvoiceRetainageLinePropertyValue(neutralPropertyPath, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The neutral path and the mapped provider path are both passed on, so the sorter
            // translation can choose either one.
            string neutralPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);            
            string providerPropertyPath = PurchaseInvoiceRetainageLine.MapPurchaseInvoiceRetainageLinePropertyPath(neutralPropertyPath);
            bool ascending = domainSort.IsAscending ;

            // Use any of our translation methods to apply subclass attributes.
            return PurchaseInvoiceRetainageLine.TranslatePurchaseInvoiceRetainageLineSorter(neutralPropertyPath, providerPropertyPath, ascending);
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
            return PurchaseInvoiceRetainageLine.TranslatePurchaseInvoiceRetainageLinePropertyFilterExpression(propExpr, neutralPropertyPath);
        }
        #endregion

        #region Load and Get Methods
        /// <summary>
        /// The key must be an EntityReference typed for PurchaseInvoiceRetainageLine. Any other
        /// reference, or null, raises ArgumentException instead of loading an unrelated record.
        /// </summary>
        public override PurchaseInvoiceRetainageLine Load(EntityReference key)
        {
            PurchaseInvoiceRetainageLine eRetainageLine = null;
            EntityReference<PurchaseInvoiceRetainageLine> piRetainageLineRef = key as EntityReference<PurchaseInvoiceRetainageLine>;
            if (null != piRetainageLineRef)
            {
                eRetainageLine = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
            }

            return eRetainageLine;
        }

        /// <summary>
        /// The BLL detail is fetched by key and wrapped through Create(object), which skips
        /// defaults so the stored values survive. PostLoad runs last, on the finished wrapper.
        /// </summary>
        internal override PurchaseInvoiceRetainageLine Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            BLL.PurchaseInvoiceDetail eRetainageLineBLL = MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create(keyInfo);            
            PurchaseInvoiceRetainageLine eRetainageLine = this.Create(eRetainageLineBLL);
            eRetainageLine.PostLoad();
            return eRetainageLine;
        }
        /// <summary>
        /// Returns a company-bound EntityList; creating it does not by itself query any records.
        /// </summary>
        public EntityList<PurchaseInvoiceRetainageLine> List()
        {
            this.AssertOpenCompany();
            
            EntityList<PurchaseInvoiceRetainageLine> piRetainageLineEntities = new EntityList<PurchaseInvoiceRetainageLine>(MyCompany);
            return piRetainageLineEntities;
        }
        #endregion
    }
}
