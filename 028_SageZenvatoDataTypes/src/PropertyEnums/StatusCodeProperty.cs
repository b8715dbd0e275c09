using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of status code object properties.
    /// </summary>
    [Serializable]
    public enum StatusCodeProperty
    {
        /// <summary>
        /// The trailing space after Revision has no effect; values still run from 0 to 10 by
        /// position.
        /// </summary>
        RecordNumber,
        StatusKey,
        StatusName,
        StatusType,
        IsDefaultSelection,
        Sequence,
        ARGBColorValue,
        Instructions,
        DefaultAssignee,
        DefaultAssigneeType,
        Revision,
        // Members the callers in 050 use; their values follow the highest above.
        DefaultSelection = 11,
        ARGBColor = 12,
    }
}
