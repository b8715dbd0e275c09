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
  }
}
