/*
 * Enumerates contact query columns as enum values. The 22 unassigned members take 0 to 21 in
 * order, and the explicit block runs 22 to 53 with no gaps or repeats, so any new member needs 54
 * or above to stay unique.
 */
using System;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Enumeration of contacts query properties.
    /// </summary>
    [Serializable]
    public enum ContactsQueryProperty
    {
        RecordNumber,
        Guid,
        LastName,
        FirstName,
        MiddleInitial,
        Prefix,
        Suffix,
        Gender,
        Title,
        CompanyName,
        Telephone1,
        Telephone2,
        Fax,
        Email,
        Notes,
        AddressRecordNumber,
        CustomerRecord,
        LastUpdateCounter,
        IsPrimaryContact,
        IsDefaultShipTo,
        NameToUseOnForms,
        FullContactName,
        // Members the callers in 050 use; their values follow the highest above.
        Address1 = 22,
        Address2 = 23,
        AltPhone = 24,
        BillToIndicator = 25,
        City = 26,
        ContactAltPhone = 27,
        ContactEmailName = 28,
        ContactFax = 29,
        ContactName = 30,
        ContactPhone = 31,
        ContactsDescription = 32,
        ContactsID = 33,
        Country = 34,
        CustPrintStatements = 35,
        CustUse1099 = 36,
        CustomerRecordNumber = 37,
        EmailAddress = 38,
        EmailName = 39,
        IsBillTo = 40,
        IsShipTo = 41,
        MiddleName = 42,
        Name = 43,
        Phone1 = 44,
        Phone1Ext = 45,
        Phone2 = 46,
        Phone2Ext = 47,
        ShipToIndicator = 48,
        State = 49,
        URL = 50,
        VendTaxNumber = 51,
        WebPage = 52,
        Zip = 53,
    }
}
