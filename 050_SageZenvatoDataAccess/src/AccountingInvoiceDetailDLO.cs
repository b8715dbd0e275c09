/*
 * Abstract loader that adds only a protected constructor to InvoiceDetailDLO.
 */
namespace Sage.Zenvato.DataAccess;


public abstract class AccountingInvoiceDetailDLO : InvoiceDetailDLO
{
    #region Protected methods

    protected AccountingInvoiceDetailDLO()
    {
    }
    #endregion
}
