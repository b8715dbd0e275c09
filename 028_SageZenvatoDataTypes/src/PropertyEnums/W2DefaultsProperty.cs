using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of default W2 object properties.
    /// </summary>
    [Serializable]
    public enum W2DefaultsProperty
    {
        /// <summary>
        /// The Original and current residences each split into locality and state members.
        /// </summary>
        AccountingModule,
        Guid,
        OriginalResidence_Locality,
        OriginalResidence_State,
        Residence_Locality,
        Residence_State,
        Revision,
        // Members the callers in 050 use; their values follow the highest above.
        OriginalResidenceLocality = OriginalResidence_Locality,
        OriginalResidenceState = OriginalResidence_State,
        ResidenceLocality = Residence_Locality,
        ResidenceState = Residence_State,
    }
}
