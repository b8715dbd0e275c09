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
        LastUpdateCounter
    }
}
