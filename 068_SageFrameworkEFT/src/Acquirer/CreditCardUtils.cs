using System;

namespace Sage.Framework.EFT.Acquirer
{
    /// <summary>
    /// Credit card utility methods.
    /// </summary>
    public class CreditCardUtils
    {
        public enum CardTypesEnum
        {
            None = 0,
            Amex = 1,
            Visa = 2,
            MasterCard = 3,
            Discover = 4
        }

        /// <summary>
        /// Returns true if the card number matches the first digit of a visa card
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns></returns>
        public static bool IsVisa(string cardNumber)
        {
            // Only the first digit is tested, so any 13- or 16-digit number starting with 4 counts
            // as Visa.
            return (cardNumber.Length == 13 || cardNumber.Length == 16) &&
                    cardNumber.StartsWith("4");
        }

        /// <summary>
        /// Returns true if the card number matches the 16-digit, 51-55 MasterCard rule
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns></returns>
        public static bool IsMasterCard(string cardNumber)
        {
            // Ordinal string comparison on the whole number: "51..." through "55..." sort at or
            // above "51" and below "56", so this is a prefix range check without parsing digits.
            return cardNumber.Length == 16 &&
                   cardNumber.CompareTo("51") >= 0 && cardNumber.CompareTo("56") < 0;
        }

        /// <summary>
        /// Returns true if the card number matches the 15-digit, 34-37 Amex rule
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns></returns>
        public static bool IsAmex(string cardNumber)
        {
            return cardNumber.Length == 15 &&
                   (cardNumber.StartsWith("34") || cardNumber.StartsWith("37"));
        }

        /// <summary>
        /// Returns true if the card number matches the 16-digit 6011 or 65 Discover rule
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns></returns>
        public static bool IsDiscover(string cardNumber)
        {
            return cardNumber.Length == 16 &&
                   (cardNumber.StartsWith("6011") || cardNumber.StartsWith("65"));
        }

        /// <summary>
        /// Retrieves the type of credit card a card number represents based on the card number format.
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns></returns>
        public static CardTypesEnum GetCardType(string cardNumber)
        {
            // Visa is tested first, but the length and prefix rules of the four brands do not
            // overlap, so the order does not change the result.
            if (IsVisa(cardNumber))
            {
                return CardTypesEnum.Visa;
            }

            if (IsMasterCard(cardNumber))
            {
                return CardTypesEnum.MasterCard;
            }

            if (IsAmex(cardNumber))
            {
                return CardTypesEnum.Amex;
            }

            // None is returned for any number that fits no brand rule, including an empty string.
            return IsDiscover(cardNumber) ? CardTypesEnum.Discover : CardTypesEnum.None;
        }

        /// <summary>
        /// Given a card number and its length, determines the card issuer.
        /// </summary>
        /// <param name="creditCardIdentifier"></param>
        /// <param name="creditCardLength"></param>
        /// <returns></returns>
        public static string GetCreditCardIssuer(string creditCardIdentifier,
                                                    int creditCardLength)
        {
            // Uses the passed length rather than the identifier's own length, so a caller can
            // classify from a short leading prefix of the card.
            if (creditCardLength == 13 || creditCardLength == 16)
            {
                if (creditCardIdentifier.StartsWith("4"))
                {
                    return "Visa";
                }
            }

            if (creditCardLength == 15)
            {
                if (creditCardIdentifier.StartsWith("34") ||
                    creditCardIdentifier.StartsWith("37"))
                {
                    return "American Express";
                }
            }

            if (creditCardLength == 16)
            {
                if (creditCardIdentifier.StartsWith("6011") ||
                    creditCardIdentifier.StartsWith("65"))
                {
                    return "Discover";
                }
            }

            // Same ordinal range test as IsMasterCard; the identifier must start with 51 to 55.
            if (creditCardLength == 16 &&
                creditCardIdentifier.CompareTo("51") >= 0 &&
                creditCardIdentifier.CompareTo("56") < 0)
            {
                return "Mastercard";
            }


            // An empty string, never null, means the issuer was not recognised.
            return string.Empty;
        }
        #region old validation

        public static bool IsCreditCardNumberValid(string pan)
        {
            // Spaces and dashes are stripped first, so "4111 1111-1111 1111" is checked as 16
            // digits.
            string cardNumberWithoutSeparators = RemoveSeparators(pan);

            // confirm numeric
            for (int i = 0; i < cardNumberWithoutSeparators.Length; i++)
            {
                if (!Char.IsDigit(cardNumberWithoutSeparators[i]))
                    return false;
            }

            // check the length
            if (cardNumberWithoutSeparators.Length < 13 || cardNumberWithoutSeparators.Length > 19)
                return false;

            // Luhn check: walking right to left, every second digit is replaced by its doubled
            // digit sum from the table, and the total must be a multiple of ten.
            int value = 0;
            bool doubleDigit = false;
            for (int position = cardNumberWithoutSeparators.Length - 1; position >= 0; position--)
            {
                char c = cardNumberWithoutSeparators[position];
                // Unreachable once the numeric loop above has passed; non-digits never reach this
                // point.
                if (c < '0' || c > '9')
                    continue;

                // Example: digit 7 in a doubled position adds table[7] = 5, since 7 * 2 = 14 and 1
                // + 4 = 5.
                if (doubleDigit)
                    value += table[c - zero];
                else
                    value += (c - zero);
                doubleDigit = !doubleDigit;
            }
            // An all-zero number of valid length sums to 0 and passes.
            if ((value % 10) == 0)
                return true;

            return false;
        }

        static int zero = (int)'0';

        /// <summary>
        /// Maps a digit d to the digit sum of 2 * d, e.g. 6 -&gt; 12 -&gt; 3.
        /// </summary>
        static int[] table = { 0, 2, 4, 6, 8, 1, 3, 5, 7, 9 };


        /// <summary>
        /// Only spaces and dashes are removed; other separators stay and make the numeric check
        /// fail.
        /// </summary>
        public static string RemoveSeparators(string pan)
        {
            string cardNumberWithoutSeparators = pan.Replace(" ", "");
            cardNumberWithoutSeparators = cardNumberWithoutSeparators.Replace("-", "");
            return cardNumberWithoutSeparators;
        }

        /// <summary>
        /// Mask a PAN
        /// </summary>
        /// <param name="creditCardNumber"> an unmasked credit card number</param>
        /// <returns> a masked credit card number</returns>
        public static string MaskCreditCardNumber(string creditCardNumber)
        {
            // Keeps the last four characters and pads with '*' to the original length, e.g.
            // "4111111111111111" becomes "************1111". Input shorter than four characters
            // throws.
            return creditCardNumber.Substring(creditCardNumber.Length - 4).PadLeft(creditCardNumber.Length, '*');
        }
        #endregion
    }
}
