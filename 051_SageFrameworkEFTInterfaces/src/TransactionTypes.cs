/*
 * Card transaction types; Unknown is another name for Undefined, and both are 0.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public enum TransactionTypes
    {
        Undefined = 0x00,
        Unknown = Undefined,
        CreditCard = 0x01,
        DebitCard = 0x02,
        GiftCard = 0x03
    }
}
