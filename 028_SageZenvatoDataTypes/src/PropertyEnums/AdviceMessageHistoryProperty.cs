namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  /// <summary>
  /// Members number from 0 in order; the trailing comma is allowed.
  /// </summary>
  public enum AdviceMessageHistoryProperty
  {
    RecordNumber,
    GuidKey,
    RuleGuid,
    UserGuid,
    WindowTitleHash,
    MessageGuid,
    Title,
    Timestamp,
    IsBookmarked,
    DisplayActionPayload,
    Revision,
    // Members the callers in 036 use; their values follow the highest above.
    enAMH_AdviceMessageID = 11,
    enAMH_BookMarked = 12,
    enAMH_ModifiedDate = 13,
    enAMH_UserID = 14,
  }
}
