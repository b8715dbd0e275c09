namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.Domain.Entities;
    using Sage.Zenvato.Domain.Exceptions;
    using frameworkBLL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;

    /// <summary>
    /// Provides price information.
    /// </summary>
    [frameworkBLL.RelatedFrameworkTypesAttribute(
    frameworkBLL.RelatedFrameworkTypesAttribute.Category.WrappedClass,
    typeof(BusinessLogic.PricingService))]
    public sealed class PricingService
    {
        #region Private Fields
        private CompanyContext m_company = null;
        #endregion

        #region Constructor
        internal PricingService(CompanyContext owningCompany)
        {
            this.m_company = owningCompany;
        }
        #endregion

        #region My Wrapped Service
        internal BusinessLogic.PricingService MyWrappedService 
        { 
            get 
            {
                // Resolved on every call, so the service belongs to the company currently wrapped
                // by the owner.
                return this.m_company.WrappedContext.Services.Pricing;
            } 
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calculates the unit price.
        /// </summary>
        /// <param name="customer">Customer</param>
        /// <param name="item">Inventory Item</param>
        /// <param name="quantity">Quantity</param>
        /// <returns>The unit price</returns>
        public decimal CalculateUnitPrice(Customer customer, InventoryItem item, decimal quantity)
        {
            try
            {
                // customer and item must not be null; a null throws inside the try and goes
                // through the translator. The customer's price level is passed as its integer
                // value.
                return this.MyWrappedService.CalculateUnitPrice(item.MyEntity, customer.MyEntity.PriceLevel, quantity);
            }
            catch (Exception ex)
            {
                // The failure is attributed to the item, even when the customer caused it.
                throw ExceptionTranslator.TranslateDomainException(item, ex);
            }
        }

        /// <summary>
        /// Returns the Last Sales Price for an item.
        /// </summary>
        /// <param name="item">the item.</param>
        /// <returns>the last sales price.</returns>
        public decimal LastSalesPrice(InventoryItem item)
        {
            try
            {
                return this.MyWrappedService.LastSalesPrice(item.MyEntity);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(item, ex);
            }
        }

        /// <summary>
        /// Returns the Last Sales Price for an item.
        /// </summary>
        /// <param name="item">the item.</param>
        /// <param name="customer">The customer.</param>
        /// <returns>the last sales price</returns>
        public decimal LastSalesPrice(InventoryItem item, Customer customer)
        {
            try
            {
                return this.MyWrappedService.LastSalesPrice(item.MyEntity, customer.MyEntity);
            }
            catch (Exception ex)
            {
                // The failure here is attributed to the customer, unlike the single-argument
                // overload, which names the item.
                throw ExceptionTranslator.TranslateDomainException(customer, ex);
            }
        }
        #endregion
    }
}
