using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of serial numbers object properties.
    /// </summary>
    [Serializable]
    public enum SerialNumbersProperty
    {
        /// <summary>
        /// Values follow declaration order, so a reorder shifts the number of every later member.
        /// </summary>
        CustomerID,
        RecommenderID,
        RegistrationNumber,
        RegistrationTime,
        Revision,
        SerialNumber,
        UseCount
    }
}
