using System;
using System.ComponentModel;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Captioned members are the user-facing fields. The record numbers, address keys, rep fields
    /// and custom fields have no Description.
    /// </summary>
    public enum VendorQueryProperty
    {
        [Description("Vendor ID")]VendorID,
        [Description("Vendor Name")]VendorName,
        /// <summary>
        /// The caption is "Type", not the member name, so match on the member, not the caption.
        /// </summary>
        [Description("Type")]VendorType,
        VendorRecordNumber,
        [Description("Telephone 1")]Telephone1,
        [Description("Telephone 2")]Telephone2,
        [Description("Fax")]Fax,
        [Description("Contact")]VendorContact,
        [Description("Inactive")]Inactive,
        /// <summary>
        /// The address key and type fields carry no caption, though City, State and Zip do.
        /// </summary>
        AddressVendorRecordNumber,
        AddressRecordNumber,
        AddressType,
        [Description("City")]City,
        [Description("State")]State,
        [Description("Zip")]Zip,
        PurchaseRepRecordNumber,
        EmployeeRecordNumber,
        PurchaseRepID,
        CustomField0,
        CustomField1,
        CustomField2,
        CustomField3,
        CustomField4,
        // Members the callers in 018, 090 use; their values follow the highest above.
        Contact = 23,
        CustomField5 = 24,
        ID = 25,
        Name = 26,
        Phone1 = 27,
        Phone2 = 28,
        RECORDNUMBER = 29,
        SalesRep = 30,
        Type = 31,
        // Members the callers in 050 use; their values follow the highest above.
        AddressTypeNumber = 32,
        VendorRecordNumberForAddress = 33,
        BillingCity = 34,
        BillingState = 35,
        BillingZip = 36,
        PhoneNumber = 37,
        PhoneNumber2 = 38,
        FAXNumber = 39,
        IsInactive = 40,
        VendorEmpRecordNumber = 41,
        VendorEmpRecordNumberForAddress = 42,
        EmployeeID = 43,
    }
}
