using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.StatusNote
{
    /// <summary>The kinds of change a Track It history line records (the panel's history filter).</summary>
    public enum HistoryChangeType
    {
        TrackingStatus,
        AssignedTo,
        Notes
    }

    /// <summary>Which notes the history tab shows: every line, or only the most recent one.</summary>
    public enum NoteHistoryType
    {
        AllNotes,
        RecentNote
    }

    /// <summary>
    /// A tracking status of one transaction kind (a StatusCode row). The list of a kind starts
    /// with a blank entry (RecordNumber 0) that stands for "no status".
    /// </summary>
    public class StatusCode
    {
        public int RecordNumber { get; private set; }
        public string StatusName { get; private set; }
        public StatusCodeType StatusType { get; private set; }
        public bool IsDefaultSelection { get; private set; }
        public uint Sequence { get; private set; }
        public string Instructions { get; private set; }
        public string DefaultAssignee { get; private set; }
        public int DefaultAssigneeType { get; private set; }

        internal StatusCode(StatusCodeDHO dho)
        {
            RecordNumber = dho.RecordNumber;
            StatusName = dho.StatusName ?? string.Empty;
            StatusType = dho.StatusType;
            IsDefaultSelection = dho.IsDefaultSelection;
            Sequence = dho.Sequence;
            Instructions = dho.Instructions ?? string.Empty;
            DefaultAssignee = dho.DefaultAssignee ?? string.Empty;
            DefaultAssigneeType = dho.DefaultAssigneeType;
        }

        private StatusCode()
        {
            StatusName = Instructions = DefaultAssignee = string.Empty;
        }

        /// <summary>The statuses of one kind in their sequence, after the blank entry.</summary>
        public static List<StatusCode> LoadFor(StatusCodeType type)
        {
            List<StatusCode> codes = new List<StatusCode>();
            using (DbOperationContext operation = StatusCodeDLO.Instance.GetDbOperationContext(true))
            {
                foreach (EntityDHO dho in StatusCodeDLO.Instance.LoadAll((EntitySortOrder)null, operation))
                {
                    StatusCodeDHO code = (StatusCodeDHO)dho;
                    if (code.StatusType == type)
                    {
                        codes.Add(new StatusCode(code));
                    }
                }
            }
            codes.Sort(delegate(StatusCode a, StatusCode b) { return a.Sequence.CompareTo(b.Sequence); });
            codes.Insert(0, new StatusCode());
            return codes;
        }

        public override string ToString()
        {
            return StatusName;
        }
    }

    /// <summary>
    /// Someone a transaction can be assigned to: a user or a role of the company (Key is the user
    /// or role ID). An assignee a saved note names that no longer exists is listed as deleted.
    /// The list starts with a blank entry (no assignee).
    /// </summary>
    public class StatusAssignee
    {
        public string Key { get; private set; }
        public StatusAssigneeType AssigneeType { get; private set; }
        public string DisplayText { get; private set; }
        public bool IsDeleted { get; private set; }

        public StatusAssignee(string key, StatusAssigneeType assigneeType, string displayText, bool isDeleted)
        {
            Key = key ?? string.Empty;
            AssigneeType = assigneeType;
            DisplayText = displayText ?? string.Empty;
            IsDeleted = isDeleted;
        }

        /// <summary>The company's users and roles, after the blank entry.</summary>
        public static List<StatusAssignee> LoadAll()
        {
            List<StatusAssignee> assignees = new List<StatusAssignee>();
            assignees.Add(new StatusAssignee(string.Empty, StatusAssigneeType.Unused, string.Empty, false));
            foreach (User user in new UserList())
            {
                assignees.Add(new StatusAssignee(user.Name, StatusAssigneeType.User, user.Name, false));
            }
            foreach (Role role in new RoleList())
            {
                assignees.Add(new StatusAssignee(role.RoleID, StatusAssigneeType.Role, role.RoleID, false));
            }
            return assignees;
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
