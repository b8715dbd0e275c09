/*
 * Declares one int-backed enum per record type, each giving that record's fields explicit integer
 * values, so a member's number is fixed by what is written and not by where it sits. Most enums
 * count up by one from 0. Several then add a second run of members, and some of those are aliases
 * set equal to an earlier member, so two names share one integer. Because aliases share a value, a
 * switch cannot list both names as case labels, and Enum.ToString or Enum.GetName on such a value
 * may return either name. None is marked [Flags], so each value names one field and is never a bit
 * combination.
 */
using System;
using System.ComponentModel;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Values run 0 through 76 with no gaps and no aliases, so each integer in that range has
    /// exactly one name. Members 0–23 match, name for name and value for value, the first run of
    /// CustomerCreditMemoProperty, GJEntryProperty and InventoryAdjustmentProperty. For example,
    /// JournalKey_Period is 5 in all four, but they are separate types, so moving a value between
    /// them needs an explicit cast.
    /// </summary>
    public enum CashReceiptProperty
    {
        GLAcntNumber = 0,
        IsBegBal = 1,
        JournalGUID = 2,
        JournalKey_Journal = 3,
        JournalKey_Partner = 4,
        JournalKey_Period = 5,
        JournalKey_Shadow = 6,
        JournalKey_TrxNumber = 7,
        LedgerKey_Date = 8,
        LedgerKey_Module = 9,
        LedgerKey_RecordNumber = 10,
        MainAmount = 11,
        PostOrder = 12,
        RecurNumber = 13,
        Recurr2 = 14,
        Reference = 15,
        Revision = 16,
        SalesTaxCode = 17,
        TrxIsPosted = 18,
        TrxVoidedBy = 19,
        LastSavedAt = 20,
        ExtendedType = 21,
        JournalEx = 22,
        Description = 23,
        CustVendRecNumber = 24,
        EBP_Data_IsElectronicPayment = 25,
        EBP_Data_DateSent = 26,
        EBP_Data_ElectronicId = 27,
        EBP_Data_FundingAccount = 28,
        /// <summary>
        /// The seven MainAddress_ members take consecutive values 29–35 in the order Name,
        /// Address1, Address2, City, State, Zip, Country. The same seven-part order repeats for
        /// CreditCardAddress_ at 55–61.
        /// </summary>
        MainAddress_Name = 29,
        MainAddress_Address1 = 30,
        MainAddress_Address2 = 31,
        MainAddress_City = 32,
        MainAddress_State = 33,
        MainAddress_Zip = 34,
        MainAddress_Country = 35,
        Memo = 36,
        PayCustOrRecVend = 37,
        TotalInvoicePaid = 38,
        IsPrepayment = 39,
        TrxIsReadOnly = 40,
        DepositDate = 41,
        DepositTicketId = 42,
        PaymentMethod = 43,
        ReceiptNum = 44,
        CustomerSONo = 45,
        Comment2 = 46,
        DateDue = 47,  
        EmpRecordNumber = 48,
        CreditCardAuthorizationCode = 49,
        CreditCardAuthorizationStatus = 50,
        CreditCardDate = 51,
        CreditCardMaskedNumber = 52,
        CreditCardNote = 53,
        CreditCardStoredAcctRef = 54,
        CreditCardAddress_Name = 55,
        CreditCardAddress_Address1 = 56,
        CreditCardAddress_Address2 = 57,
        CreditCardAddress_City = 58,
        CreditCardAddress_State = 59,
        CreditCardAddress_Zip = 60,
        CreditCardAddress_Country = 61,
        CreditCardAmountAuthorized = 62,
        CCRelatedTrx = 63,
        CC_VANReference = 64,

        // Members the callers in 069 use; their values follow the highest above.
        EntryDate = 65,
        /// <summary>
        /// GUID (66) and IsPosted (67) are their own values and do not alias JournalGUID (2) or
        /// TrxIsPosted (18), so a lookup keyed by one name does not find an entry stored under the
        /// other.
        /// </summary>
        GUID = 66,
        IsPosted = 67,
        LineItems_TransactionKey = 68,
        TransactionKey = 69,
        UpdateTick = 70,
        VoidedTransaction = 71,
        // Members the callers in 050 use; their values follow the highest above.
        JrnlKey_Journal = 72,
        JrnlKey_Partner = 73,
        JrnlKey_Per = 74,
        JrnlKey_Shadow = 75,
        JrnlKey_TrxNumber = 76,
    }

    /// <summary>
    /// Values are explicit, so a new member can be placed in alphabetical order without moving any
    /// other number. Renumbering existing members would change the integer that every stored or
    /// cast value stands for.
    /// </summary>
    public enum ChangeOrderDetailProperty
    {
        ChangeDescription = 0,
        ChangeOrderRecordNumber = 1,
        ChangeToEstExpenses = 2,
        ChangeToEstRevenues = 3,
        ChangeToUnits = 4,
        CostRecordNumber = 5,
        Guid = 6,
        PhaseRecordNumber = 7,
        RecordNumber = 8,
        Revision = 9
    }

    /// <summary>
    /// Names shared with ChangeOrderDetailProperty carry different integers here.
    /// ChangeToEstExpenses is 2 there and 9 here, and Guid is 6 there and 11 here, so a stored
    /// integer must be read back through the enum it was written with.
    /// </summary>
    public enum ChangeOrderProperty
    {
        AppliedDateTime = 0,
        AppliedToJob = 1,
        AppliedToTrx = 2,
        ApprovalDate = 3,
        Approved = 4,
        ApprovedBy = 5,
        ChangeDescription = 6,
        ChangeInSchedule = 7,
        ChangeNote = 8,
        ChangeToEstExpenses = 9,
        ChangeToEstRevenues = 10,
        Guid = 11,
        ID = 12,
        IsInactive = 13,
        JobRecordNumber = 14,
        ProjectedEndDate = 15,
        RecordNumber = 16,
        RequestDate = 17,
        Revision = 18
    }
    
    /// <summary>
    /// The first run fills 0–63. The second run adds new values from 64 and also aliases five
    /// first-run members under different spellings.
    /// </summary>
    public enum CompanyProperty
    {
        ArchiveDate = 0,
        ArchiveDescription = 1,
        CompanyElectronicBillPaymentStatus = 2,
        CompanyName = 3,
        CompanyType = 4,
        Contact = 5,
        DateLastAccessTest = 6,
        DBN = 7,
        DBNGuidKey = 8,
        DBNServer = 9,
        DirectDepositAccountNumber = 10,
        DirectDepositAccountType = 11,
        DirectDepositActive = 12,
        DirectDepositAuthorized = 13,
        DirectDepositCashAccount = 14,
        DirectDepositCreditLimit = 15,
        DirectDepositFeeExpenseAccount = 16,
        DirectDepositNextPayrollDate = 17,
        DirectDepositPayrollDay = 18,
        DirectDepositPayrollDayTwo = 19,
        DirectDepositPayrollFrequency = 20,
        DirectDepositPreNoteGuid = 21,
        DirectDepositPreNoteStatus = 22,
        DirectDepositPreNoteStatusDate = 23,
        DirectDepositRoutingNumber = 24,
        DontUseOldDirectDepositCreditLimit = 25,
        Email = 26,
        ETImeIndex = 27,
        ExpirationIntervalType = 28,
        ExtendedType = 29,
        FAXNumber = 30,
        FederalEIN = 31,
        Guid = 32,
        IsCashBasis = 33,
        LastArchiveDate = 34,
        LoginAdminResetOnly = 35,
        LoginAttempts = 36,
        LoginIsLockoutInHours = 37,
        LoginLockoutDuraton = 38,
        LoginLockoutEnabled = 39,
        MasterKeyAsmVer = 40,
        Name_Name = 41,
        Name_Address1 = 42,
        Name_Address2 = 43,
        Name_City = 44,
        Name_State = 45,
        Name_Zip = 46,
        Name_Country = 47,
        PasswordExpirationInterval = 48,
        ZenvatoPayrollServicesEnabled = 49,
        PhoneNumber = 50,
        PostingType = 51,
        Revision = 52,
        SageDriveStatus = 53,
        SageDriveDataSetID = 54,
        SageDriveKey = 55,
        StateEmployerID = 56,
        StateUnemployementID = 57,
        UseAuditTrail = 58,
        UseETime = 59,
        Version = 60,
        WebSite = 61,
        CloudAccountId = 62,
        CloudBusinessId = 63,
        // Members the callers in 050, 069 use; their values follow the highest above.
        ClockTick = 64,
        CompanyAvailableForCloudUse = 65,
        CompanyEBPStatus = 66,
        /// <summary>
        /// Differs from DBNGuidKey only in letter case and aliases it, so both are 8. A
        /// case-sensitive Enum.Parse accepts either spelling, and one with ignoreCase true yields 8
        /// whichever name it matches.
        /// </summary>
        DBNGUIDKey = DBNGuidKey,
        DatabaseName = 67,
        /// <summary>
        /// The DirDep members through DontUseOldDirDepCreditLimit are new values, not aliases.
        /// Position by position, each is exactly 58 above the matching DirectDeposit member:
        /// DirDepAccountNumber is 68 against 10, DirDepRoutingNumber is 82 against 24, and
        /// DontUseOldDirDepCreditLimit is 83 against 25.
        /// </summary>
        DirDepAccountNumber = 68,
        DirDepAccountType = 69,
        DirDepActive = 70,
        DirDepAuthorized = 71,
        DirDepCashAccount = 72,
        DirDepCreditLimit = 73,
        DirDepFeeExpAccount = 74,
        DirDepNextPayRDate = 75,
        DirDepPayRDay = 76,
        DirDepPayRDayTwo = 77,
        DirDepPayRFrequency = 78,
        DirDepPreNoteGuid = 79,
        DirDepPreNoteStatus = 80,
        DirDepPreNoteStatusDate = 81,
        DirDepRoutingNumber = 82,
        DontUseOldDirDepCreditLimit = 83,
        /// <summary>
        /// Aliases ETImeIndex, so both spellings are 27.
        /// </summary>
        ETimeIndex = ETImeIndex,
        /// <summary>
        /// Aliases FAXNumber, so both spellings are 30.
        /// </summary>
        FaxNumber = FAXNumber,
        /// <summary>
        /// Id is the same value as Guid (32). Formatting the value may therefore print "Guid" or
        /// "Id".
        /// </summary>
        Id = Guid,
        /// <summary>
        /// A new value (85) beside LoginLockoutDuraton (38), not an alias, so the two spellings
        /// address different integers.
        /// </summary>
        LoginLockoutDuration = 85,
        /// <summary>
        /// Aliases CompanyName (3), not Name_Name (41). Name and Name_Name therefore stand for
        /// different fields.
        /// </summary>
        Name = CompanyName,
    }

    /// <summary>
    /// Shares five names with EnvironmentSessionProperty, but only the name lines up. RecordNumber
    /// is 1 here and 0 there, Timestamp is 3 here and 4 there, and Workstation is 5 here and 2
    /// there.
    /// </summary>
    public enum CompanySessionProperty
    {
        Extension = 0,
        RecordNumber = 1,
        SerialNumber = 2,
        Timestamp = 3,
        UseType = 4,
        Workstation = 5
    }
    
    /// <summary>
    /// The first run fills 0–21. The second run, 22–25, holds only new values and no aliases.
    /// </summary>
    public enum ContactProperty
    {
        AddressRecordNumber = 0,
        CompanyName = 1,
        CustomerRecord = 2,
        Email = 3,
        Fax = 4,
        FirstName = 5,
        Gender = 6,
        Guid = 7,
        IsDefaultShipTo = 8,
        IsPrimaryContact = 9,
        LastName = 10,
        MiddleInitial = 11,
        NameToUseOnForms = 12,
        Notes = 13,
        Prefix = 14,
        RecordNumber = 15,
        Revision = 16,
        Suffix = 17,
        Telephone1 = 18,
        Telephone2 = 19,
        Title = 20,
        LastSavedAt = 21,
        // Members the callers in 009, 069 use; their values follow the highest above.
        CustomerRecordNumber = 22,
        IsBillTo = 23,
        NameKey = 24,
        UpdateTick = 25,
    }

    /// <summary>
    /// Short enum. The one second-run member, CostGuid at 7, is its own value and does not alias
    /// Guid at 2.
    /// </summary>
    public enum CostCodeProperty
    {
        CostType = 0,
        Description = 1,
        Guid = 2,
        ID = 3,
        IsInactive = 4,
        RecordNumber = 5,
        Revision = 6,
        // Members the callers in 050 use; their values follow the highest above.
        CostGuid = 7,
    }
    
    /// <summary>
    /// Members 0–17 match GJEntryDetailProperty and InventoryAdjustmentDetailProperty name for name
    /// and value for value. From 18 on they split: 18 is HasSerialNumbers here and
    /// IncludeInInvLedger there, while IncludeInInvLedger is 19 here.
    /// </summary>
    public enum CustomerCreditMemoDetailProperty
    {
        Amount = 0,
        DateCleared = 1,
        DistNumber = 2,
        GLAcntNumber = 3,
        GUID = 4,
        IncludeinGL = 5,
        Journal = 6,
        PostOrder = 7,
        Revision = 8,
        RowDate = 9,
        RowDescription = 10,
        RowNumber = 11,
        RowType = 12,
        CostRecordNumber = 13,
        JobRecordNumber = 14,
        PhaseRecordNumber = 15,
        JournalRowEx = 16,
        LinkJournalRowEx = 17,
        HasSerialNumbers = 18,
        IncludeInInvLedger = 19,
        InvNumForThisTrx = 20,
        ItemRecordNumber = 21,
        LinkToAnotherTrx = 22,
        LinkToAnotherTrxIndex = 23,
        POCreated = 24,
        Quantity = 25,
        StockingQuantity = 26,
        StockingUnitPrice = 27,
        UnitPrice = 28,
        UnitMeasureGuID = 29,
        CustomerRecordNumber = 30,
        QtyReceived = 31,
        RetainagePercent = 32,
        SalesTaxType = 33,
        StockingQtyReceived = 34,
        TaxAuthorityCode = 35,
        // Members the callers in 050, 069 use; their values follow the highest above.
        CustomerTransactionKey = 36,
        EntryNumberKey = 37,
        /// <summary>
        /// Aliases IncludeinGL, so both spellings are 5. Enum.Parse with ignoreCase true resolves
        /// either one to 5.
        /// </summary>
        IncludeInGL = IncludeinGL,
        LastUpdateCounter = 38,
        /// <summary>
        /// LinkToOtherTrxIndex (39) is a new value, not an alias of LinkToAnotherTrxIndex (23). The
        /// same holds below for UMGUID (41) against UnitMeasureGuID (29), and for UnitCost (42)
        /// against UnitPrice (28).
        /// </summary>
        LinkToOtherTrxIndex = 39,
        StockingUnitCost = 40,
        UMGUID = 41,
        UnitCost = 42,
        UpdateTick = 43,
        rGUID = 44,
    }
    
    /// <summary>
    /// The first run fills 0–64, with its first 24 members shared with the other journal-header
    /// enums. The second run fills 65–87 with new values and one alias.
    /// </summary>
    public enum CustomerCreditMemoProperty
    {
        GLAcntNumber = 0,
        IsBegBal = 1,
        JournalGUID = 2,
        JournalKey_Journal = 3,
        JournalKey_Partner = 4,
        JournalKey_Period = 5,
        JournalKey_Shadow = 6,
        JournalKey_TrxNumber = 7,
        LedgerKey_Date = 8,
        LedgerKey_Module = 9,
        LedgerKey_RecordNumber = 10,
        MainAmount = 11,
        PostOrder = 12,
        RecurNumber = 13,
        Recurr2 = 14,
        Reference = 15,
        Revision = 16,
        SalesTaxCode = 17,
        TrxIsPosted = 18,
        TrxVoidedBy = 19,
        LastSavedAt = 20,
        ExtendedType = 21,
        JournalEx = 22,
        Description = 23,
        AmountPaid = 24,
        AppName = 25,
        Comment2 = 26,
        CompletedDate = 27,
        CustomerInvoiceNo = 28,
        CustomerSONo = 29,
        DiscountAmount = 30,
        Discountdate = 31,
        DropShipRecordNumber = 32,
        HasPartner = 33,
        INV_POSOOrderNumber = 34,
        IsDropShip = 35,
        LastActivityDate = 36,
        LastUsedDistNumber = 37,
        MainAddress_Name = 38,
        MainAddress_Address1 = 39,
        MainAddress_Address2 = 40,
        MainAddress_City = 41,
        MainAddress_State = 42,
        MainAddress_Zip = 43,
        MainAddress_Country = 44,
        PrintCommentAtEnd = 45,
        PurchOrder = 46,
        ShipByDate = 47,
        ShipDate = 48,
        ShipTo_Name = 49,
        ShipTo_Address1 = 50,
        ShipTo_Address2 = 51,
        ShipTo_City = 52,
        ShipTo_State = 53,
        ShipTo_Zip = 54,
        ShipTo_Country = 55,
        ShipVia = 56,
        TermsDescription = 57,
        DateDue = 58,
        AmountDue = 59,
        Comment = 60,
        Comment3 = 61,
        EmpRecordNumber = 62,
        QuoteIDForSales = 63,
        ReturnAuthorization = 64,
        // Members the callers in 050, 069 use; their values follow the highest above.
        Address1 = 65,
        Address2 = 66,
        City = 67,
        Country = 68,
        CustomerVendorId = 69,
        /// <summary>
        /// Aliases Discountdate, so both spellings are 31. It is the only alias in this enum.
        /// </summary>
        DiscountDate = Discountdate,
        EntryDate = 70,
        GLAccountNumber = 71,
        GUID = 72,
        HistoryDocumentID = 73,
        IsBeginningBalance = 74,
        IsPosted = 75,
        JrnlTypeEx = 76,
        LastPostedAt = 77,
        LastUpdateCounter = 78,
        LastUsedDistributionNumber = 79,
        LineItems_TransactionKey = 80,
        Module = 81,
        Name = 82,
        State = 83,
        TransactionDate = 84,
        TransactionKey = 85,
        UpdateTick = 86,
        Zip = 87,
    }
    
    /// <summary>
    /// The nine PaymentTerms_ members take 34–42 and the seven CcHolderInfo_ members take 3–9. Each
    /// prefixed group is a single consecutive block.
    /// </summary>
    public enum CustomerProperty
    {
        Balance = 0,
        BillPresentmentEnabled = 1,
        Category = 2,
        CcHolderInfo_Name = 3,
        CcHolderInfo_Address1 = 4,
        CcHolderInfo_Address2 = 5,
        CcHolderInfo_City = 6,
        CcHolderInfo_State = 7,
        CcHolderInfo_Zip = 8,
        CcHolderInfo_Country = 9,
        CcStoredAccountReference = 10,
        CcMaskedNumber = 11,
        CcExpireDate = 12,
        CreditStatus = 13,
        DateAdded = 14,
        DaysToPayInvoices = 15,
        DefaultCashAccount = 16,
        DefaultPaymentMethod = 17,
        Description = 18,
        Email = 19,
        FaxNumber = 20,
        FormDeliveryFlags = 21,
        Guid = 22,
        ID = 23,
        IsInactive = 24,
        IsProspect = 25,
        LastInvoiceAmount = 26,
        LastInvoiceDate = 27,
        LastPaymentAmount = 28,
        LastPaymentDate = 29,
        LastStatementDate = 30,
        NumberOfPaidInvoices = 31,
        OpenPO = 32,
        OurAccount = 33,
        PaymentTerms_DueDays = 34,
        PaymentTerms_DiscountDays = 35,
        PaymentTerms_DiscountPercent = 36,
        PaymentTerms_CreditLimit = 37,
        PaymentTerms_ChargeInterest = 38,
        PaymentTerms_IsCOD = 39,
        PaymentTerms_IsPrepay = 40,
        PaymentTerms_DayIsActual = 41,
        PaymentTerms_IsDueMonthEnd = 42,
        PhoneNumber = 43,
        PhoneNumber2 = 44,
        PriceLevel = 45,
        PrimaryContactName = 46,
        RecordNumber = 47,
        ReplaceItemIDFormOpt = 48,
        Revision = 49,
        SalesRepRecordNumber = 50,
        SalesTaxResaleNumber = 51,
        ShipVia = 52,
        UsePaymentDefaults = 53,
        UsePaymentDefaultsForPMAndCA = 54,
        UseStandardTerms = 55,
        UsualSalesAccount = 56,
        WebAddress = 57,
        LastSavedAt = 58,
        CreditStatusMsg = 59,
        ACHStoredAccountReference = 60,
        ACHMaskedBankAccountNumber = 61,

        // Members the callers in 069 use; their values follow the highest above.
        CustomerKey = 62,
        UpdateTick = 67,
    }
    
    /// <summary>
    /// Shares several names with EmployeePayrollFieldProperty. Some values match:
    /// AccountRecordNumber through DefaultAmount are 6–9 in both. Others do not: FieldNumber is 1
    /// here and 4 there, Guid is 2 and 1, and ContraAccountRecordNumber is 12 and 10.
    /// </summary>
    public enum DefaultPayrollFieldProperty
    {
        Module = 0,
        FieldNumber = 1,
        Guid = 2,
        Revision = 3,
        Description = 4,
        Memo = 5,
        AccountRecordNumber = 6,
        Calculateable = 7,
        CalculationName = 8,
        DefaultAmount = 9,
        Employer = 10,
        RunningBalance = 11,
        ContraAccountRecordNumber = 12,
        Category = 13,
        Subcategory = 14,
        Sequence = 15,
        Status = 16,
        RelatedField = 17
    }
    
    /// <summary>
    /// The four columns take 0–3. The two names below add no new values; they only alias existing
    /// ones.
    /// </summary>
    public enum EarnSummPRFldProperty
    {
        Revision = 0,
        EarningSummaryGUID = 1,
        FieldNumber = 2,
        Amount = 3,
        // Names the callers in 093 use for the columns above.
        AmountForPeriod = Amount,
        /// <summary>
        /// Aliases FieldNumber, so both names are 2.
        /// </summary>
        PRFldRecNum = FieldNumber,
    }

    /// <summary>
    /// EarningSummaryGUID is 1 here, in EarnSummPRFldProperty and in EarningSummaryProperty.
    /// Revision is 0 in the first two and 2 in EarningSummaryProperty.
    /// </summary>
    public enum EarnSummWageProperty
    {
        Revision = 0,
        EarningSummaryGUID = 1,
        RateNumber = 2,
        Hours = 3,
        Pay = 4
    }
    
    public enum EarningSummaryProperty
    {
        RecordNumber = 0,
        EarningSummaryGUID = 1,
        Revision = 2,
        EmployeeRecordNumber = 3,
        Quarter = 4,
        WeeksWorked = 5
    }
    
    /// <summary>
    /// Eight members, 0–7, with no aliases.
    /// </summary>
    public enum EmployeePayInfoProperty
    {
        RecordNumber = 0,
        Guid = 1,
        Revision = 2,
        EmployeeRecordNumber = 3,
        RateNumber = 4,
        UseDefault = 5,
        AccountRecordNumber = 6,
        PayRate = 7
    }

    public enum EmployeePayrollFieldProperty
    {
        RecordNumber = 0,
        Guid = 1,
        Revision = 2,
        EmployeeRecordNumber = 3,
        FieldNumber = 4,
        UseCustom = 5,
        AccountRecordNumber = 6,
        Calculateable = 7,
        CalculationName = 8,
        DefaultAmount = 9,
        ContraAccountRecordNumber = 10
    }

    /// <summary>
    /// The first run fills 0–117. The second run adds one alias and one new value, 118.
    /// </summary>
    public enum EmployeeProperty
    {
        Address1 = 0,
        Address2 = 1,
        BillingRate = 2,
        BirthDate = 3,
        City = 4,
        Country = 5,
        DefaultHour = 6,
        Department = 7,
        DEPFSAStatus = 8,
        DirectdepositActive = 9,
        Division = 10,
        Email = 11,
        EmailHome = 12,
        EmergencyContactName = 13,
        EmergencyContactPhone1 = 14,
        EmergencyContactPhone2 = 15,
        EmergencyContactRelationship = 16,
        EmployeeName = 17,
        EmploymentStatus = 18,
        EthnicOrigin = 19,
        ETimeBadgeNum = 20,
        ETimeDept = 21,
        ETimeEmpID = 22,
        ETimeHomeTimeClock = 23,
        ETimePayClass = 24,
        ETimeProfile = 25,
        Extra401k = 26,
        Extra403b = 27,
        Extra408k = 28,
        Extra457b = 29,
        ExtraADOPTFSA = 30,
        ExtraDEPFSA = 31,
        ExtraDEPJOINTFSA = 32,
        ExtraFIT = 33,
        ExtraIRA = 34,
        ExtraLIT = 35,
        ExtraMEDFSA = 36,
        ExtraR401k = 37,
        ExtraR403b = 38,
        ExtraRIRA = 39,
        ExtraSickTimeAccrualMethod = 40,
        ExtraSimple = 41,
        ExtraSIT = 42,
        UnusedBuffer2 = 43,
        ExtraVacationAccrualMethod = 44,
        FedAllowances = 45,
        FedfilingStatus = 46,
        FirstName = 47,
        Gender = 48,
        Guid = 49,
        HireDate = 50,
        HourlyEmpType = 51,
        I9ReverificationDate = 52,
        I9VerificationStatus = 53,
        ID = 54,
        Inactive = 55,
        IsEmployee = 56,
        IsMedInsAvail = 57,
        IsSalesRep = 58,
        IsW2viaEmail = 59,
        JobCode = 60,
        JobTitle = 61,
        LastName = 62,
        LastSickAccrualDate = 63,
        LastVacationAccrualDate = 64,
        LocalAllowances = 65,
        LocalFilingStatus = 66,
        Location = 67,
        MaritalStatus = 68,
        MI = 69,
        NextReviewDate = 70,
        NickName = 71,
        PayFrequency = 72,
        PayStatus = 73,
        PhoneMobile = 74,
        PhoneNumber = 75,
        PhoneWork = 76,
        PhotoGuid = 77,
        RecordNumber = 78,
        RehireDate = 79,
        Retirement = 80,
        Revision = 81,
        SickAmount = 82,
        SickTimeAccrualCap = 83,
        UnusedBuffer1 = 84,
        SSN = 85,
        State = 86,
        StateAllowances = 87,
        StateFilingstatus = 88,
        Statutory = 89,
        Suffix = 90,
        SupervisorGuid = 91,
        TaxLocality = 92,
        TaxState = 93,
        TerminationDate = 94,
        Type = 95,
        Uses401k = 96,
        Uses403b = 97,
        Uses408k = 98,
        Uses457b = 99,
        UsesIRA = 100,
        UsesR401k = 101,
        UsesR403b = 102,
        UsesRIRA = 103,
        UsesSimple = 104,
        VacationAccrualCap = 105,
        VacationAmount = 106,
        ZIP = 107,
        StateDependents = 108,
        LocalDependents = 109,
        FedUseHigherWH = 110,
        FedDependentAmt = 111,
        FedOtherIncomeAmt = 112,
        FedDeductionAmt = 113,
        BasedOnTaxDate = 114,
        ERMID = 115,
        SyncPriteBex = 116,
        ExpansionBuffer = 117,
        // Members the callers in 050, 093 use; their values follow the highest above.
        DirectDepositActive = DirectdepositActive,
        /// <summary>
        /// EmployeeID is 118 and separate from ID at 54, so the two reach different fields.
        /// </summary>
        EmployeeID = 118,
    }
    
    /// <summary>
    /// Six members, 0–5, with no aliases.
    /// </summary>
    public enum EmployeeReviewProperty
    {
        EmployeeGuid = 0,
        Guid = 1,
        Notes = 2,
        Rating = 3,
        ReviewDate = 4,
        ReviewerGuid = 5
    }
    
    /// <summary>
    /// Same names as CompanySessionProperty with different numbers, plus ProductTypeCode at 5.
    /// </summary>
    public enum EnvironmentSessionProperty
    {
        RecordNumber = 0,
        Username = 1,
        Workstation = 2,
        UseType = 3,
        Timestamp = 4,
        ProductTypeCode = 5
    }
    
    /// <summary>
    /// Eight members, 0–7, with no aliases.
    /// </summary>
    public enum EnvironmentSettingProperty
    {
        RecordNumber = 0,
        GuidKey = 1,
        Category = 2,
        ValueName = 3,
        NumericValue = 4,
        DateTimeValue = 5,
        TextValue = 6,
        Revision = 7
    }
    
    /// <summary>
    /// Seventeen members, 0–16, with no aliases.
    /// </summary>
    public enum EventLogsProperty
    {
        Completed = 0,
        CompletedDate = 1,
        Days = 2,
        DisplayInCalendar = 3,
        EventDate = 4,
        EventDaysType = 5,
        EventIDType = 6,
        EventLogNum = 7,
        EventNote = 8,
        EventRecurFreq = 9,
        EventType = 10,
        Guid = 11,
        PostOrder = 12,
        RecordNumber = 13,
        RecurSeries = 14,
        Revision = 15,
        SystemType = 16
    }
    
    /// <summary>
    /// The three JobPhaseCostCode_ members run CostCodeNumber 16, PhaseNumber 17, JobNumber 18.
    /// </summary>
    public enum ExpenseTicketProperty
    {
        ActLineItemIdent = 0,
        AlreadyUsedInPayroll = 1,
        AlreadyUsedInSales = 2,
        BillAmount = 3,
        BillRateUnitPrice = 4,
        BillStatus = 5,
        BillType = 6,
        CharMemo = 7,
        CustJobAdmSel = 8,
        CustomerRecordNumber = 9,
        DurationUnitQty = 10,
        EmpReimbursable = 11,
        EmpVendRecordNumber = 12,
        EmpVendSel = 13,
        Guid = 14,
        InternalMemo = 15,
        JobPhaseCostCode_CostCodeNumber = 16,
        JobPhaseCostCode_PhaseNumber = 17,
        JobPhaseCostCode_JobNumber = 18,
        PayLevel = 19,
        Period = 20,
        Revision = 21,
        TicketDate = 22,
        TicketNumber = 23,
        Tickettype = 24,
        // Members the callers in 050 use; their values follow the highest above.
        CostRecordNumber = 25,
        LastUpdateCounter = 26,
        PhaseRecordNumber = 27,
        ProjectRecordNumber = 28,
        /// <summary>
        /// Aliases Tickettype, so both spellings are 24. They differ only in the case of one
        /// letter.
        /// </summary>
        TicketType = Tickettype,
    }
    
    /// <summary>
    /// Three members, 0–2.
    /// </summary>
    public enum FinancialReportProperty
    {
        FileIndex = 0,
        ItemType = 1,
        ReportNumber = 2
    }

    /// <summary>
    /// Only the 0–17 run shared with the other detail enums, with no second run.
    /// </summary>
    public enum GJEntryDetailProperty
    {
        Amount = 0,
        DateCleared = 1,
        DistNumber = 2,
        GLAcntNumber = 3,
        GUID = 4,
        IncludeinGL = 5,
        Journal = 6,
        PostOrder = 7,
        Revision = 8,
        RowDate = 9,
        RowDescription = 10,
        RowNumber = 11,
        RowType = 12,
        CostRecordNumber = 13,
        JobRecordNumber = 14,
        PhaseRecordNumber = 15,
        JournalRowEx = 16,
        LinkJournalRowEx = 17
    }
    
    /// <summary>
    /// The first run is the shared journal-header run 0–23 plus HasPartner (24) and IsReversed
    /// (25).
    /// </summary>
    public enum GJEntryProperty
    {
        GLAcntNumber = 0,
        IsBegBal = 1,
        JournalGUID = 2,
        JournalKey_Journal = 3,
        JournalKey_Partner = 4,
        JournalKey_Period = 5,
        JournalKey_Shadow = 6,
        JournalKey_TrxNumber = 7,
        LedgerKey_Date = 8,
        LedgerKey_Module = 9,
        LedgerKey_RecordNumber = 10,
        MainAmount = 11,
        PostOrder = 12,
        RecurNumber = 13,
        Recurr2 = 14,
        Reference = 15,
        Revision = 16,
        SalesTaxCode = 17,
        TrxIsPosted = 18,
        TrxVoidedBy = 19,
        LastSavedAt = 20,
        ExtendedType = 21,
        JournalEx = 22,
        Description = 23,
        HasPartner = 24,
        IsReversed = 25,
        // Members the callers in 050 use; their values follow the highest above.
        JournalKey_PartnerFlag = 26,
        JournalKey_TransNo = 27,
    }

    /// <summary>
    /// The first run fills 0–31. The second run adds two new values and no aliases.
    /// </summary>
    public enum GLPeriodsProperty
    {
        AccountingModule = 0,
        BankRecordAccountNumber = 1,
        BeginingBalanceEquityAccount = 2,
        CalendarYear = 3,
        CashAccount = 4,
        ContainInventoryCostItems = 5,
        CurrentPeriod = 6,
        DateLastPurge = 7,
        Guid = 8,
        JournalsPreserved = 9,
        LastAccount = 10,
        LastAccountInTheCashAccountRegister = 11,
        LastPostOrderNumber = 12,
        LastRecurringRecordNumber = 13,
        NeedToPrint1099sForNextYear_Bits = 14,
        NeedToPrint1099sForThisYear_Bits = 15,
        NeedToPrintW2sNextYear = 16,
        NeedToPrintW2sThisYear = 17,
        NumberOfPeriodsInYear = 18,
        OldestPO = 19,
        OldestQuote = 20,
        OldestUnpostedTransaction = 21,
        PriorPeriod = 22,
        RegisterFilter = 23,
        Revision = 24,
        RoundAccountNumber = 25,
        RunBatchCosting = 26,
        SortType = 27,
        Version = 28,
        YearlyGLPrintedNextYear = 29,
        YearlyGLPrintedThisYear = 30,
        ArchivedDateLastPurge = 31,
        // Members the callers in 050 use; their values follow the highest above.
        NeedToPrint1099sForNextYear = 32,
        NeedToPrint1099sForThisYear = 33,
    }

    /// <summary>
    /// Values 0–103 with no second run and no aliases. The After, Days and Display groups each hold
    /// 20 members in the same order. Position by position, each Days member is 35 above and each
    /// Display member 57 above its After member: AfterBillDue 1, DaysBillDue 36, DisplayBillDue 58;
    /// AfterShipByDate 20, DaysShipBydate 55, DisplayShipByDate 77. The Create group has 13 members
    /// (23–35) and does not follow this pattern.
    /// </summary>
    public enum GlobalOptionsProperty
    {
        AdditionalObsolDays = 0,
        AfterBillDue = 1,
        AfterCallFrom = 2,
        AfterCallTo = 3,
        AfterCheckToVendor = 4,
        AfterCollectionLetter = 5,
        AfterComment = 6,
        AfterCustCreditMemo = 7,
        AfterInvoiceDue = 8,
        AfterInvoiceSent = 9,
        AfterLetterFrom = 10,
        AfterLetterTo = 11,
        AfterMeeting = 12,
        AfterOther = 13,
        AfterPaycheck = 14,
        AfterPurchaseOrderExpiring = 15,
        AfterPurchaseOrderSent = 16,
        AfterQuoteExpiring = 17,
        AfterQuoteSent = 18,
        AfterReceipt = 19,
        AfterShipByDate = 20,
        ByJournalByDateIndex = 21,
        Converted = 22,
        CreateBillDue = 23,
        CreateCheckToVendor = 24,
        CreateCollectionLetter = 25,
        CreateCustomerCreditMemo = 26,
        CreateInvoiceDue = 27,
        CreateInvoiceSent = 28,
        CreatePaycheck = 29,
        CreatePurchaseOrderExpiring = 30,
        CreatePurchaseOrderSent = 31,
        CreateQuoteExpiring = 32,
        CreateQuoteSent = 33,
        CreateReceipt = 34,
        CreateShipByDate = 35,
        DaysBillDue = 36,
        DaysCallFrom = 37,
        DaysCallTo = 38,
        DaysCheckToVendor = 39,
        DaysCollectionLetter = 40,
        DaysComment = 41,
        DaysCustCreditMemo = 42,
        DaysInvoiceDue = 43,
        DaysInvoiceSent = 44,
        DaysLetterFrom = 45,
        DaysLetterTo = 46,
        DaysMeeting = 47,
        DaysOther = 48,
        DaysPaycheck = 49,
        DaysPurchaseOrderExpiring = 50,
        DaysPurchaseOrderSent = 51,
        DaysQuoteExpiring = 52,
        DaysQuoteSent = 53,
        DaysReceipt = 54,
        DaysShipBydate = 55,
        DBN = 56,
        /// <summary>
        /// DBNGUIdKey is 57 here, while CompanyProperty's DBNGuidKey is 8. Similar names in
        /// different enums do not imply equal values.
        /// </summary>
        DBNGUIdKey = 57,
        DisplayBillDue = 58,
        DisplayCallFrom = 59,
        DisplayCallTo = 60,
        DisplayCheckToVendor = 61,
        DisplayCollectionLetter = 62,
        DisplayComment = 63,
        DisplayCustomerCreditMemo = 64,
        DisplayInvoiceDue = 65,
        DisplayInvoiceSent = 66,
        DisplayLetterFrom = 67,
        DisplayLetterTo = 68,
        DisplayMeeting = 69,
        DisplayOther = 70,
        DisplayPaycheck = 71,
        DisplayPurchaseOrderExpiring = 72,
        DisplayPurchaseOrderSent = 73,
        DisplayQuoteExpiring = 74,
        DisplayQuoteSent = 75,
        DisplayReceipt = 76,
        DisplayShipByDate = 77,
        Guid = 78,
        ForcePrintHistoricalLedger = 79,
        IDNumber = 80,
        ForcePrintJournals = 81,
        ForcePrintLedger = 82,
        NoAutoDecimal = 83,
        NoAutoDecimalConverted = 84,
        OldUseCompress = 85,
        OrganizationName = 86,
        OriginalOutOfStockWarning = 87,
        ZenvatoPartnerSecurityLevel = 88,
        Purge2ndYear = 89,
        Registered = 90,
        RegistrationNumber = 91,
        RegistrationVersion = 92,
        Revision = 93,
        ForcePrint1099 = 94,
        UseCount = 95,
        UseExtraMargin = 96,
        ForcePrintW2 = 97,
        StandardOptions_ForceDraft = 98,
        StandardOptions_RecordChangedWarning = 99,
        StandardOptions_Unused_char = 100,
        StandardOptions_UnusedOptions = 101,
        StandardOptions_UseExtraMargin = 102,
        StandardOptions_UseFastFileOpen = 103
    }

    /// <summary>
    /// Fifteen members, 0–14, with no aliases.
    /// </summary>
    public enum InvDefaultsProperty
    {
        AccountingModule = 0,
        AllowDuplicatePartNumber = 1,
        AllowDuplicateUpcSku = 2,
        AutoCreatePOForDropShip = 3,
        AutoCreatePOForNonDropShip = 4,
        AutoCreatePOForWorkTickets = 5,
        DefaultFreightAcctRecNumber = 6,
        Guid = 7,
        IncludePOWhenCalcQuantityAvail = 8,
        IncludeWorkTicketWhenCalcQuantityAvail = 9,
        Revision = 10,
        SalesInvoiceOutOfStockWarning = 11,
        SalesOrderOutOfStockWarning = 12,
        UserDoesNotWantUnitOfMeasure = 13,
        DefaultItemClass = 14
    }

    /// <summary>
    /// Members 0–17 match the other detail enums. From 18 on, this enum differs from
    /// CustomerCreditMemoDetailProperty: IncludeInInvLedger is 18 here and 19 there, and Quantity
    /// is 20 here and 25 there.
    /// </summary>
    public enum InventoryAdjustmentDetailProperty
    {
        Amount = 0,
        DateCleared = 1,
        DistNumber = 2,
        GLAcntNumber = 3,
        GUID = 4,
        IncludeinGL = 5,
        Journal = 6,
        PostOrder = 7,
        Revision = 8,
        RowDate = 9,
        RowDescription = 10,
        RowNumber = 11,
        RowType = 12,
        CostRecordNumber = 13,
        JobRecordNumber = 14,
        PhaseRecordNumber = 15,
        JournalRowEx = 16,
        LinkJournalRowEx = 17,
        IncludeInInvLedger = 18,
        ItemRecordNumber = 19,
        Quantity = 20,
        UnitPrice = 21,
        StockingQuantity = 22,
        StockingUnitPrice = 23,
        UnitMeasureGuid = 24,
        // Members the callers in 050 use; their values follow the highest above.
        GlAcntNumber = GLAcntNumber,
        /// <summary>
        /// Aliases GUID, so both are 4. UnitMeasureGuid (24) is a different value.
        /// </summary>
        Guid = GUID,
        /// <summary>
        /// Aliases IncludeinGL, so both are 5.
        /// </summary>
        IncludeInGL = IncludeinGL,
    }

    /// <summary>
    /// Holds only the 24-member journal-header run shared with CashReceiptProperty,
    /// CustomerCreditMemoProperty and GJEntryProperty.
    /// </summary>
    public enum InventoryAdjustmentProperty
    {
        GLAcntNumber = 0,
        IsBegBal = 1,
        JournalGUID = 2,
        JournalKey_Journal = 3,
        JournalKey_Partner = 4,
        JournalKey_Period = 5,
        JournalKey_Shadow = 6,
        JournalKey_TrxNumber = 7,
        LedgerKey_Date = 8,
        LedgerKey_Module = 9,
        LedgerKey_RecordNumber = 10,
        MainAmount = 11,
        PostOrder = 12,
        RecurNumber = 13,
        Recurr2 = 14,
        Reference = 15,
        Revision = 16,
        SalesTaxCode = 17,
        TrxIsPosted = 18,
        TrxVoidedBy = 19,
        LastSavedAt = 20,
        ExtendedType = 21,
        JournalEx = 22,
        Description = 23
    }

    /// <summary>
    /// Nineteen members, 0–18, with no aliases.
    /// </summary>
    public enum InventoryCostsProperty
    {
        CostAcctRecNumber = 0,
        Guid = 1,
        HasAvailableItem = 2,
        InvAcctRecNumber = 3,
        IsBegBal = 4,
        ItemRecNumber = 5,
        JournalType = 6,
        MajorType = 7,
        OptAmount = 8,
        OptQty = 9,
        PostedFromHere = 10,
        PostOrderNumber = 11,
        Quantity = 12,
        RecordType = 13,
        RefQuantity = 14,
        Revision = 15,
        RowNumber = 16,
        TransAmount = 17,
        TransDate = 18
    }

    /// <summary>
    /// The first run fills 0–50. The second run adds new values 51–66 and two aliases.
    /// </summary>
    public enum InventoryItemProperty
    {
        Category = 0,
        COGSAcctRecordNumber = 1,
        CostMethod = 2,
        DefaultForPurchasing = 3,
        DefaultForSales = 4,
        EmpRecordNumber = 5,
        Guid = 6,
        HasCommission = 7,
        InvAcctRecordNumber = 8,
        Class = 9,
        Description = 10,
        ID = 11,
        IsInactive = 12,
        RecordNumber = 13,
        ItemsMaster = 14,
        ItemUnused7 = 15,
        ItemUnused8 = 16,
        LaborCost = 17,
        Location = 18,
        MasterItemID = 19,
        Note = 20,
        OrderQuantity = 21,
        PartNumber = 22,
        PrimaryFields_Name = 23,
        PrintComponents = 24,
        PurchaseDescription = 25,
        PurchasingUMGUID = 26,
        PurchasingUpC_SCC = 27,
        PurchasingWeight = 28,
        QtyDiscGUID = 29,
        ReorderPoint = 30,
        Revision = 31,
        SaleAcctRecordNumber = 32,
        SalesDescription = 33,
        SalesUMGuid = 34,
        SalesUPC_SCC = 35,
        SalesWeight = 36,
        SecondaryFields_Name = 37,
        PrimaryAttribDescription = 38,
        PrimaryAttribID = 39,
        SecondAttribDescription = 40,
        SecondAttribID = 41,
        StockingUM = 42,
        TaxFlag = 43,
        UPC_SKU = 44,
        UseMultiPacks = 45,
        VendorRecordNumber = 46,
        WarrantyPeriod = 47,
        WarrantySpan = 48,
        Weight = 49,
        LastSavedAt = 50,
        // Members the callers in 050 use; their values follow the highest above.
        ItemClass = 51,
        ItemDescription = 52,
        ItemID = 53,
        ItemIsInactive = 54,
        ItemRecordNumber = 55,
        LastUpdateCounter = 56,
        MarkupPercent = 57,
        MaximumUnitCost = 58,
        OrderQty = 59,
        PrimaryAttribName = 60,
        PurchaseCost = 61,
        /// <summary>
        /// Aliases PurchasingUpC_SCC, so both spellings are 27.
        /// </summary>
        PurchasingUPC_SCC = PurchasingUpC_SCC,
        SSPrimaryAttribDesc = 62,
        SSPrimaryAttribID = 63,
        SSSecondAttribDesc = 64,
        SSSecondAttribID = 65,
        /// <summary>
        /// Aliases SalesUMGuid, so both spellings are 34.
        /// </summary>
        SalesUMGUID = SalesUMGuid,
        SecondaryAttribName = 66,
    }

    /// <summary>
    /// The first run fills 0–11. The second run adds two new values.
    /// </summary>
    public enum JobDefaultsProperty
    {
        AccountingModule = 0,
        AppLaborBurdenAccnt = 1,
        Guid = 2,
        LaborBurdenAccnt = 3,
        LaborBurdenPercent = 4,
        PayRetainageAccnt = 5,
        ProgBillingMethod = 6,
        RecRetainageAccnt = 7,
        RetainagePercent = 8,
        Revision = 9,
        ShowAPJobWarningForTrx = 10,
        ShowARJobWarningForTrx = 11,
        // Members the callers in 050 use; their values follow the highest above.
        AcctgModule = 12,
        LastUpdateCounter = 13,
    }

    /// <summary>
    /// Estexpenses is spelled with a lower-case e and has no alias. A case-sensitive Enum.Parse of
    /// "EstExpenses" therefore throws, while one with ignoreCase true returns 2.
    /// </summary>
    public enum JobEstProperty
    {
        CostCodeId = 0,
        CostRecordNumber = 1,
        Estexpenses = 2,
        EstRevenue = 3,
        Guid = 4,
        JobRecordNumber = 5,
        PhaseHasCostCodes = 6,
        PhaseId = 7,
        PhaseRecordNumber = 8,
        Revision = 9,
        Units = 10
    }
}
