// AIDocCaptureUtils.GetAIDCTransDocumentType: which kind of bill a captured document became, found from the journal
// it was saved as (a vendor credit memo or a purchase invoice).
using System;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.AIDocCapture
{
  public static partial class AIDocCaptureUtils
  {
    /// <summary>CreditMemo or Invoice for the stored journal; Unknown when neither holds it.</summary>
    public static DocumentType GetAIDCTransDocumentType(Guid journalGuid)
    {
      if (VendorCreditMemo.DoesVendorCreditMemoExist(journalGuid))
      {
        return DocumentType.CreditMemo;
      }

      return PurchaseInvoice.DoesPurchaseInvoiceExist(journalGuid) ? DocumentType.Invoice : DocumentType.Unknown;
    }
  }
}
