/*
 * Enumerates address query columns. The 16 unassigned members hold 0 to 15 and the explicit ones
 * 16 to 33, and Guid is the only name that shares a value, with GUID (12).
 */
using System;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Enumeration of address query properties.
    /// </summary>
    [Serializable]
    public enum AddressQueryProperty
    {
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
        CityStateZip,
        // Members the callers in 050 use; their values follow the highest above.
        Address1 = 16,
        Address2 = 17,
        AddressLine3 = 18,
        AddressLine4 = 19,
        AddressLine5 = 20,
        Attention = 21,
        CareOfName = 22,
        ContactRecordNumber = 23,
        County = 24,
        FaxNumber = 25,
        FullAddress = 26,
        Guid = GUID,
        PhoneNumber1 = 27,
        PhoneNumber2 = 28,
        PhoneNumber3 = 29,
        PostCardType = 30,
        ResidePostCard = 31,
        Salutation = 32,
        ZipCode = 33,
    }
}
