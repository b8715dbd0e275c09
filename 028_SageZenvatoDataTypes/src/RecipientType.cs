/*
 * Recipient kinds are 0 to 3, and the default of 0 means Customer.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum RecipientType
    {
        Customer = 0x0,
        Vendor = 0x1,
        Employee = 0x2,
        Other = 0x3,
    }
}
