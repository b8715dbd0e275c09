using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of unit of measure object properties.
    /// </summary>
    [Serializable]
    public enum UnitMeasureProperty
    {
        /// <summary>
        /// Members are numbered from zero by position, so Inactive is 0.
        /// </summary>
        Inactive,
        NoStockingUnits,
        Revision,
        UMDescription,
        UMGuID,
        UMID
    }
}
