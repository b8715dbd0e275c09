/*
 * Gives product entitlement data by passing calls through to the business-logic entitlement
 * service of the owning company's wrapped context. Refresh and Lookup first check that the product
 * is activated and throw ProductNotRegisteredException if it is not; IssuedDate reads straight
 * through without that check. The service is looked up anew on each call, not cached.
 */
namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.Domain.Exceptions;
    using FrameworkBLL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;

    /// <summary>
    /// Provide Product Entitlements Information.
    /// </summary>
    [FrameworkBLL.RelatedFrameworkTypesAttribute(
        FrameworkBLL.RelatedFrameworkTypesAttribute.Category.WrappedClass,
        typeof(BusinessLogic.EntitlementService))]
    public sealed class EntitlementService
    {
        #region Private Fields
        private CompanyContext m_company = null;
        #endregion

        #region Public Method
        /// <summary>
        /// Opens the Refresh.
        /// </summary>
        /// <returns>bool value to indicate successful.</returns>
        public bool Refresh()
        {
            bool returnValue = false;

            // Activation is checked before any call to the wrapped service, so an unactivated
            // product throws even when the refresh itself would have succeeded.
            if (BusinessLogic.SerialNumbers.IsProductActivated)
            {
                returnValue = this.MyWrappedService.Refresh();
            }
            else
            {
                throw new ProductNotRegisteredException("Product is not registered");
            }

            return returnValue;
        }

        /// <summary>
        /// Opens the Lookup.
        /// </summary>
        /// <param name="XPath">This parameter contains XPath expression.</param>
        /// <returns>string name to indicate the data from Xpath query.</returns>
        public string Lookup(string XPath)
        {
            string Value = string.Empty;
            if (BusinessLogic.SerialNumbers.IsProductActivated)
            {
                // A null, empty or whitespace XPath skips the query and returns an empty string,
                // but only after the activation check has passed.
                if (!string.IsNullOrWhiteSpace(XPath))
                {
                    Value = this.MyWrappedService.Lookup(XPath);
                }
            }
            else
            {
                throw new ProductNotRegisteredException("Product is not registered");
            }

            return Value;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Holds only the owning company; nothing is resolved until a member is used.
        /// </summary>
        internal EntitlementService(CompanyContext owningCompany)
        {
            this.m_company = owningCompany;
        }
        #endregion

        #region My Wrapped Service
        internal BusinessLogic.EntitlementService MyWrappedService
        {
            get
            {
                // Resolved through WrappedContext on every access, so the owning company must have
                // a wrapped context at the time of the call.
                return this.m_company.WrappedContext.Services.Entitlement;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Issued Date.
        /// </summary>
        /// <value>The Issued Date.</value>
        public DateTime IssuedDate
        {
            get
            {
                return this.MyWrappedService.IssuedDate;
            }
        }

        #endregion
    }
}
