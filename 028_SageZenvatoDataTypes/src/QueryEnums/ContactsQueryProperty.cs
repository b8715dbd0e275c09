using System;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Enumeration of contacts query properties.
    /// </summary>
    [Serializable]
    public enum ContactsQueryProperty
    {
        /// <summary>
        /// Members take values by position starting at zero.
        /// </summary>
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
        /// <summary>
        /// FullContactName is a separate member from LastName, FirstName and MiddleInitial.
        /// </summary>
        FullContactName
    }
}
