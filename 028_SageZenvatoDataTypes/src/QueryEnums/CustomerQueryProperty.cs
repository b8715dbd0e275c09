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
        /// The Description text gives the caption shown for the column; it is separate from the
        /// member name.
        /// </summary>
        [Description("Customer ID")]
        CustomerID,

        [Description("Customer Name")]
        CustomerName,

        [Description("Type")]
        CustomerType,
        /// <summary>
        /// Members without a Description attribute have no caption.
        /// </summary>
        CustomerRecordNumber,

        [Description("Telephone 1")]
        Telephone1,

        [Description("Telephone 2")]
        Telephone2,

        [Description("Fax")]
        Fax,

        /// <summary>
        /// CustomerContact and Contact share the caption Contact, so the caption alone cannot tell
        /// them apart.
        /// </summary>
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

        /// <summary>
        /// These contact members share captions with the customer phone and fax members above, so
        /// code that maps a caption back to a member must not rely on captions being unique.
        /// </summary>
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
        /// The CustomField members carry no caption of their own here.
        /// </summary>
        CustomField0,
        CustomField1,
        CustomField2,
        CustomField3,
        CustomField4
    }
}
