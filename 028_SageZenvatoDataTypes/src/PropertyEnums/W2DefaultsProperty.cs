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
        Revision
    }
}
