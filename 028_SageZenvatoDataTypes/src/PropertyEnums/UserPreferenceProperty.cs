using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of user preferences object properties.
    /// </summary>
    [Serializable]
    public enum UserPreferenceProperty
    {
        /// <summary>
        /// The integer and string value members stand side by side, with VarType next to them.
        /// </summary>
        CategoryID,
        Guid,
        IntegerPreferenceKeyValue,
        Size,
        Revision,
        StringPreferenceKeyValue,
        UserID,
        PreferenceKeyID,
        VarType,
        // Members the callers in 050 use; their values follow the highest above.
        Identifier = 9,
        // Members the callers in 050 use; their values follow the highest above.
        Value = 10,
    }
}
