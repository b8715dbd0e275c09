/*
 * Numbers every shipment property as a key, with values running from 0 to 58 (0x3A) and no gaps,
 * so a table of 59 entries can be indexed by casting a member to int. Because each value is its
 * position, inserting a member anywhere but the end shifts every later key.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    public enum UPSShipmentProperty
    {
        AmountPerPackage = 0x0000,
        BillToInvoice = 0x0001,
        CashiersCheckOnly = 0x0002,
        /// <summary>
        /// Times are stored as four separate keys (AM/PM, hours, minutes, seconds), and ReadyByTime
        /// at 0x1E–0x21 follows the same layout.
        /// </summary>
        CloseTime_AMorPM = 0x0003,
        CloseTime_Hours = 0x0004,
        CloseTime_Minutes = 0x0005,
        CloseTime_Seconds = 0x0006,
        CODAmount = 0x0007,
        ContactName = 0x0008,
        ContactPhone = 0x0009,
        DeliveryConfirmation = 0x000A,
        EmailOther = 0x000B,
        EmailReceiver = 0x000C,
        EmailShipper = 0x000D,
        GUID = 0x000E,
        HandlingCharge = 0x000F,
        HasAmountPerPackage = 0x0010,
        HasHandlingCharge = 0x0011,
        HasInvoiceLineTotal = 0x0012,
        InvoiceLineTotal = 0x0013,
        InvoiceNumber = 0x0014,
        IsCOD = 0x0015,
        NumberOfEmailAddrs = 0x0016,
        NumberOfPackages = 0x0017,
        PercentageOfTotal = 0x0018,
        PickupDate = 0x0019,
        PickupFloor = 0x001A,
        PickupRoom = 0x001B,
        PickupService = 0x001C,
        PostOrder = 0x001D,
        ReadyByTime_AMorPM = 0x001E,
        ReadyByTime_Hours = 0x001F,
        ReadyByTime_Minutes = 0x0020,
        ReadyByTime_Seconds = 0x0021,
        RecordNumber = 0x0022,
        ResidentialDelivery = 0x0023,
        Revision = 0x0024,
        SaturdayDelivery = 0x0025,
        SaturdayPickup = 0x0026,
        ServiceLevel = 0x0027,
        ShipmentDate = 0x0028,
        ShipmentDescription = 0x0029,
        ShipmentIDNum = 0x002A,
        ShipmentNumber = 0x002B,
        ShipperAttnName = 0x002C,
        ShippingCharge = 0x002D,
        /// <summary>
        /// The seven ship-to address parts take the consecutive keys 0x2E–0x34 (46–52) in order
        /// from name to country.
        /// </summary>
        ShipToAddress_Name = 0x002E,
        ShipToAddress_Address1 = 0x002F,
        ShipToAddress_Address2 = 0x0030,
        ShipToAddress_City = 0x0031,
        ShipToAddress_State = 0x0032,
        ShipToAddress_Zip = 0x0033,
        ShipToAddress_Country = 0x0034,
        ShipToAttention = 0x0035,
        ShipToEmail = 0x0036,
        ShipToPhoneNumber = 0x0037,
        ShipToRecipientType = 0x0038,
        ShipToRecNum = 0x0039,
        /// <summary>
        /// Status is the highest key at 0x3A, so there are 59 shipment properties in all.
        /// </summary>
        Status = 0x003A,
    }
}
