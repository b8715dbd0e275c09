/*
 * Enumerates vendor credit memo header properties. The 63 members without initializers take 0 to
 * 62 by position, and the explicit members continue at 63 to 73, so no two names share a value.
 */
using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of vendor credit memo object properties.
    /// </summary>
    [Serializable]
    public enum VendorCreditMemoProperty
    {
        GLAcntNumber,
        IsBegBal,
        JournalGUID,
        /// <summary>
        /// JournalKey_Journal through JournalKey_TrxNumber hold 3 to 7, and LedgerKey_Date through
        /// LedgerKey_RecordNumber hold 8 to 10; the JrnlKey_ members below are separate values 63
        /// to 70, not aliases of these.
        /// </summary>
        JournalKey_Journal,
        JournalKey_Partner,
        JournalKey_Period,
        JournalKey_Shadow,
        JournalKey_TrxNumber,
        LedgerKey_Date,
        LedgerKey_Module,
        LedgerKey_RecordNumber,
        MainAmount,
        PostOrder,
        RecurNumber,
        Recurr2,
        Reference,
        Revision,
        SalesTaxCode,
        TrxIsPosted,
        TrxVoidedBy,
        LastSavedAt,
        ExtendedType,
        JournalEx,
        Description,
        AmountPaid,
        AppName,
        Comment2,
        CompletedDate,
        CustomerInvoiceNo,
        CustomerSONo,
        DiscountAmount,
        Discountdate,
        DropShipRecordNumber,
        HasPartner,
        INV_POSOOrderNumber,
        IsDropShip,
        LastActivityDate,
        LastUsedDistNumber,
        MainAddress_Name,
        MainAddress_Address1,
        MainAddress_Address2,
        MainAddress_City,
        MainAddress_State,
        MainAddress_Zip,
        MainAddress_Country,
        PrintCommentAtEnd,
        PurchOrder,
        ShipByDate,
        ShipDate,
        ShipTo_Name,
        ShipTo_Address1,
        ShipTo_Address2,
        ShipTo_City,
        ShipTo_State,
        ShipTo_Zip,
        ShipTo_Country,
        ShipVia,
        TermsDescription,
        DateDue,
        AmountDue,
        Comment,
        ReturnAuthorization,
        WaitingForBill,
        // Members the callers in 050, 090 use; their values follow the highest above.
        JrnlKey_Date = 63,
        JrnlKey_Journal = 64,
        JrnlKey_Module = 65,
        JrnlKey_Partner = 66,
        JrnlKey_Per = 67,
        JrnlKey_RecordNumber = 68,
        JrnlKey_Shadow = 69,
        JrnlKey_TrxNumber = 70,
        /// <summary>
        /// ReferenceNumber is 71, distinct from Reference (15), so code that tests one of the two
        /// names does not match the other.
        /// </summary>
        ReferenceNumber = 71,
        SalesTaxVendorID = 72,
        /// <summary>
        /// VendorRecordNumber, at 73, is the highest value here, and any member added after it
        /// needs 74 or above to stay distinct from the values already taken.
        /// </summary>
        VendorRecordNumber = 73,
    }
}
