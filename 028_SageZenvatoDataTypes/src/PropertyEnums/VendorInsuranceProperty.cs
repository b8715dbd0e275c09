using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of vendor insurance object properties.
    /// </summary>
    [Serializable]
    public enum VendorInsuranceProperty
    {
        /// <summary>
        /// Members are numbered by position, so VendorRecordNumber is 7.
        /// </summary>
        ExpirationDate,
        Guid,
        Notes,
        InsuranceType,
        CompanyName,
        PolicyNum,
        Revision,
        VendorRecordNumber 
    }
}
