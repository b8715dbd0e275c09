namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.Domain.Exceptions;
    using FrameworkBLL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;

    /// <summary>
    /// Provide reference numbers.
    /// </summary> 
    [FrameworkBLL.RelatedFrameworkTypesAttribute(
    FrameworkBLL.RelatedFrameworkTypesAttribute.Category.WrappedClass,
    typeof(BusinessLogic.ReferenceNumberService))]
    public sealed class ReferenceNumberService
    {
        #region Private Fields
        /// <summary>
        /// Holds only the owner; the wrapped service is looked up again on every call, so it
        /// follows whatever context is open now.
        /// </summary>
        private CompanyContext m_company = null;
        #endregion

        #region Constructor
        internal ReferenceNumberService(CompanyContext owningCompany)
        {
            this.m_company = owningCompany;
        }
        #endregion

        #region My Wrapped Service
        internal BusinessLogic.ReferenceNumberService MyWrappedService 
        { 
            get 
            {
                // Throws when the owning company has no wrapped context, for example after it
                // closes; no try block covers this getter.
                return this.m_company.WrappedContext.Services.ReferenceNumber;
            } 
        }
        #endregion

        #region Methods
        /// <summary>
        /// Take the next quote number
        /// </summary>
        /// <returns>A string containing the reference number</returns>
        public string TakeNextQuoteNumber()
        {
            // Each call takes a number, so a number taken for a document that is never saved is
            // not given back here.
            try
            {
                return this.MyWrappedService.TakeNextQuoteNumber();
            }
            catch (Exception ex)
            {
                // No entity is passed, so the translated exception has no domain object attached.
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }

        /// <summary>
        /// Takes the next sales order number.
        /// </summary>
        /// <returns>next sales order number</returns>
        public string TakeNextSalesOrderNumber()
        {
            try
            {
                return this.MyWrappedService.TakeNextSalesOrderNumber();
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }

        /// <summary>
        /// Takes the next sales invoice number.
        /// </summary>
        /// <returns>new invoice number</returns>
        public string TakeNextSalesInvoiceNumber()
        {
            try
            {
                return this.MyWrappedService.TakeNextSalesInvoiceNumber();
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }

        /// <summary>
        /// Takes the next customer credit memo number.
        /// </summary>
        /// <returns>customer credit memo number.</returns>
        public string TakeNextCustomerCreditMemoNumber()
        {
            try
            {
                return this.MyWrappedService.TakeNextCustomerCreditMemoNumber();
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }

        /// <summary>
        /// Takes the next receipt reference.
        /// </summary>
        /// <returns>next receipt reference</returns>
        public string TakeNextReceiptReference()
        {
            try
            {
                return this.MyWrappedService.TakeNextReceiptReference();
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }

        /// <summary>
        /// Takes the next advance receipt reference.
        /// </summary>
        /// <returns>next advance receipt reference</returns>
        public string TakeNextAdvanceReceiptReference()
        {
            try
            {
                return this.MyWrappedService.TakeNextAdvanceReceiptReference();
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }
        #endregion
    }
}
