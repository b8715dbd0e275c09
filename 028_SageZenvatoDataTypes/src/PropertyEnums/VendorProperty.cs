/*
 * Enumerates vendor record properties. The 46 unassigned members take 0 to 45 in declaration
 * order, and the explicit block continues with 46 and 47 plus one alias.
 */
using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of vendor object properties.
    /// </summary>
    [Serializable]
    public enum VendorProperty
    {
        Balance,
        Contact,
        DefaultCashAccount,
        DefaultPaymentMethod,
        Description,
        Email,
        EmpRecordNumber,
        FAXNumber,
        FederalEIN,
        FlagsformDelivery,
        GLAccountNumber,
        Guid,
        ID,
        IsInactive,
        LastInvoiceAmount,
        LastInvoiceDate,
        LastPaymentAmount,
        LastPaymentDate,
        OurAccountWithThem,
        PaymentsAddressType,
        PhoneNumber,
        PhoneNumber2,
        POAddressType,
        RecordNumber,
        ReplaceItemIDFormOpt,
        Revision,
        ShipmentsAddressType,
        ShipVia,
        Terms_DueDays,
        Terms_DiscountDays,
        Terms_DiscountPercent,
        Terms_CreditLimit,
        Terms_ChargeInterest,
        Terms_IsCOD,
        Terms_IsPrepay,
        Terms_DayIsActual,
        Terms_IsDueMonthEnd,
        Typeof1099,
        UseBillPay,
        UsePaymentDefaults,
        UseStandardTerms,
        VendorSince,
        VendorType,
        WebAddress,
        Notes,
        LastSavedAt,
        // Members the callers in 050, 090 use; their values follow the highest above.
        Name = 46,
        /// <summary>
        /// RECORDNUMBER reuses RecordNumber's value 23, while VendorRecordNumber below gets its own
        /// value 47, so only the first of these two equals RecordNumber.
        /// </summary>
        RECORDNUMBER = RecordNumber,
        VendorRecordNumber = 47,
    }
}
