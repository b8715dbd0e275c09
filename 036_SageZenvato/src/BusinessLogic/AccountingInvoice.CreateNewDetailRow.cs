using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.BusinessLogic
{
    public abstract partial class AccountingInvoice
    {
        /// <summary>
        /// Adds a new, empty detail row to the invoice's lines and returns it (012's invoice
        /// download overrides it to load the row's defaults).
        /// </summary>
        protected virtual AccountingInvoiceDetail CreateNewDetailRow()
        {
            return (AccountingInvoiceDetail)TransactionDetails.AddNew();
        }
    }
}
