using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of tax authority object properties.
    /// </summary>
    [Serializable]
    public enum SalesTaxAuthorityProperty
    {
        /// <summary>
        /// Members carry no explicit values, so each one's number is its position; adding or
        /// reordering members changes the stored number of every later one.
        /// </summary>
        Description,
        GLAcntNumber,
        /// <summary>
        /// Guid and ID sit side by side, so code that switches on these members must not treat them
        /// as the same field.
        /// </summary>
        Guid,
        ID,
        /// <summary>
        /// Fields of a nested value are flattened into one member each, named with the parent
        /// before the underscore.
        /// </summary>
        Rate_Rate1,
        Rate_Rate2,
        Rate_RateChangeAt,
        Rate_TaxBasis,
        Rate_UsesFormula,
        Revision,
        VendorRecordNumber,
        LastModified,
        // Members the callers in 050 use; their values follow the highest above.
        Rate1 = 12,
        Rate2 = 13,
        RateChangeAt = 14,
        TaxBasis = 15,
        UsesFormula = 16,
    }
}
