using System.ComponentModel;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Values are implicit from position and run through several groups, so inserting a member
    /// shifts every value after it. Members keep the source column names as they stand.
    /// </summary>
    public enum UnbilledTicketQueryProperty
    {
        // From QryDetails (laboritem details query in job layout control model)
        TicketNumber,
        PostOrder,
        RowNumber,
        DistNumber,
        GUID,
        HdrGUID,

        // From HdrData query
        CustomerID,
        CustomerGuid,
        CustomerName,
        CustomerIsInactive,
        CustomerRecordNumber,
        CustomerBalance,
        CustomerCreditStatus,
        CustomerUse_Std_Terms,
        CustomerTerms_DueDays,
        CustomerTerms_DiscDays,
        CustomerTerms_DiscountPcnt,
        CustomerTerms_CreditLimit,
        CustomerTerms_ChgInterest,
        CustomerTerms_COD,
        CustomerTerms_Prepay,
        CustomerTermsDaysAreActual,
        CustomerTermsDueAtMonthEnd,
        CustomerTerms_Unused,
        CustomerSalesRepRecordNumber,
        CustomerSalesRepID,
        CustomerPO,
        CustomerShipVia,
        TransactionDate,
        UnbilledTicketType,
        UnbilledTicketTypeDescr,
        Reference,
        Description,
        Amount,
        EmployeeVendorID,

        /// <summary>
        /// Job, phase, cost code, item, account and unit-of-measure fields, each carried with its
        /// ID, GUID or record number as the source gives them.
        /// </summary>
        JobID,
        JobDescription,
        JobIsInactive,
        JobRecordNumber,
        PhaseRecordNumber,
        PhaseID,
        PhaseGUID,
        PhaseIsInactive,
        CostRecordNumber,
        CostCodeID,
        CostGUID,
        CostIsInactive,
        LastUpdateCounter,
        HdrLastUpdateCounter,
        Quantity,
        UnitPrice,
        ItemID,
        ItemRecordNumber,
        ItemDescription,
        ItemIsInactive,
        SalesAccountID,
        SalesAccountGUID,
        SalesAccountRecordNumber,
        InvAcctID,
        InvAcctGUID,
        InvAcctRecordNumber,
        COGSAcctID,
        COGSAcctGUID,
        COGSAcctRecordNumber,
        TaxableType,
        TaxableDescription,
        UnitOfMeasureGUID,
        UnitOfMeasureID,
        UMConversionFactor,
        JournalEx,
        Selected,
        AlreadyUsedInSales,
        CustJobAdmSel,

        /// <summary>
        /// Further record numbers and IDs from the same HdrData query.
        /// </summary>
        JobRecNum,
        ProjectRecordNumber,
        EmpRecordNumber,
        EmployeeID,
        VendorRecordNumber,
        VendorID,
        TicketEmpVendRecordNumber,
        TicketLineItem,
        TicketBillStatus,
        RawTicketType,
        GLAcntNumber,
        DefSalesAcctRecNum,
        AccountID,
        AccountGUID,
        AcctgModule,
        ItemSalesDescription,
        ItemPurchaseDescription,

        // From queryStore
        [Description("TicketNumber")]RE_TicketNumber,
        [Description("PostOrder")]RE_PostOrder,
        [Description("RowNumber")]RE_RowNumber,
        [Description("DistNumber")]RE_DistNumber,
        [Description("GUID")]RE_GUID,
        [Description("HdrGUID")]RE_HdrGUID,
        [Description("TransactionDate")]RE_TransactionDate,
        [Description("UnbilledTicketType")]RE_UnbilledTicketType,
        [Description("UnbilledTicketTypeDescr")]RE_UnbilledTicketTypeDescr,
        [Description("Reference")]RE_Reference,
        [Description("Description")]RE_Description,
        [Description("Amount")]RE_Amount,
        [Description("EmployeeVendorID")]RE_EmployeeVendorID,

        /// <summary>
        /// The RE_ group repeats only some of the earlier fields. Customer, job and item fields
        /// have no RE_ counterpart.
        /// </summary>
        [Description("PhaseRecordNumber")]RE_PhaseRecordNumber,
        [Description("CostRecordNumber")]RE_CostRecordNumber,
        [Description("LastUpdateCounter")]RE_LastUpdateCounter,
        [Description("HdrLastUpdateCounter")]RE_HdrLastUpdateCounter,

        [Description("Quantity")]RE_Quantity,
        [Description("UnitPrice")]RE_UnitPrice,
        [Description("GLAcntNumber")]RE_GLAcntNumber,
        [Description("UnitOfMeasureGUID")]RE_UnitOfMeasureGUID,
        [Description("UnitOfMeasureID")]RE_UnitOfMeasureID,
        [Description("UMConversionFactor")]RE_UMConversionFactor,
        [Description("JournalEx")]RE_JournalEx,

        // FlatFilePrebill Client Only Items
        TrxIsPrepay,
        IsBegBal,
        UsedForReimbExp,
        RowType,

        // Mapped from account purchase/sales type
        AccountType,
        
        // FULL NAME For boxes other - To (customer/vendor/Employee), SoldTo, (CustomerInfo/VendorInfo/EmployeeVendorInfo), FieldInfo
        BillToRecordNumber,         // FN ID RecNo
        
        /// <summary>
        /// These fourteen name fields appear again under ShipTo in the same order. Keep the two
        /// blocks matched when adding a field.
        /// </summary>
        BillToLastName,             // FN inv/vendor
        BillToFirstName,            // FN inv/vendor
        BillToMiddleInitial,        // FN inv/vendor
        BillToPrefix,               // FN inv/vendor
        BillToSuffix,               // FN inv/vendor
        BillToTitle,                // FN inv/vendor
        BillToCompanyName,          // FN inv/vendor
        BillToTelephone1,           // FN inv/vendor
        BillToTelephone2,           // FN inv/vendor
        BillToFax,                  // FN inv/vendor
        BillToEmail,                // FN inv/vendor
        BillToNotes,                // FN inv/vendor
        BillToNameToUseOnForms,     // FN inv/vendor
        BillToFullContactName,      // FN inv/vendor

        // FULL ADDRESS For boxes other - To (customer/vendor/Employee), SoldTo, (CustomerInfo/VendorInfo/EmployeeVendorInfo), FieldInfo
        BillToAddressRecordNumber,           // ADDR Address RecordNumber
        BillToAddrVendorRecordNumber,       // ADDR Address VendorRecordNumber
        BillToAddrAddressTypeDesc,          // ADDR Address AddressTypeDesc
        BillToAddrAddressLine1,             // ADDR Address AddressLine1
        BillToAddrAddressLine2,             // ADDR Address AddressLine2
        BillToAddrCity,                     // ADDR Address City
        BillToAddrState,                    // ADDR Address State
        BillToAddrZip,                      // ADDR Address Zip
        BillToAddrCountry,                  // ADDR Address Country
        BillToAddrTaxCode,                  // ADDR Address TaxCode
        BillToAddrCityStateZip,             // ADDR Address CityStateZip
        
        // FULL NAME For boxes Ship To
        ShipToRecordNumber,        // FN ID RecNo
        
        ShipToLastName,             // FN inv/vendor
        ShipToFirstName,            // FN inv/vendor
        ShipToMiddleInitial,        // FN inv/vendor
        ShipToPrefix,               // FN inv/vendor
        ShipToSuffix,               // FN inv/vendor
        ShipToTitle,                // FN inv/vendor
        ShipToCompanyName,          // FN inv/vendor
        ShipToTelephone1,           // FN inv/vendor
        ShipToTelephone2,           // FN inv/vendor
        ShipToFax,                  // FN inv/vendor
        ShipToEmail,                // FN inv/vendor
        ShipToNotes,                // FN inv/vendor
        ShipToNameToUseOnForms,     // FN inv/vendor
        ShipToFullContactName,      // FN inv/vendor

        // FULL ADDRESS For boxes Ship To
        ShipToAddressRecordNumber,           // ADDR Address RecordNumber
        ShipToAddrVendorRecordNumber,       // ADDR Address VendorRecordNumber
        ShipToAddrAddressTypeDesc,          // ADDR Address AddressTypeDesc
        ShipToAddrAddressLine1,             // ADDR Address AddressLine1
        ShipToAddrAddressLine2,             // ADDR Address AddressLine2
        ShipToAddrCity,                     // ADDR Address City
        ShipToAddrState,                    // ADDR Address State
        ShipToAddrZip,                      // ADDR Address Zip
        ShipToAddrCountry,                  // ADDR Address Country
        ShipToAddrTaxCode,                  // ADDR Address TaxCode
        /// <summary>
        /// Last member. A new member added after it takes the next value and leaves existing values
        /// unchanged.
        /// </summary>
        ShipToAddrCityStateZip              // ADDR Address CityStateZip
    }

    /// <summary>
    /// Values are pinned to 0, 1 and 2, so they keep their meaning if members are reordered. Do not
    /// renumber them.
    /// </summary>
    public enum UnbilledTicketType
    {
        //unbilled ticket types
        TimeTicket = 0,
        ExpenseTicket = 1,
        ReimbursableExpense = 2
    }

    /// <summary>
    /// Invalid is first, so it is value 0 and the default of an unset variable of this type.
    /// </summary>
    public enum UnbilledTicketsQueryID
    {
        Invalid,
        TicketAppliedToCustomer,
        TicketAppliedToJob,
        /// <summary>
        /// Its name matches UnbilledTicketType.ReimbursableExpense, but its value here is 3, not 2.
        /// </summary>
        ReimbursableExpense
    }
}
