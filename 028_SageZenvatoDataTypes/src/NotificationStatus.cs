/*
 * Read or unread state of a notification; Read is 0, the default.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum NotificationStatus
    {
        Read,
        Unread
    }
}
