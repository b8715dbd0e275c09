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
    /// Factory for VendorCashReceipt domain entities. Each one wraps a BLL.CashReceipt record, and
    /// queries are limited by the implicit filter below.
    /// </summary>
    public class VendorCashReceiptFactory : EntityFactoryBase<VendorCashReceipt>, ISupportsFilters
    {
        #region Create Methods

        internal VendorCashReceiptFactory(CompanyContext owningContext) : base(owningContext) 
        {
        }

        public override VendorCashReceipt Create()
        {
            // An open company is needed because the cash receipt comes from
            // MyCompany.WrappedContext.
            this.AssertOpenCompany();

            BLL.CashReceipt cashReceipt = MyCompany.WrappedContext.Factories.CashReceiptFactory.Create();
            VendorCashReceipt crEntity = new VendorCashReceipt(this.MyCompany, cashReceipt);
            // InitializeEntity runs before LoadDefaults, so the defaults are applied to an
            // initialized entity.
            this.InitializeEntity(crEntity);

            crEntity.LoadDefaults();
            
            return crEntity;
        }


        /// <summary>
        /// An existing BLL.CashReceipt is wrapped without defaults, so loaded values are kept. Any
        /// other object, or null, produces a new defaulted receipt via Create().
        /// </summary>
        public override VendorCashReceipt Create(object initializingData)
        {
            this.AssertOpenCompany();

            if (initializingData is BLL.CashReceipt)
            {
                BLL.CashReceipt initDataObj = (BLL.CashReceipt) initializingData;

                return new VendorCashReceipt(this.MyCompany, initDataObj);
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
            // The path is reduced to its neutral element and then mapped to the CashReceipt-side
            // property name.
            return VendorCashReceipt.MapVendorCashReceiptPropertyPath(neutralPropertyPath);
        }

        Object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            return VendorCashReceipt.TransformVendorCashReceiptPropertyValue(neutralPropertyPath, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The sorter translation gets both the neutral path and the mapped provider path.
            string neutralPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);            
            string providerPropertyPath = VendorCashReceipt.MapVendorCashReceiptPropertyPath(neutralPropertyPath);
            bool ascending = domainSort.IsAscending ;

            // Use any of our translation methods to apply subclass attributes.
            return VendorCashReceipt.TranslateVendorCashReceiptSorter(neutralPropertyPath, providerPropertyPath, ascending);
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
            return VendorCashReceipt.TranslateVendorCashReceiptPropertyFilterExpression(propExpr, neutralPropertyPath);
        }
        #endregion

        #region Load and Get Methods
        /// <summary>
        /// Only an EntityReference typed for VendorCashReceipt is accepted. Any other key, or null,
        /// throws ArgumentException.
        /// </summary>
        public override VendorCashReceipt Load(EntityReference key)
        {
            VendorCashReceipt egj = null;
            EntityReference<VendorCashReceipt> crRef = key as EntityReference<VendorCashReceipt>;
            if (null != crRef)
            {
                egj = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
            }

            return egj;
        }

        /// <summary>
        /// The record is wrapped through Create(object) so no defaults are applied, and PostLoad
        /// runs after wrapping.
        /// </summary>
        internal override VendorCashReceipt Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            BLL.CashReceipt cashReceipt = MyCompany.WrappedContext.Factories.CashReceiptFactory.Create(keyInfo);            
            VendorCashReceipt egj = this.Create(cashReceipt);
            egj.PostLoad();
            return egj;
        }
        /// <summary>
        /// Returns a company-bound EntityList. Queries made through it are subject to
        /// GetImplicitFilters.
        /// </summary>
        public EntityList<VendorCashReceipt> List()
        {
            this.AssertOpenCompany();
            
            EntityList<VendorCashReceipt> crEntities = new EntityList<VendorCashReceipt>(MyCompany);
            return crEntities;
        }

        /// <summary>
        /// Get implicit filters for this entity.  Called by rest of framework to retrieve expression for filter.
        /// </summary>
        /// <returns>FilterExpression</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Restricts this entity's queries to cash receipts whose IsCrossPayment is true.
            // CashReceipt records without that flag never appear as VendorCashReceipt through the
            // framework's filtered queries.
            return FilterExpression.
                Equal(FilterExpression.Property("VendorCashReceipt.IsCrossPayment"), FilterExpression.Constant(true));
        }

        #endregion
    }
}
