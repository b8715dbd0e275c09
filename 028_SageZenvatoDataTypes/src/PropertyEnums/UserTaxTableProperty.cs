using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of user tax table object properties.
    /// </summary>
    [Serializable]
    public enum UserTaxTableProperty
    {
        /// <summary>
        /// Values follow declaration order, so Classification, added last, is 11.
        /// </summary>
        FilingStatus,
        Formula,
        GovernmentType,
        Guid,
        ID,
        Revision,
        Name,
        Residence_Locality,
        Residence_State,
        TaxReport,
        TaxType,
        Classification,
        // Members the callers in 050, 093 use; their values follow the highest above.
        Id = ID,
        ResidenceLocality = Residence_Locality,
        ResidenceState = Residence_State,
        TaxTableNumber = 12,
    }
}
