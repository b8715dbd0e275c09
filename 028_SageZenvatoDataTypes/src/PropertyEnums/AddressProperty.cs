/*
 * Indexes address record fields from 0 to 14. The AddressData_ members form one run at 6 to 12.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AddressProperty
  {
    RecordNumber,
    Guid,
    CustomerRecordNumber,
    VendorRecordNumber,
    SlotNumber,
    Description,
    AddressData_Name,
    AddressData_Address1,
    AddressData_Address2,
    AddressData_City,
    AddressData_State,
    AddressData_Zip,
    AddressData_Country,
    SalesTaxCode,
    Revision
  }
}
