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
        // Names the callers in 018, 090 use for the fields above (CustomField5 is a field of its own).
        Contact = VendorContact,
        CustomField5 = 24,
        ID = VendorID,
        Name = VendorName,
        Phone1 = Telephone1,
        Phone2 = Telephone2,
        RECORDNUMBER = VendorRecordNumber,
        SalesRep = PurchaseRepID,
        Type = VendorType,
        // Names 050's vendor queries use for the fields above: the address key and type, the
        // primary address, the vendor's purchase rep and the rep's employee record.
        AddressTypeNumber = AddressType,
        VendorRecordNumberForAddress = AddressVendorRecordNumber,
        BillingCity = City,
        BillingState = State,
        BillingZip = Zip,
        PhoneNumber = Telephone1,
        PhoneNumber2 = Telephone2,
        FAXNumber = Fax,
        IsInactive = Inactive,
        VendorEmpRecordNumber = PurchaseRepRecordNumber,
        VendorEmpRecordNumberForAddress = EmployeeRecordNumber,
        EmployeeID = PurchaseRepID,
        // Names 036's vendor search uses for the fields above.
        AlphaKey = VendorID,
        ContactName = VendorContact,
        DefPurchaseRepID = PurchaseRepID,
        Phone = Telephone1,
        ZipCode = Zip,
    }
}
