using System;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Enumeration of cost code query properties.
    /// </summary>
    [Serializable]
    public enum CostCodeQueryProperty
    {
        /// <summary>
        /// Members are numbered by position, so CostCodeID is 0.
        /// </summary>
        CostCodeID,
        CostRecordNumber,
        CostDescription,
        CostType,
        CostIsInactive,
        GUID,
        LastUpdateCounter,
        // Members the callers in 050 use; their values follow the highest above.
        CostCodeId = CostCodeID,
        CostCodeRecordNo = 7,
        DateCreated = 8,
        DateLastMaintained = 9,
        Description = 10,
        Inactive = 11,
        MappingClass = 12,
        RecordNumber = 13,
    }
}
