/*
 * Indexes eighteen fields alphabetically by position, from AlertNum at 0 to ToAccount at 17.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AlertsProperty
  {
    AlertNum,
    AlertType,
    Amount,
    ApplyType,
    Bcc,
    BudgetGuid,
    Cc,
    ConditionType,
    FromAccount,
    Guid,
    IncludeNote,
    IncludeStandardMsg,
    Note,
    Revision,
    SendEmail,
    Subject,
    To,
    ToAccount
  }
}
