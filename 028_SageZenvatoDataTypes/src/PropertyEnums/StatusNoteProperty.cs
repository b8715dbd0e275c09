using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of status note object properties.
    /// </summary>
    [Serializable]
    public enum StatusNoteProperty
    {
        /// <summary>
        /// Revision sits before Notes here, so Notes is 9 in this enum but 8 in
        /// StatusNoteHistoryProperty.
        /// </summary>
        RecordNumber,
        StatusNoteKey,
        PostOrder,
        StatusId,
        Assignee,
        AssigneeType,
        CreationDate,
        CreatedBy,
        Revision,
        Notes 
    }
}
