/*
 * Payment type codes as one-character strings: digits for the card brands, and letters for debit,
 * other and ACH.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public class PaymentType
    {
        public const string AMEX = "3";
        public const string VISA = "4";
        public const string MASTERCARD = "5";
        public const string DISCOVER = "6";
        public const string JCB = "7";
        public const string DEBIT = "D";
        public const string OTHER = "O";
        public const string ACH = "C";
    }
}
