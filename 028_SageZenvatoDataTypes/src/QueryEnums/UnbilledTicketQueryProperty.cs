/*
 * Defines the fields an unbilled-ticket query row can carry, plus the ticket kinds and the query
 * identifiers. UnbilledTicketQueryProperty numbers its first 171 members 0 to 170 by order, in
 * blocks: detail row, header and customer, job, phase, cost, item and account columns, the RE_
 * copies, client-only flags, and the bill-to and ship-to names and addresses. The members after
 * those get explicit values from 171 to 364. Many later names are aliases that reuse an earlier
 * value, so several names can stand for one number.
 */
using System.ComponentModel;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Every value before AcctGUID depends only on position, so adding, removing or moving any of
    /// those members shifts each later implicit value. For example, one extra member would make
    /// ShipToAddrCityStateZip 171, equal to AcctGUID. New members go at the end with the next free
    /// number.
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
        /// <summary>
        /// CustomerUse_Std_Terms through CustomerTerms_Unused hold 13 to 23. Most of them get an
        /// underscore-free alias further down that shares the number, but CustomerTerms_ChgInterest
        /// (18), CustomerTermsDaysAreActual (21) and CustomerTermsDueAtMonthEnd (22) have none.
        /// </summary>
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
        /// JobID is 35, and the job, phase, cost, item, account, tax and unit-of-measure columns
        /// follow in order up to CustJobAdmSel at 72.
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
        /// RE_PhaseRecordNumber through RE_HdrLastUpdateCounter take 103 to 106 and the next group
        /// takes 107 to 113. The blank lines between groups do not affect the numbering.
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
        
        /// <summary>
        /// With ShipToRecordNumber at 145, the ship-to block repeats the bill-to layout member for
        /// member, so each ship-to value is its bill-to counterpart plus 26. For example,
        /// BillToLastName is 120 and ShipToLastName is 146, and BillToAddrCity is 139 and
        /// ShipToAddrCity is 165. Adding to one block without the other breaks that offset.
        /// </summary>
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
        ShipToAddrCityStateZip,              // ADDR Address CityStateZip
        // Members the callers in 036, 050 use; their values follow the highest above.
        AcctGUID = 171,
        /// <summary>
        /// AcctModule (172) is distinct from AcctgModule (87), and AcctRecordNumber (173) is
        /// distinct from AccountID and AccountGUID. Names that are alike in meaning share a value
        /// only when one is assigned from the other.
        /// </summary>
        AcctModule = 172,
        AcctRecordNumber = 173,
        /// <summary>
        /// BillToAddress1 (174) and BillToAddress2 (175) are new values, separate from
        /// BillToAddrAddressLine1 (137) and BillToAddrAddressLine2 (138). Likewise, BillToCity,
        /// BillToState and BillToZip are separate from the BillToAddr fields.
        /// </summary>
        BillToAddress1 = 174,
        BillToAddress2 = 175,
        BillToAltPhone = 176,
        BillToAttention = 177,
        BillToCareOfName = 178,
        BillToCity = 179,
        BillToContactAltPhone = 180,
        BillToContactEmailName = 181,
        BillToContactFax = 182,
        BillToContactName = 183,
        BillToContactPhone = 184,
        BillToCountry = 185,
        BillToCounty = 186,
        BillToCustPrintStatements = 187,
        BillToCustUse1099 = 188,
        BillToEmailName = 189,
        BillToName = 190,
        BillToPhone1 = 191,
        BillToPhone2 = 192,
        BillToPostCardType = 193,
        BillToResidePostCard = 194,
        BillToState = 195,
        BillToURL = 196,
        BillToVendTaxNumber = 197,
        BillToZip = 198,
        BillableItemAmount = 199,
        BillableItemDescription = 200,
        BillableLineType = 201,
        BillableLineTypeSequence = 202,
        BillableQuantity = 203,
        /// <summary>
        /// The Billto spellings with a lowercase t are aliases: BilltoAddress1 equals
        /// BillToAddress1 (174) and BilltoFirstName equals BillToFirstName (121). The two spellings
        /// therefore compare equal, a switch cannot list both as cases, and converting such a value
        /// back to text may return either spelling.
        /// </summary>
        BilltoAddress1 = BillToAddress1,
        BilltoAddress2 = BillToAddress2,
        BilltoCity = BillToCity,
        BilltoCountry = BillToCountry,
        BilltoFirstName = BillToFirstName,
        BilltoLastName = BillToLastName,
        /// <summary>
        /// BilltoMiddleName (204) is not an alias of BillToMiddleInitial (122), and BilltoUseName
        /// (205) is not an alias of BillToNameToUseOnForms (132).
        /// </summary>
        BilltoMiddleName = 204,
        BilltoPrefix = BillToPrefix,
        BilltoState = BillToState,
        BilltoSuffix = BillToSuffix,
        BilltoUseName = 205,
        BilltoZip = BillToZip,
        CompanyName = 206,
        CostCodeDescription = 207,
        CostCodeInactive = 208,
        CostCodeMappingClass = 209,
        CostCodeRecordNumber = 210,
        CreditStatus = 211,
        CustomerBillingName = 212,
        /// <summary>
        /// CustomerGUID reuses CustomerGuid's 7, and CustomerSalesRepId below reuses
        /// CustomerSalesRepID's 25, so either spelling parses to the same value.
        /// </summary>
        CustomerGUID = CustomerGuid,
        CustomerInactive = 213,
        CustomerOpenPO = 214,
        CustomerSalesRepId = CustomerSalesRepID,
        CustomerTaxCode = 215,
        CustomerTermsCOD = CustomerTerms_COD,
        /// <summary>
        /// CustomerTermsChargeInterest (216) does not share a value with CustomerTerms_ChgInterest
        /// (18). In the same way, CustomerTermsNetDueActual (221) and
        /// CustomerTermsNetDueAtMonthEndMaybe (222) are separate from CustomerTermsDaysAreActual
        /// (21) and CustomerTermsDueAtMonthEnd (22).
        /// </summary>
        CustomerTermsChargeInterest = 216,
        CustomerTermsCreditLimit = CustomerTerms_CreditLimit,
        /// <summary>
        /// CustomerTermsCreditLimit aliases 17, while CustomerTermsCreditLimitAmount is a new 217.
        /// The same pattern pairs CustomerTermsDiscDays (15) with CustomerTermsDiscountDays (218)
        /// and CustomerTermsDueDays (14) with CustomerTermsDueNetDays (220).
        /// </summary>
        CustomerTermsCreditLimitAmount = 217,
        CustomerTermsDiscDays = CustomerTerms_DiscDays,
        CustomerTermsDiscountDays = 218,
        CustomerTermsDiscountPcnt = CustomerTerms_DiscountPcnt,
        CustomerTermsDiscountPercent = 219,
        CustomerTermsDueDays = CustomerTerms_DueDays,
        CustomerTermsDueNetDays = 220,
        CustomerTermsNetDueActual = 221,
        CustomerTermsNetDueAtMonthEndMaybe = 222,
        CustomerTermsNetDueUnusedChar = 223,
        CustomerTermsPrepay = CustomerTerms_Prepay,
        CustomerTermsPrepayment = 224,
        CustomerTermsUnused = CustomerTerms_Unused,
        CustomerTermsUseStandard = 225,
        CustomerUseStdTerms = CustomerUse_Std_Terms,
        CustomerWhichShipVia = 226,
        /// <summary>
        /// The Distribution, General, Header, Inventory and Item groups that follow hold new values
        /// from 227 to 258, with no aliases among them. ItemItemRecordNumber (253) is therefore not
        /// ItemRecordNumber (52).
        /// </summary>
        DistributionDetailDistributionLineNumber = 227,
        DistributionDetailGUID = 228,
        DistributionDetailLastUpdateCount = 229,
        DistributionDetailRowNumber = 230,
        DistributionHeaderGUID = 231,
        DistributionHeaderLastUpdateCount = 232,
        GeneralArPurchaseDescription = 233,
        GeneralArSalesDescription = 234,
        HeaderJournalGUID = 235,
        HeaderJrnlHdrDescription = 236,
        HeaderLastUpdateCounter = 237,
        HeaderReference = 238,
        HeaderReimbursableTicketType = 239,
        HeaderTotal = 240,
        HeaderTransactionDate = 241,
        HeaderTransactionLocked = 242,
        HeaderVendorRecordNumber = 243,
        InventoryAccountGuID = 244,
        InventoryAccountID = 245,
        InventoryItemId = 246,
        InventoryItemRecordNumber = 247,
        ItemCustTaxCodeAGGUID = 248,
        ItemCustTaxCodeAGID = 249,
        ItemCustTaxCodeAGSet = 250,
        ItemItemDescription = 251,
        ItemItemIsInactive = 252,
        ItemItemRecordNumber = 253,
        ItemPredefLineItem = 254,
        ItemSalesTypeName = 255,
        ItemTaxFlag = 256,
        ItemVendTaxCodeAGGUID = 257,
        ItemVendTaxCodeAGID = 258,
        /// <summary>
        /// JobId reuses JobID's 35, while JobJobID (260) is a new value.
        /// </summary>
        JobId = JobID,
        JobJobDescription = 259,
        JobJobID = 260,
        JobStatus = 261,
        LineItemVendTaxCodeAGSet = 262,
        /// <summary>
        /// PhaseDescription is 263 in this enum and 2 in PhaseQueryProperty. The two members belong
        /// to different types, and only their names match.
        /// </summary>
        PhaseDescription = 263,
        PhaseInactive = 264,
        ProductStatus = 265,
        /// <summary>
        /// The Row group, 266 to 283, holds new values. RowDistNumber (267) and RowRowNumber (279)
        /// do not share values with DistNumber (3) or RowNumber (2).
        /// </summary>
        RowAccountType = 266,
        RowDistNumber = 267,
        RowDtlPrice = 268,
        RowDtlQty = 269,
        RowGUID = 270,
        RowIsBeginningBalance = 271,
        RowItemGLAcntNumber = 272,
        RowItemNoStockingUnits = 273,
        RowJournalEx = 274,
        RowLastUpdateCounter = 275,
        RowNewLineItem = 276,
        RowPostOrder = 277,
        RowReimbursableExpIsUsed = 278,
        RowRowNumber = 279,
        RowRowType = 280,
        RowTransactionIsPrepayment = 281,
        RowUnitMeasureGUID = 282,
        RowUnitMeasureID = 283,
        SalesAcctRecordNumber = 284,
        SalesPrice = 285,
        SalesRep = 286,
        SalesRepEmployeeID = 287,
        SalesWithCoGSGuID = 288,
        SalesWithCoGSID = 289,
        ServiceSalesUnitCode = 290,
        ServiceTaxCode = 291,
        /// <summary>
        /// ShipToAddress1 through ShipToZip list the same fields as BillToAddress1 through
        /// BillToZip, in the same order, so each ship-to value is its bill-to counterpart plus 118.
        /// For example, BillToCity is 179 and ShipToCity is 297.
        /// </summary>
        ShipToAddress1 = 292,
        ShipToAddress2 = 293,
        ShipToAltPhone = 294,
        ShipToAttention = 295,
        ShipToCareOfName = 296,
        ShipToCity = 297,
        ShipToContactAltPhone = 298,
        ShipToContactEmailName = 299,
        ShipToContactFax = 300,
        ShipToContactName = 301,
        ShipToContactPhone = 302,
        ShipToCountry = 303,
        ShipToCounty = 304,
        ShipToCustPrintStatements = 305,
        ShipToCustUse1099 = 306,
        ShipToEmailName = 307,
        ShipToName = 308,
        ShipToPhone1 = 309,
        ShipToPhone2 = 310,
        ShipToPostCardType = 311,
        ShipToResidePostCard = 312,
        ShipToState = 313,
        ShipToURL = 314,
        ShipToVendTaxNumber = 315,
        ShipToZip = 316,
        ShipVia = 317,
        /// <summary>
        /// The Shipto spellings alias the ShipTo members, as the Billto ones do above. The
        /// exceptions are ShiptoCompanyOrPersonName (318), ShiptoMiddleName (319) and ShiptoUseName
        /// (320), which are new values. ShipVia (317) is likewise separate from CustomerShipVia
        /// (27).
        /// </summary>
        ShiptoAddress1 = ShipToAddress1,
        ShiptoAddress2 = ShipToAddress2,
        ShiptoCity = ShipToCity,
        ShiptoCompanyOrPersonName = 318,
        ShiptoCountry = ShipToCountry,
        ShiptoFirstName = ShipToFirstName,
        ShiptoLastName = ShipToLastName,
        ShiptoMiddleName = 319,
        ShiptoPrefix = ShipToPrefix,
        ShiptoState = ShipToState,
        ShiptoSuffix = ShipToSuffix,
        ShiptoUseName = 320,
        ShiptoZip = ShipToZip,
        TaxStatus = 321,
        TestingKeyDocNumber = 322,
        TicketActLineItemIdent = 323,
        TicketAlreadyUsedInSales = 324,
        TicketBillAmount = 325,
        TicketBillRateUnitPrice = 326,
        TicketCOGSAcctGUID = 327,
        TicketCOGSAcctID = 328,
        TicketCOGSAcctRecordNumber = 329,
        TicketCostCodeRecordNumber = 330,
        TicketCustJobAdmSel = 331,
        TicketCustomerRecNum = 332,
        TicketDefSalesAcctRecNum = 333,
        TicketDescription = 334,
        TicketDurationUnitQty = 335,
        TicketEmpVendSel = 336,
        TicketEmployeeID = 337,
        TicketEmployeeRecordNumber = 338,
        TicketGLAcntNumber = 339,
        TicketHeaderDate = 340,
        TicketHeaderGUID = 341,
        TicketHeaderLastUpdateCount = 342,
        /// <summary>
        /// TicketID (343) and TicketTicketId (360) are separate values, as are TicketType (361),
        /// TicketTypeString (362) and TicketStringType (358).
        /// </summary>
        TicketID = 343,
        TicketInventoryAcctGUID = 344,
        TicketInventoryAcctID = 345,
        TicketInventoryAcctRecordNumber = 346,
        TicketIsMarked = 347,
        TicketItemRecordNumber = 348,
        TicketJobRecordNum = 349,
        TicketPhaseRecordNumber = 350,
        TicketPostDate = 351,
        TicketProjectRecordNumber = 352,
        TicketSalesAcctGUID = 353,
        TicketSalesAcctID = 354,
        TicketSalesAcctRecordNumber = 355,
        TicketSalesTaxAGID = 356,
        TicketServiceType = 357,
        TicketStringType = 358,
        TicketTicketDate = 359,
        TicketTicketId = 360,
        TicketType = 361,
        TicketTypeString = 362,
        TicketVendorID = 363,
        /// <summary>
        /// TicketVendorRecordNumber holds 364, the highest value, so a new member needs 365 or more
        /// to stay distinct.
        /// </summary>
        TicketVendorRecordNumber = 364,
    }

    /// <summary>
    /// The ticket kinds are numbered by hand, so reordering them keeps 0, 1 and 2. The
    /// UnbilledTicketType member of the property enum above is 29 and has no link to this type.
    /// </summary>
    public enum UnbilledTicketType
    {
        //unbilled ticket types
        TimeTicket = 0,
        ExpenseTicket = 1,
        ReimbursableExpense = 2
    }

    public enum UnbilledTicketsQueryID
    {
        /// <summary>
        /// Invalid is 0, so an UnbilledTicketsQueryID that was never assigned reads as Invalid. The
        /// next three members take 1 to 3 from their order.
        /// </summary>
        Invalid,
        TicketAppliedToCustomer,
        TicketAppliedToJob,
        ReimbursableExpense,
        // Members the callers in 050 use; their values follow the highest above.
        Billing = 4,
        PrePayment = 5,
    }
}
