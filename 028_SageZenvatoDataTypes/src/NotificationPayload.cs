/*
 * Immutable record of one notification event: post order, status, assignee with its type and
 * display text, the modifying user, tracking status, and a NotificationChanges bit set. The flag
 * checkers read that bit set to report whether the status, the assignee, or both changed. The user
 * and role checkers combine the assignee-change test with AssigneeType rather than with which
 * assignee flag is set.
 */
namespace Sage.Zenvato.DataTypes
{
    public class NotificationPayload
    {
        private readonly int m_postOrder;
        private readonly int m_statusId;
        private readonly StatusAssigneeType m_assigneeType;
        private readonly string m_assignee;
        private readonly string m_assigneeDisplayText;
        private readonly string m_modifiedBy;
        private readonly string m_trackingStatus;
        /// <summary>
        /// Bit flags; each checker masks one flag and compares the result with that flag, so other
        /// bits set at the same time do not change the answer.
        /// </summary>
        private readonly NotificationChanges m_notificationChanges;

        public NotificationPayload(int postOrder, int statusId,
            StatusAssigneeType assigneeType, string assignee, string assigneeDisplayText,
            string modifiedBy, string trackingStatus,
            NotificationChanges notificationChanges)
        {
            this.m_postOrder = postOrder;
            this.m_statusId = statusId;
            this.m_assigneeType = assigneeType;
            this.m_assignee = assignee;
            this.m_assigneeDisplayText = assigneeDisplayText;
            this.m_modifiedBy = modifiedBy;
            this.m_trackingStatus = trackingStatus;
            this.m_notificationChanges = notificationChanges;
        }
        public int StatusId
        {
            get { return this.m_statusId; }
        }
        public string Assignee
        {
            get { return this.m_assignee; }
        }
        public string AssigneeDisplayText
        {
            get { return this.m_assigneeDisplayText; }
        }
        public StatusAssigneeType AssigneeType
        {
            get { return this.m_assigneeType; }
        }

        public string TrackingStatus
        {
            get { return this.m_trackingStatus; }
        }

        public string ModifiedBy
        {
            get { return this.m_modifiedBy; }
        }

        public int PostOrder
        {
            get { return this.m_postOrder; }
        }
        
        #region Flag checkers

        /// <summary>
        /// True when the status flag or either assignee flag is set.
        /// </summary>
        public bool HasChangeNotification
        {
            get { return HasStatusChangeNotification || HasAssigneeChangeNotification; }
        }
        public bool HasStatusChangeNotification
        {
            // Mask then compare: with IsStatusChange and IsUserAssigneeChange both set, the masked
            // result equals IsStatusChange, so this returns true.
            get { return NotificationChanges.IsStatusChange ==
                (this.m_notificationChanges & NotificationChanges.IsStatusChange); }
        }
        public bool HasAssigneeChangeNotification
        {
            get
            {
                // Either the user or the role assignee flag counts, so a role flag alone also
                // makes this true.
                return
                    NotificationChanges.IsUserAssigneeChange ==
                    (this.m_notificationChanges & NotificationChanges.IsUserAssigneeChange) ||
                    NotificationChanges.IsRoleAssigneeChange ==
                    (this.m_notificationChanges & NotificationChanges.IsRoleAssigneeChange);
            }
        }
        public bool HasUserAssigneeChangeNotification
        {
            get
            {
                // Decided by AssigneeType, not by which flag is set: only IsRoleAssigneeChange set
                // with AssigneeType User still reports a user assignee change.
                return
                    this.HasAssigneeChangeNotification &&
                    this.AssigneeType == StatusAssigneeType.User;
            }
        }
        public bool HasRoleAssigneeChangeNotification
        {
            get
            {
                return
                    this.HasAssigneeChangeNotification &&
                    this.AssigneeType == StatusAssigneeType.Role;
            }
        }
        /// <summary>
        /// Needs the status flag plus at least one of the two assignee flags.
        /// </summary>
        public bool HasStatusAndAssigneeChangeNotification
        {
            get
            {
                return
                    this.HasStatusChangeNotification &&
                    this.HasAssigneeChangeNotification;
            }
        }
        #endregion
    }
}
