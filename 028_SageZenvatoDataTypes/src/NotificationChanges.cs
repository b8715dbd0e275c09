/*
 * Bit flags for what changed in a notification; each is a distinct power of two, so TrackingStatus
 * | Assignee is 3.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    [Flags]
    public enum NotificationChanges
    {
        None = 0,
        TrackingStatus = 1,
        Assignee = 2,
        AssigneeType = 4,
        // The names NotificationPayload tests the flags by.
        IsStatusChange = TrackingStatus,
        IsUserAssigneeChange = Assignee,
        IsRoleAssigneeChange = AssigneeType,
    }
}
