/*
 * Vendor address slots stored as ushort. The explicit values from 21 to 30 follow the twenty
 * remit-to slots.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum VendorAddressType : ushort
    {
        /// <summary>
        /// MailTo is 0 and RemitTo1 to RemitTo20 count by position, so each RemitToN equals N.
        /// </summary>
        MailTo = 0, RemitTo1, RemitTo2, RemitTo3, RemitTo4, RemitTo5, RemitTo6, RemitTo7, RemitTo8, RemitTo9, RemitTo10, RemitTo11, RemitTo12, RemitTo13, RemitTo14, RemitTo15, RemitTo16, RemitTo17, RemitTo18, RemitTo19, RemitTo20,
        // Members the callers in 067, 078 use; their values follow the highest above.
        Business = 21,
        Default = 22,
        Main = 23,
        MainAddress = 24,
        OTHER = 25,
        Primary = 26,
        ShipTo = 27,
        UNDEFINED = 28,
        Vendor = 29,
        VendorAddress = 30,
    }
}
