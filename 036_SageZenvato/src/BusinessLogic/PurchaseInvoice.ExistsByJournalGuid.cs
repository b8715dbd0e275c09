// Whether a purchase invoice or vendor credit memo with this journal GUID is stored (090 checks the bill made from a
// captured document still exists).
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class PurchaseInvoice
    {
        public static bool DoesPurchaseInvoiceExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), PurchaseInvoiceDLO.Instance);
        }
    }

    public partial class VendorCreditMemo
    {
        public static bool DoesVendorCreditMemoExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), VendorCreditMemoDLO.Instance);
        }
    }
}
