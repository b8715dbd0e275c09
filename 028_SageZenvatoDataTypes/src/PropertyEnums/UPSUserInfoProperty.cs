/*
 * Numbers user-info properties as keys. The underscored members run from 0 to 42 (0x2A) with no
 * gaps, and the later members either alias those values or take new values from 43 to 56. Aliased
 * pairs compare equal, and a pair with distinct values does not.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    public enum UPSUserInfoProperty
    {
        AccountNumber = 0x0000,
        BillingAddress_Name = 0x0001,
        BillingAddress_Address1 = 0x0002,
        BillingAddress_Address2 = 0x0003,
        BillingAddress_City = 0x0004,
        BillingAddress_State = 0x0005,
        BillingAddress_Zip = 0x0006,
        BillingAddress_Country = 0x0007,
        BillingFaxNumber = 0x0008,
        BillingPhoneNumber = 0x0009,
        UseBillingAddress = 0x000A,
        CompanyAddress_Name = 0x000B,
        CompanyAddress_Address1 = 0x000C,
        CompanyAddress_Address2 = 0x000D,
        CompanyAddress_City = 0x000E,
        CompanyAddress_State = 0x000F,
        CompanyAddress_Zip = 0x0010,
        CompanyAddress_Country = 0x0011,
        CompanyEmail = 0x0012,
        CompanyFaxNumber = 0x0013,
        CompanyPhoneNumber = 0x0014,
        CustomerClassification = 0x0015,
        PickupType = 0x0016,
        FEIN = 0x0017,
        ContactRecordNumber = 0x0018,
        EmployeeRecordNumber = 0x0019,
        LicenseNumber = 0x001A,
        GUID = 0x001B,
        Revision = 0x001C,
        NextShipmentNumber = 0x001D,
        Password = 0x001E,
        PickupFloor = 0x001F,
        PickupRoom = 0x0020,
        CloseTime_AMorPM = 0x0021,
        CloseTime_Hours = 0x0022,
        CloseTime_Minutes = 0x0023,
        CloseTime_Seconds = 0x0024,
        ReadyByTime_AMorPM = 0x0025,
        ReadyByTime_Hours = 0x0026,
        ReadyByTime_Minutes = 0x0027,
        ReadyByTime_Seconds = 0x0028,
        UserID = 0x0029,
        WebAddress = 0x002A,
        // Members the callers in 050 use; their values follow the highest above.
        BillingAddressAddr1 = 43,
        /// <summary>
        /// Addr1 and Addr2 take the new values 43 and 44 and do not alias BillingAddress_Address1
        /// (2) or BillingAddress_Address2 (3).
        /// </summary>
        BillingAddressAddr2 = 44,
        /// <summary>
        /// These five names share values with their underscored twins, so ToString may return
        /// either name, and a switch cannot list both as separate cases.
        /// </summary>
        BillingAddressCity = BillingAddress_City,
        BillingAddressCountry = BillingAddress_Country,
        BillingAddressName = BillingAddress_Name,
        BillingAddressState = BillingAddress_State,
        BillingAddressZip = BillingAddress_Zip,
        /// <summary>
        /// CloseTimeHour is 46, while CloseTime_Hours is 0x22 (34), so the two spellings do not
        /// match.
        /// </summary>
        CloseTimeAMPM = 45,
        CloseTimeHour = 46,
        CloseTimeMinute = 47,
        CloseTimeSecond = 48,
        /// <summary>
        /// The values 49 and 50 are distinct from CompanyAddress_Address1 (12) and
        /// CompanyAddress_Address2 (13).
        /// </summary>
        CompanyAddressAddr1 = 49,
        CompanyAddressAddr2 = 50,
        CompanyAddressCity = CompanyAddress_City,
        CompanyAddressCountry = CompanyAddress_Country,
        CompanyAddressName = CompanyAddress_Name,
        CompanyAddressState = CompanyAddress_State,
        CompanyAddressZip = CompanyAddress_Zip,
        /// <summary>
        /// CustomerClass (51) differs from CustomerClassification (21), and FederalTaxID (52)
        /// differs from FEIN (23).
        /// </summary>
        CustomerClass = 51,
        FederalTaxID = 52,
        /// <summary>
        /// The values 53–56 are distinct from ReadyByTime_AMorPM through ReadyByTime_Seconds
        /// (37–40).
        /// </summary>
        ReadyByAMPM = 53,
        ReadyByHour = 54,
        ReadyByMinute = 55,
        ReadyBySecond = 56,
    }
}
