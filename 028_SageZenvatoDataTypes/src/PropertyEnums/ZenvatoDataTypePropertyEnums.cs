/*
 * Declares named integer constants, one enum per record kind, that identify properties of jobs,
 * logon sessions, notifications, payroll, purchase and sales documents, tax tables, ID maps and
 * sync state. None of the types has behaviour, so their only contract is the numbering. Leading
 * members take implicit values from 0 in declaration order; members added after them carry
 * explicit numbers that continue past the highest implicit value, or reuse an existing value as an
 * alias. Related enums repeat a shared leading block: the seven detail enums all start Amount
 * through LinkJournalRowEx at 0..17, and PaycheckProperty, ProposalProperty,
 * PurchaseInvoiceProperty, PurchaseOrderProperty, QuoteProperty, SalesInvoiceProperty and
 * SalesOrderProperty all start GLAcntNumber through Description at 0..23.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
   /// <summary>
   /// Members from ActiveDates_From (0) to Type (29) are numbered implicitly, and Inactive is
   /// pinned at 30, one past Type. Inserting any member above Type would push Type to 30 and
   /// silently make it an alias of Inactive with no compiler error, so new members belong after the
   /// explicit block with their own number.
   /// </summary>
   public enum JobProperty
   {
      ActiveDates_From,
      ActiveDates_To,
      /// <summary>
      /// The Address_ prefix covers seven consecutive members, Address_Name at 2 through
      /// Address_Country at 8; the enum is flat, and the prefix means nothing to the compiler.
      /// </summary>
      Address_Name,
      Address_Address1,
      Address_Address2,
      Address_City,
      Address_State,
      Address_Zip,
      Address_Country,
      BillingMethod,
      ChangeOrdersApplied,
      CustomerRecordNumber,
      Description,
      Guid,
      HasPhases,
      ID,
      /// <summary>
      /// IsInactive is 21 while Inactive below is 30, so these are different constants and a switch
      /// or comparison on one never matches the other.
      /// </summary>
      IsInactive,
      LaborBurdenPercent,
      Note,
      OriginalExpense,
      OriginalRevenue,
      PercentComplete,
      PONumber,
      ProjectedEndDate,
      RecordNumber,
      RetainagePercent,
      Revision,
      StatusGuid,
      Supervisor,
      Type,
      // Members the callers in 009 use; their values follow the highest above.
      Inactive = 30,
   }

   /// <summary>
   /// All nine members are implicit, SessionId 0 through Heartbeat 8, so the declaration order is
   /// the numeric value.
   /// </summary>
   public enum LogonSessionProperty
   {
      SessionId,
      Username,
      /// <summary>
      /// Companyname and Companypath have a lower-case second word, unlike CompanyName and
      /// CompanyPath in ReconsolidationProperty; enum names are case-sensitive, so Enum.Parse
      /// without ignoreCase only accepts this exact spelling.
      /// </summary>
      Companyname,
      LogonTimestamp,
      ActivityTimestamp,
      OSUsername,
      Companypath,
      HostName,
      Heartbeat
   }

   public enum MessageTriggersProperty
   {
      Guid,
      TrackingType,
      ID,
      MachineUserName,
      UseCount,
      Revision
   }

   /// <summary>
   /// The Mini enums share names but not positions: Guid is 1 here and in MiniCostCodeProperty, 2
   /// in MiniBudgetProperty and 0 in MiniInventoryItemProperty, so a value from one of them cannot
   /// be cast to another by number.
   /// </summary>
   public enum MiniAccountProperty
   {
      Description,
      Guid,
      ID,
      Inactive,
      RecordNumber,
      Revision,
      Type
   }

   public enum MiniBudgetProperty
   {
      ID,
      Description,
      Guid,
      Revision
   }

   public enum MiniCostCodeProperty
   {
      Description,
      Guid,
      ID,
      Inactive,
      RecordNumber,
      Revision
   }

   public enum MiniCustomerProperty
   {
      Description,
      Guid,
      ID,
      Inactive,
      PhoneNumber,
      RecordNumber,
      Revision
   }

   public enum MiniEmployeeProperty
   {
      Address1,
      BillingRate,
      EmployeeName,
      Guid,
      ID,
      Inactive,
      IsSalesRep,
      RecordNumber,
      Revision
   }

   /// <summary>
   /// Class (1) and ItemClass (7) are separate values; ItemClass sits one past Description at 6, so
   /// a member inserted above Description would collide with it.
   /// </summary>
   public enum MiniInventoryItemProperty
   {
      Guid,
      Class,
      ID,
      Inactive,
      RecordNumber,
      Revision,
      Description,
      // Members the callers in 009 use; their values follow the highest above.
      ItemClass = 7,
   }

   /// <summary>
   /// Unlike JobProperty, which has BillingMethod at 9 and IsInactive at 21, this enum has
   /// BillingMethod at 6 and Inactive at 9, so the two job enums cannot be converted into each
   /// other by casting.
   /// </summary>
   public enum MiniJobProperty
   {
      ActiveDates_From,
      ActiveDates_To,
      CustomerId,
      CustomerRecordNumber,
      Description,
      Guid,
      BillingMethod,
      HasPhases,
      ID,
      Inactive,
      RecordNumber,
      Revision
   }

   public enum MiniZenvatoTaxTableProperty
   {
      Classification,
      FilingStatus,
      ID,
      Name,
      Revision
   }

   public enum MiniPhaseProperty
   {
      Description,
      Guid,
      HasCostCodes,
      ID,
      Inactive,
      RecordNumber,
      Revision
   }

   /// <summary>
   /// The prefixed Rate_Rate1 through Rate_UsesFormula take 3..7, while the unprefixed Rate1
   /// through UsesFormula are pinned at 9..13 after Revision at 8; no prefixed name shares a value
   /// with its unprefixed counterpart, so code that reads Rate_Rate1 and code that reads Rate1
   /// refer to different constants.
   /// </summary>
   public enum MiniSalesTaxAuthorityProperty
   {
      Guid,
      ID,
      Description,
      Rate_Rate1,
      Rate_Rate2,
      Rate_RateChangeAt,
      Rate_TaxBasis,
      Rate_UsesFormula,
      Revision,
      // Members the callers in 050 use; their values follow the highest above.
      Rate1 = 9,
      Rate2 = 10,
      RateChangeAt = 11,
      TaxBasis = 12,
      UsesFormula = 13,
   }

   public enum MiniSalesTaxCodeProperty
   {
      ID,
      Description,
      Guid,
      Revision
   }

   /// <summary>
   /// The JournalKey_ and LedgerKey_ members keep the same relative order as in the header enums
   /// but sit two lower, because JournalGUID is 0 here and 2 there; JournalKey_Period, for example,
   /// is 3 here and 5 in PaycheckProperty.
   /// </summary>
   public enum MiniTransactionProperty
   {
      JournalGUID,
      JournalKey_Journal,
      JournalKey_Partner,
      JournalKey_Period,
      JournalKey_Shadow,
      JournalKey_TrxNumber,
      LedgerKey_Date,
      LedgerKey_Module,
      LedgerKey_RecordNumber,
      PostOrder,
      Reference,
      Revision,
      TrxIsPosted
   }

   /// <summary>
   /// The order differs from MiniZenvatoTaxTableProperty. Guid is 0 here, and that enum has no Guid
   /// member.
   /// </summary>
   public enum MiniUserTaxTableProperty
   {
      /// <summary>
      /// A cast between the two tax-table enums maps by number, not by name:
      /// MiniUserTaxTableProperty.ID is 3, and 3 in MiniZenvatoTaxTableProperty is Name, whose own
      /// ID is 2.
      /// </summary>
      Guid,
      Name,
      Revision,
      ID,
      FilingStatus,
      Classification
   }

   public enum MiniVendorProperty
   {
      Description,
      Guid,
      ID,
      Inactive,
      PhoneNumber,
      RecordNumber,
      Revision
   }

   /// <summary>
   /// RecordNumber is 0 in this enum and in every other Notification enum except
   /// NotificationRuleProperty, where AdditionalMessageKey takes 0 and RecordNumber is 7.
   /// </summary>
   public enum NotificationAdditionalMessageProperty
   {
      RecordNumber,
      AdditionalMessage
   }

   /// <summary>
   /// Shares positions 0..2 and 5 with NotificationRecipientProperty (RecordNumber, Guid,
   /// RulesRecordNumber, LastUpdateCounter); only 3 and 4 differ, so the value 3 is ValueType here
   /// and UserGuidKey there.
   /// </summary>
   public enum NotificationConditionValueProperty
   {
      RecordNumber,
      Guid,
      RulesRecordNumber,
      ValueType,
      ValueGuidKey,
      LastUpdateCounter
   }

   public enum NotificationMessageProperty
   {
      RecordNumber,
      Message
   }

   public enum NotificationProperty
   {
      RecordNumber,
      Guid,
      Status,
      UserGuidKey,
      AlertType,
      InsertDateTime,
      ModifiedBy,
      ModifyDateTime,
      PostOrder,
      MessageKey,
      AdditionalMessageKey,
      RuleDescription
   }

   public enum NotificationRecipientProperty
   {
      RecordNumber,
      Guid,
      RulesRecordNumber,
      UserGuidKey,
      RoleGuidKey,
      LastUpdateCounter
   }

   public enum NotificationRuleProperty
   {
      AdditionalMessageKey,
      AlertType,
      Condition,
      Description,
      Guid,
      IsInactive,
      LastModifiedDateTime,
      RecordNumber,
      Revision
   }

   /// <summary>
   /// TrackingType is 8 here and 1 in MessageTriggersProperty; each value is a position within its
   /// own enum and has no meaning across enums.
   /// </summary>
   public enum PEPUsageProperty
   {
      ActivationCount,
      Guid,
      HelpPresses,
      MachineId,
      PTUserGuid,
      RecordNumber,
      TotalTime,
      TrackingId,
      TrackingType,
      UsageDate,
      UserId
   }

   public enum PRDefaultsProperty
   {
      AccountingModule,
      CashAccount,
      Guid,
      NameOrder,
      NextCheck,
      PRWizBookmark,
      PRWizHighBookmark,
      ReclassificationRequired,
      Revision
   }

   public enum PRSpecialFieldsProperty
   {
      RecordNumber,
      PRSpecialFieldNum,
      Allowances,
      AddlWithholding,
      EmployeeGUID,
      LastUpdateCounter
   }

   public enum PayTypesProperty
   {
      RecordNumber,
      Name,
      AccountRecordNumber,
      WageType,
      RateNumber,
      RateOrderNumber,
      Category,
      ExpansionBuffer
   }

   /// <summary>
   /// Amount through LinkJournalRowEx (0..17) repeat in the same order in every detail enum here;
   /// from 18 on they diverge, so 18 is EmpRecordNumber here, AmountReceived in
   /// ProposalDetailProperty and HasSerialNumbers in PurchaseInvoiceDetailProperty.
   /// </summary>
   public enum PaycheckDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      /// <summary>
      /// GUID at 4 and IncludeinGL at 5 keep this capitalisation in every detail enum; three of
      /// them add IncludeInGL as an alias of 5.
      /// </summary>
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      EmpRecordNumber,
      LaborBurdenPercent,
      PayrollFieldNumber,
      Hours,
      UsedForReimbExp
   }

   /// <summary>
   /// GLAcntNumber through Description (0..23) is the block that every document header enum begins
   /// with, so Reference is 15 and Revision 16 in each; members after 23 differ from enum to enum.
   /// </summary>
   public enum PaycheckProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      Comment,
      DirDepCmpnyAcctNumb,
      DirDepCmpnyRtngNumb,
      /// <summary>
      /// The EBP_Data_ members take 27..30 and, like the other underscore names, are ordinary flat
      /// members.
      /// </summary>
      EBP_Data_IsElectronicPayment,
      EBP_Data_DateSent,
      EBP_Data_ElectronicId,
      EBP_Data_FundingAccount,
      EmpRecordNumber,
      EndOfPayPeriod,
      MainAddress_Name,
      MainAddress_Address1,
      MainAddress_Address2,
      MainAddress_City,
      MainAddress_State,
      MainAddress_Zip,
      MainAddress_Country,
      Memo,
      PayMethod,
      Weeksworked,
      CannotBePurged,
      HasPartner,
      ReadOnly,
      DirectDepositCheck,
      ManualCheck,
      // Members the callers in 008, 050 use; their values follow the highest above.
      Date = 48,
      /// <summary>
      /// JournalKey_Per (49) is not JournalKey_Period (5), and Date (48) is not LedgerKey_Date (8);
      /// the pinned block starts at 48 because ManualCheck, the last implicit member, is 47.
      /// </summary>
      JournalKey_Per = 49,
      TransactionID = 50,
   }

   public enum PaymentMethodProperty
   {
      RecordNumber,
      PaymentMethodKey,
      AreaKey,
      PaymentMethodIndex,
      PaymentMethodDesc,
      Revision
   }

   public enum ZenvatoAdviceDataProperty
   {
      RecordNumber,
      GuidKey,
      RuleGuid,
      Name,
      Value,
      IsIncluded,
      Revision
   }

   /// <summary>
   /// Residence_Locality (5) and Residence_State (6) are distinct from Locality (12) and State
   /// (13), and TaxTableID (14) is distinct from ID (3); Revision at 11 is the last implicit value,
   /// which is why the pinned block starts at 12.
   /// </summary>
   public enum ZenvatoTaxTableProperty
   {
      FilingStatus,
      Formula,
      GovernmentType,
      ID,
      Name,
      Residence_Locality,
      Residence_State,
      TaxReport,
      TaxType,
      FormulaClassification,
      Guid,
      Revision,
      // Members the callers in 050, 093 use; their values follow the highest above.
      Locality = 12,
      State = 13,
      TaxTableID = 14,
   }

   /// <summary>
   /// Adds CostType at 0, which shifts every name shared with MiniPhaseProperty up by one (Guid is
   /// 2 here and 1 there), and uses IsInactive at 5 where MiniPhaseProperty has Inactive at 4.
   /// </summary>
   public enum PhaseProperty
   {
      CostType,
      Description,
      Guid,
      HasCostCodes,
      ID,
      IsInactive,
      RecordNumber,
      Revision
   }

   public enum ProposalDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      AmountReceived,
      ItemRecordNumber,
      POCreated,
      QtyReceived,
      Quantity,
      StockingQtyReceived,
      StockingQuantity,
      StockingUnitPrice,
      UnitPrice,
      UnitMeasureGuid,
      CustomerRecordNumber,
      SalesTaxType,
      TaxAuthorityCode
   }

   /// <summary>
   /// Has no explicit members, so Comment3 at 56 is the highest value, and an appended member
   /// without a value would take 57.
   /// </summary>
   public enum ProposalProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      DiscountAmount,
      Discountdate,
      DropShipRecordNumber,
      IsDropShip,
      LastUsedDistNumber,
      MainAddress_Name,
      MainAddress_Address1,
      MainAddress_Address2,
      MainAddress_City,
      MainAddress_State,
      MainAddress_Zip,
      MainAddress_Country,
      POSOisClosed,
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
      ProposalAccepted,
      DateDue,
      EmpRecordNumber,
      Comment,
      Comment2,
      GoodThruDate,
      Comment3
   }

   public enum PurchaseInvoiceDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      HasSerialNumbers,
      IncludeInInvLedger,
      InvNumForThisTrx,
      ItemRecordNumber,
      LinkToAnotherTrx,
      LinkToAnotherTrxIndex,
      POCreated,
      Quantity,
      StockingQuantity,
      StockingUnitPrice,
      UnitPrice,
      UnitMeasureGuID,
      RetainagePercent,
      VendorRecordNumber,
      // Members the callers in 050 use; their values follow the highest above.
      IncludeInGL = IncludeinGL,
      /// <summary>
      /// IncludeInGL on the line above equals IncludeinGL (5), and a member written after it
      /// without a value would take 6 and collide with Journal, so LinkToOtherTrxIndex needs its
      /// explicit 32. That is one past VendorRecordNumber at 31, and it differs from
      /// LinkToAnotherTrxIndex at 23. Because IncludeInGL and IncludeinGL share 5, Enum.ToString on
      /// that value may return either spelling.
      /// </summary>
      LinkToOtherTrxIndex = 32,
      StockingUnitCost = 33,
      UMGUID = 34,
      UnitCost = 35,
   }

   public enum PurchaseInvoiceProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      GLAccountNo = 63,
      /// <summary>
      /// The pinned block 63..76 starts one past WaitingForBill at 62, and several members restate
      /// leading fields under other names with other values, such as GLAccountNo 63 against
      /// GLAcntNumber 0 and JournalPeriod 68 against JournalKey_Period 5.
      /// </summary>
      IsBegBalance = 64,
      /// <summary>
      /// Journal is 65 in this header enum; the Journal member of the detail enums is a separate
      /// constant at 6.
      /// </summary>
      Journal = 65,
      JournalJournal = 66,
      JournalPartner = 67,
      JournalPeriod = 68,
      JournalShadow = 69,
      JournalTrxNumber = 70,
      LegacyVendorID = 71,
      Module = 72,
      RecurNo = 73,
      ReferenceNumber = 74,
      TransactionDate = 75,
      VendorRecordNumber = 76,
   }

   public enum PurchaseOrderDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      AmountReceived,
      ItemRecordNumber,
      POCreated,
      QtyReceived,
      Quantity,
      StockingQtyReceived,
      StockingQuantity,
      StockingUnitPrice,
      UnitPrice,
      UnitMeasureGuid,
      VendorRecordNumber,
      CustomerRecordNumber,
      LinkToAnotherTrx,
      LinkToAnotherTrxIndex,
      // Members the callers in 050 use; their values follow the highest above.
      IncludeInGL = IncludeinGL,
      /// <summary>
      /// JournalType continues at 32 after LinkToAnotherTrxIndex at 31; the alias above adds no
      /// value of its own, but the explicit number is still needed, since without it this member
      /// would follow the alias and take 6.
      /// </summary>
      JournalType = 32,
   }

   public enum PurchaseOrderProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      DiscountAmount,
      Discountdate,
      DropShipRecordNumber,
      IsDropShip,
      LastUsedDistNumber,
      MainAddress_Name,
      MainAddress_Address1,
      MainAddress_Address2,
      MainAddress_City,
      MainAddress_State,
      MainAddress_Zip,
      MainAddress_Country,
      POSOisClosed,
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
      GoodThruDate,
      Comment,
      Comment2,
      AmountPaid,
      // Members the callers in 050 use; their values follow the highest above.
      GLAccountNumber = 54,
      /// <summary>
      /// GLAccountNumber (54) follows AmountPaid at 53, and JournalKey_Per (55) is separate from
      /// JournalKey_Period (5).
      /// </summary>
      JournalKey_Per = 55,
   }

   public enum QuantityDiscountProperty
   {
      CalcMethod,
      Description,
      ID,
      Inactive,
      QtyDiscGuid,
      Revision,
      RoundingCents,
      RoundingMethod
   }

   public enum QuoteDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      HasSerialNumbers,
      IncludeInInvLedger,
      InvNumForThisTrx,
      ItemRecordNumber,
      LinkToAnotherTrx,
      LinkToAnotherTrxIndex,
      POCreated,
      Quantity,
      StockingQuantity,
      StockingUnitPrice,
      UnitPrice,
      UnitMeasureGuID,
      CustomerRecordNumber,
      SalesTaxType,
      TaxAuthorityCode,
      // Members the callers in 050 use; their values follow the highest above.
      LinkToOtherTrxIndex = 33,
      /// <summary>
      /// The pinned block starts at 33 because TaxAuthorityCode, the last implicit member, is 32;
      /// StockingUnitCost (34), UMGUID (35) and UnitCost (36) are separate from StockingUnitPrice
      /// (27), UnitMeasureGuID (29) and UnitPrice (28).
      /// </summary>
      StockingUnitCost = 34,
      UMGUID = 35,
      UnitCost = 36,
   }

   /// <summary>
   /// DiscountDate differs from Discountdate only in case, which C# treats as two names for the
   /// value 31. Enum.Parse without ignoreCase accepts either, and ToString may return either. A
   /// member appended after the alias without a value would take 32.
   /// </summary>
   public enum QuoteProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      Comment,
      GoodThruDate,
      EmpRecordNumber,
      Comment3,
      // Members the callers in 050 use; their values follow the highest above.
      DiscountDate = Discountdate,
   }

   /// <summary>
   /// GUID is an alias of Guid, so both are 3; it adds an upper-case spelling without a new value,
   /// and a member appended after it without a number would take 4, colliding with NewAmount.
   /// </summary>
   public enum RaiseHistoryProperty
   {
      BaseAmount,
      DateLastRaise,
      EmpRecordNumber,
      Guid,
      NewAmount,
      RaiseAmount,
      RaiseNote,
      RaisePercent,
      Rate,
      Revision,
      // Members the callers in 050 use; their values follow the highest above.
      GUID = Guid,
   }

   /// <summary>
   /// JKeyRecpt_ (2..6) and JKeySale_ (7..11) use the same five suffixes in the same order, so each
   /// sale member is its receipt counterpart plus 5; for example, JKeyRecpt_Period is 4 and
   /// JKeySale_Period is 9.
   /// </summary>
   public enum ReceiptTagsProperty
   {
      DateRecpt,
      Guid,
      JKeyRecpt_Journal,
      JKeyRecpt_Partner,
      JKeyRecpt_Period,
      JKeyRecpt_Shadow,
      JKeyRecpt_TrxNumber,
      JKeySale_Journal,
      JKeySale_Partner,
      JKeySale_Period,
      JKeySale_Shadow,
      JKeySale_TrxNumber,
      NumDistSale,
      PercentSale,
      PostedRecpt,
      PostedSale,
      PostOrderRecpt,
      PostOrderSale,
      ReceiptRowNumber,
      Revision
   }

   public enum ReconsolidationProperty
   {
      CompanyName,
      CompanyPath,
      Guid,
      HasBudgets,
      Revision,
      Order,
      Password,
      UserID,
      KMSPasswordKey
   }

   public enum ReportFilterProperty
   {
      FilterNumber,
      Guid,
      UsesRecordNumberAlways,
      Revision,
      ReportId,
      ScreenType,
      SubType,
      RecordNumber,
      WhatType
   }

   public enum RoleProperty
   {
      Description,
      Guid,
      Revision,
      RoleID
   }

   public enum SageNetworkHashProperty
   {
      DataType,
      DataHash,
      ErpKey,
      ReferenceKey,
      SyncStatusKey,
      ReferenceDeleted,
      ReferenceRevision,
      // Members the callers in 069 use; their values follow the highest above.
      IsDeleted = 7,
      /// <summary>
      /// The pinned members start at 7 after ReferenceRevision at 6; IsDeleted (7) and Revision (9)
      /// are distinct from ReferenceDeleted (5) and ReferenceRevision (6), and Key (8) is distinct
      /// from ErpKey (2) and ReferenceKey (3).
      /// </summary>
      Key = 8,
      Revision = 9,
   }

   public enum SageNetworkStatusProperty
   {
      Created,
      BaseWorkingPath,
      LastUpdated,
      LocalKey,
      LocalState,
      PackageType,
      ServerKey,
      ServerState,
      SyncType,
      ZipFileHash,
      // Members the callers in 069 use; their values follow the highest above.
      ID = 10,
      /// <summary>
      /// ReferenceKey is 11 here and 3 in SageNetworkHashProperty, because each enum numbers only
      /// its own members; ID at 10 follows ZipFileHash at 9.
      /// </summary>
      ReferenceKey = 11,
      StatusCode = 12,
      SyncMode = 13,
   }

   /// <summary>
   /// Each of the three ID-map enums starts with RecordNumber at 0, followed by its two or three
   /// map fields.
   /// </summary>
   public enum BelviVanAcntIDMapProperty
   {
      RecordNumber,
      BelviVanAcntID,
      AccountID
   }

   public enum BelviVanTaxIDMapProperty
   {
      RecordNumber,
      BelviVanTaxID,
      SalesTaxID,
      IsTaxCode
   }

   public enum SagePDSIDMapProperty
   {
      RecordNumber,
      PDSID,
      S50JournalID,
      CheckState
   }

   public enum SalesInvoiceDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      HasSerialNumbers,
      IncludeInInvLedger,
      InvNumForThisTrx,
      ItemRecordNumber,
      LinkToAnotherTrx,
      LinkToAnotherTrxIndex,
      POCreated,
      Quantity,
      StockingQuantity,
      StockingUnitPrice,
      UnitPrice,
      UnitMeasureGuID,
      CustomerRecordNumber,
      QtyReceived,
      RetainagePercent,
      SalesTaxType,
      StockingQtyReceived,
      TaxAuthorityCode,
      // Members the callers in 069 use; their values follow the highest above.
      CustomerTransactionKey = 36,
      /// <summary>
      /// The pinned block starts at 36 because TaxAuthorityCode, the last implicit member, is 35;
      /// UpdateTick is 38 here and 73 in SalesInvoiceProperty.
      /// </summary>
      EntryNumberKey = 37,
      UpdateTick = 38,
   }

   public enum SalesInvoiceProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      Comment3,
      EmpRecordNumber,
      QuoteIDForSales,
      ReturnAuthorization,
      // Members the callers in 050, 069, 077 use; their values follow the highest above.
      CustomerRecordNumber = 65,
      /// <summary>
      /// The alias takes 31 from Discountdate even though it sits between pinned members; GUID
      /// still carries its own explicit 66, which keeps it one past CustomerRecordNumber at 65
      /// rather than one past the alias.
      /// </summary>
      DiscountDate = Discountdate,
      /// <summary>
      /// GUID is 66 in this header enum but 4 in SalesInvoiceDetailProperty, so the same name means
      /// different numbers depending on the enum it comes from.
      /// </summary>
      GUID = 66,
      HistoryDocumentID = 67,
      InvoiceDate = 68,
      InvoiceNumber = 69,
      IsPosted = 70,
      /// <summary>
      /// LineItems_TransactionKey (71) and TransactionKey (72) are distinct values despite the
      /// shared suffix.
      /// </summary>
      LineItems_TransactionKey = 71,
      TransactionKey = 72,
      UpdateTick = 73,
   }

   /// <summary>
   /// Ends with TaxAuthorityCode at 30 and adds only the IncludeInGL alias of 5, so a member
   /// appended without a value would take 6 and collide with Journal; give any new member an
   /// explicit number of at least 31.
   /// </summary>
   public enum SalesOrderDetailProperty
   {
      Amount,
      DateCleared,
      DistNumber,
      GLAcntNumber,
      GUID,
      IncludeinGL,
      Journal,
      PostOrder,
      Revision,
      RowDate,
      RowDescription,
      RowNumber,
      RowType,
      CostRecordNumber,
      JobRecordNumber,
      PhaseRecordNumber,
      JournalRowEx,
      LinkJournalRowEx,
      AmountReceived,
      ItemRecordNumber,
      POCreated,
      QtyReceived,
      Quantity,
      StockingQtyReceived,
      StockingQuantity,
      StockingUnitPrice,
      UnitPrice,
      UnitMeasureGuid,
      CustomerRecordNumber,
      SalesTaxType,
      TaxAuthorityCode,
      // Members the callers in 050 use; their values follow the highest above.
      IncludeInGL = IncludeinGL,
   }

   public enum SalesOrderProperty
   {
      GLAcntNumber,
      IsBegBal,
      JournalGUID,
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
      DiscountAmount,
      Discountdate,
      DropShipRecordNumber,
      IsDropShip,
      LastUsedDistNumber,
      MainAddress_Name,
      MainAddress_Address1,
      MainAddress_Address2,
      MainAddress_City,
      MainAddress_State,
      MainAddress_Zip,
      MainAddress_Country,
      POSOisClosed,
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
      GoodThruDate,
      EmpRecordNumber,
      Comment,
      Comment2,
      CustomerInvoiceNo,
      Comment3,
      // Members the callers in 050 use; their values follow the highest above.
      AccountIDEnumValue = 56,
      /// <summary>
      /// The EnumValue members run from 56 to 111 in alphabetical order of their own names, not in
      /// the order of the members above, so no fixed offset links a pair: Description is 23 and
      /// DescriptionEnumValue 62, Comment is 52 and CommentEnumValue 60. There are 56 of them, the
      /// same count as the implicit members.
      /// </summary>
      BeginningBalanceEnumValue = 57,
      Comment2EnumValue = 58,
      Comment3EnumValue = 59,
      CommentEnumValue = 60,
      CustomerInvoiceNoEnumValue = 61,
      DescriptionEnumValue = 62,
      DiscountAmountEnumValue = 63,
      DiscountdateEnumValue = 64,
      DropShipRecordNumberEnumValue = 65,
      EmpRecordNumberEnumValue = 66,
      ExtendedTypeEnumValue = 67,
      GoodThruDateEnumValue = 68,
      IsDropShipEnumValue = 69,
      JournalExEnumValue = 70,
      JournalGuidEnumValue = 71,
      JournalKeyJournalEnumValue = 72,
      JournalKeyPartnerEnumValue = 73,
      JournalKeyPeriodEnumValue = 74,
      JournalKeyShadowEnumValue = 75,
      JournalKeyTrxNumberEnumValue = 76,
      LastSavedAtEnumValue = 77,
      LastUsedDistNumberEnumValue = 78,
      LedgerKeyDateEnumValue = 79,
      LedgerKeyModuleEnumValue = 80,
      LedgerKeyRecordNumberEnumValue = 81,
      MainAddress_Address1EnumValue = 82,
      MainAddress_Address2EnumValue = 83,
      MainAddress_CityEnumValue = 84,
      MainAddress_CountryEnumValue = 85,
      MainAddress_NameEnumValue = 86,
      MainAddress_StateEnumValue = 87,
      MainAddress_ZipEnumValue = 88,
      MainAmountEnumValue = 89,
      POSOisClosedEnumValue = 90,
      PostOrderEnumValue = 91,
      PrintCommentAtEndEnumValue = 92,
      PurchOrderEnumValue = 93,
      RecurNumberEnumValue = 94,
      Recurr2EnumValue = 95,
      ReferenceEnumValue = 96,
      RevisionEnumValue = 97,
      SalesTaxCodeEnumValue = 98,
      ShipByDateEnumValue = 99,
      ShipDateEnumValue = 100,
      ShipTo_Address1EnumValue = 101,
      ShipTo_Address2EnumValue = 102,
      ShipTo_CityEnumValue = 103,
      ShipTo_CountryEnumValue = 104,
      ShipTo_NameEnumValue = 105,
      ShipTo_StateEnumValue = 106,
      ShipTo_ZipEnumValue = 107,
      ShipViaEnumValue = 108,
      TermsDescriptionEnumValue = 109,
      TrxIsPostedEnumValue = 110,
      /// <summary>
      /// TrxVoidedByEnumValue at 111 is the highest value in the enum, so a member appended after
      /// it without a value would take 112.
      /// </summary>
      TrxVoidedByEnumValue = 111,
   }
}
