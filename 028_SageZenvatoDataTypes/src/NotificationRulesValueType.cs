/*
 * Explicit values 0 to 2 for what a notification rule value holds.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum NotificationRulesValueType
    {
        StatusCode = 0,
        User = 1,
        Role = 2
    }
}
