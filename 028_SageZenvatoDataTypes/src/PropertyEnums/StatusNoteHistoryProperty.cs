using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of status note history object properties.
    /// </summary>
    [Serializable]
    public enum StatusNoteHistoryProperty
    {
        /// <summary>
        /// This list has no Revision member, unlike StatusNoteProperty, so the two enums do not
        /// line up from Notes onward.
        /// </summary>
        RecordNumber,
        StatusHistoryKey,
        PostOrder,
        StatusId,
        Assignee,
        AssigneeType,
        CreationDate,
        CreatedBy,
        Notes
    }
}
