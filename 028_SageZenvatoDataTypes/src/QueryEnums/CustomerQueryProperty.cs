/*
 * Enumerates customer query columns and uses System.ComponentModel Description attributes to
 * attach display text to some members, which can be read back through reflection. The first 33
 * members get positional values 0 to 32, and the members after them have explicit values from 33
 * to 70.
 */
using System;
using System.ComponentModel;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Enumeration of customer query properties.
    /// </summary>
    [Serializable]
    public enum CustomerQueryProperty
    {
        /// <summary>
        /// Description text is not unique: "Contact", "Telephone 1" and "Fax" each label both a
        /// customer member and a contact member, so looking a member up by its text can match two
        /// values.
        /// </summary>
        [Description("Customer ID")]
        CustomerID,

        [Description("Customer Name")]
        CustomerName,

        [Description("Type")]
        CustomerType,
        /// <summary>
        /// Members without a Description attribute, such as CustomerRecordNumber, yield no
        /// attribute when reflection reads it, so a lookup of their display text finds nothing.
        /// </summary>
        CustomerRecordNumber,

        [Description("Telephone 1")]
        Telephone1,

        [Description("Telephone 2")]
        Telephone2,

        [Description("Fax")]
        Fax,

        [Description("Contact")]
        CustomerContact,

        [Description("Inactive")]
        Inactive,
        AddressCustomerRecordNumber,
        AddressRecordNumber,
        AddressType,

        [Description("City")]
        City,

        [Description("State")]
        State,

        [Description("Zip")]
        Zip,
        PrimaryContact,
        IsPrimaryContact,

        [Description("Contact")]
        Contact,
        ContactCustomerRecordNumber,
        ContactAddressRecordNumber,
        FirstName,
        LastName,

        [Description("Telephone 1")]
        ContactTelephone1,

        [Description("Telephone 2")]
        ContactTelephone2,

        [Description("Fax")]
        ContactFax,
        CustSalesRepRecordNumber,
        SalesRepRecordNumber,
        SalesRepID,

        /// <summary>
        /// CustomField0 to CustomField4 hold 28 to 32, while CustomCol1 to CustomCol5 below hold 48
        /// to 52; their suffixes start at different numbers, and the two sets share no values.
        /// </summary>
        CustomField0,
        CustomField1,
        CustomField2,
        CustomField3,
        CustomField4,
        // Members the callers in 050 use; their values follow the highest above.
        AddressCity = 33,
        AddressGuid = 34,
        AddressJoinGuid = 35,
        AddressState = 36,
        AddressTypeNumber = 37,
        AddressZip = 38,
        CompanyName = 39,
        ContactFaxNumber = 40,
        ContactFirstName = 41,
        ContactGuid = 42,
        ContactIsPrimary = 43,
        ContactLastName = 44,
        ContactPhone1Number = 45,
        ContactPhone2Number = 46,
        ContactRecordNumber = 47,
        CustomCol1 = 48,
        CustomCol2 = 49,
        CustomCol3 = 50,
        CustomCol4 = 51,
        CustomCol5 = 52,
        EmployeeGuid = 53,
        EmployeeID = 54,
        EmployeeJoinGuid = 55,
        EmployeeRecordNumber = 56,
        FaxNumber = 57,
        FirstName_Join = 58,
        IsInactive = 59,
        IsPayFromAddress = 60,
        LastName_Join = 61,
        MiddleInitial = 62,
        MiddleInitial_Join = 63,
        Phone1Number = 64,
        Phone2Number = 65,
        PrimaryContactFullNameFirstLast = 66,
        PrimaryContactFullNameLastFirst = 67,
        PrimaryContactGuid = 68,
        PrimaryContactName = 69,
        RecordNumber = 70,
    }
}
