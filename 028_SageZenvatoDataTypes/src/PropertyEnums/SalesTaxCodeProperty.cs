using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of tax code object properties.
    /// </summary>
    [Serializable]
    public enum SalesTaxCodeProperty
    {
        /// <summary>
        /// Members are numbered by position from zero, so new fields belong at the end.
        /// </summary>
        Description,
        Guid,
        ID,
        Revision,
        TaxFreight
    }
}
