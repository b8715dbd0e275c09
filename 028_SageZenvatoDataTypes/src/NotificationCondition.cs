/*
 * Conditions a notification rule can test; None is 0, the rest count from 1.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum NotificationCondition
    {
        None = 0,
        IsAssignedTo,
        HasStatusOf,
        AssigneeOrStatusChanges,
    }
}
