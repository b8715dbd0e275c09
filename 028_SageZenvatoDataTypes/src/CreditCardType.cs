/*
 * Card types use sparse values 1, 4 and 6, so zero names no member.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum CreditCardType
    {
        AmericanExpress = 1,
        MasterCard = 4,
        Visa = 6,
    }
}
