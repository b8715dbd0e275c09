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
    /// Factory for PurchaseInvoice domain entities. Each one wraps a BLL.PurchaseInvoice, and
    /// queries exclude shadow invoices through the implicit filter.
    /// </summary>
    public class PurchaseInvoiceFactory : EntityFactoryBase<PurchaseInvoice>, ISupportsFilters
    {
        #region Create Methods

        internal PurchaseInvoiceFactory(CompanyContext owningContext) : base(owningContext) 
        {
        }

        public override PurchaseInvoice Create()
        {
            // An open company is needed before the business-layer PurchaseInvoiceFactory can be
            // reached.
            this.AssertOpenCompany();

            BLL.PurchaseInvoice purchaseInvoice = MyCompany.WrappedContext.Factories.PurchaseInvoiceFactory.Create();
            PurchaseInvoice purchaseInvoiceEntity = new PurchaseInvoice(this.MyCompany, purchaseInvoice);
            // InitializeEntity comes before LoadDefaults, so the defaults are applied to an
            // initialized wrapper.
            this.InitializeEntity(purchaseInvoiceEntity);

            purchaseInvoiceEntity.LoadDefaults();
            
            return purchaseInvoiceEntity;
        }


        /// <summary>
        /// A BLL.PurchaseInvoice is wrapped directly, with no initialization or defaults, so its
        /// stored values survive. Other input, or null, falls back to Create() and gives a new
        /// defaulted invoice.
        /// </summary>
        public override PurchaseInvoice Create(object initializingData)
        {
            this.AssertOpenCompany();

            if (initializingData is BLL.PurchaseInvoice)
            {
                BLL.PurchaseInvoice initDataObj = (BLL.PurchaseInvoice) initializingData;

                return new PurchaseInvoice(this.MyCompany, initDataObj);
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
            // The path is reduced to its neutral element and then mapped to the business-layer
            // invoice property.
            return PurchaseInvoice.MapPurchaseInvoicePropertyPath(neutralPropertyPath);
        }

        Object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            return PurchaseInvoice.TransformPurchaseInvoicePropertyValue(neutralPropertyPath, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The neutral path and the provider path are both passed to the sorter translation.
            string neutralPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);            
            string providerPropertyPath = PurchaseInvoice.MapPurchaseInvoicePropertyPath(neutralPropertyPath);
            bool ascending = domainSort.IsAscending ;

            // Use any of our translation methods to apply subclass attributes.
            return PurchaseInvoice.TranslatePurchaseInvoiceSorter(neutralPropertyPath, providerPropertyPath, ascending);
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
            return PurchaseInvoice.TranslatePurchaseInvoicePropertyFilterExpression(propExpr, neutralPropertyPath);
        }

        /// <summary>
        /// Get implicit filters for this entity.  Called by rest of framework to retrieve expression for filter.
        /// </summary>
        /// <returns>FilterExpression</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Framework queries for this entity match only invoices whose IsShadow is false.
            // Shadow invoices stay reachable only through a direct load by key, which does not
            // apply this filter.
            return FilterExpression.
                Equal(FilterExpression.Property("PurchaseInvoice.IsShadow"), FilterExpression.Constant(false));
        }

        #endregion

        #region Load and Get Methods
        /// <summary>
        /// The key must be an EntityReference typed for PurchaseInvoice. Any other key, or null,
        /// raises ArgumentException.
        /// </summary>
        public override PurchaseInvoice Load(EntityReference key)
        {
            PurchaseInvoice epi = null;
            EntityReference<PurchaseInvoice> piRef = key as EntityReference<PurchaseInvoice>;
            if (null != piRef)
            {
                epi = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
            }

            return epi;
        }

        /// <summary>
        /// Loading wraps the record through Create(object), which skips defaults, and then calls
        /// PostLoad on the finished entity.
        /// </summary>
        internal override PurchaseInvoice Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            BLL.PurchaseInvoice epiBLL = MyCompany.WrappedContext.Factories.PurchaseInvoiceFactory.Create(keyInfo);            
            PurchaseInvoice epi = this.Create(epiBLL);
            epi.PostLoad();
            return epi;
        }
        /// <summary>
        /// Returns a company-bound EntityList. Queries made through it carry the IsShadow filter.
        /// </summary>
        public EntityList<PurchaseInvoice> List()
        {
            this.AssertOpenCompany();
            
            EntityList<PurchaseInvoice> piEntities = new EntityList<PurchaseInvoice>(MyCompany);
            return piEntities;
        }
        #endregion
    }
}
