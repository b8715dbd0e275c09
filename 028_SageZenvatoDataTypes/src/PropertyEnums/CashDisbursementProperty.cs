namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum CashDisbursementProperty
  {
    /// <summary>
    /// Members up to Description match the assembly adjustment header order, so they share values 0
    /// to 23. EBP_Data_ and MainAddress_ flatten nested groups, and values continue from 24.
    /// </summary>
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
    CustVendRecNumber,
    EBP_Data_IsElectronicPayment,
    EBP_Data_DateSent,
    EBP_Data_ElectronicId,
    EBP_Data_FundingAccount,
    MainAddress_Name,
    MainAddress_Address1,
    MainAddress_Address2,
    MainAddress_City,
    MainAddress_State,
    MainAddress_Zip,
    MainAddress_Country,
    Memo,
    PayCustOrRecVend,
    TotalInvoicePaid,
    IsPrepayment,
    TrxIsReadOnly,
    CreditCardStoredAcctRef,
    PaymentMethodRecNum
  }
}
