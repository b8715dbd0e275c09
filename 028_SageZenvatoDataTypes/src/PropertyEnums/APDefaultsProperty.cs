/*
 * Indexes the fields of APDefaults records by position, 0 to 20. The Terms_ members sit together
 * at 11 to 19.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum APDefaultsProperty
  {
    AccountingModule,
    AgeByDueDate,
    APAcctRecordNumber,
    CashAcntRecordNumber,
    DefPurcAcctRecNum,
    DiscAcntRecordNumber,
    Guid,
    NextPONumber,
    NextTicket,
    RecentMethod,
    Revision,
    Terms_DueDays,
    Terms_DiscountDays,
    Terms_DiscountPercent,
    Terms_CreditLimit,
    Terms_ChargeInterest,
    Terms_IsCOD,
    Terms_IsPrepay,
    Terms_DayIsActual,
    Terms_IsDueMonthEnd,
    WCCashAcctRecNum
  }
}
