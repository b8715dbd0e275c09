using System;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Enumeration of address query properties.
    /// </summary>
    [Serializable]
    public enum AddressQueryProperty
    {
        /// <summary>
        /// Members are numbered by position, so AddressRecordNumber is 0.
        /// </summary>
        AddressRecordNumber,
        CustomerRecordNumber,
        VendorRecordNumber,
        AddressTypeNumber,
        AddressTypeDesc,
        Name,
        AddressLine1,
        AddressLine2,
        City,
        State,
        Zip,
        Country,
        GUID,
        TaxCode,
        LastUpdateCounter,
        /// <summary>
        /// CityStateZip is a separate member from City, State and Zip.
        /// </summary>
        CityStateZip
    }
}
