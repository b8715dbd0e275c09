using System;

namespace Privolia.UI.Controls
{
    public class Validator
    {
        public Validator()
        {
            // constructor
        }

        /// <summary>
        /// Default limit on the total number of digits, counted on both sides of the decimal
        /// separator.
        /// </summary>
        public const short MAXDIGITS = 9;
        public const short MAX_MAXDIGITS = 11;

        //  The decimal separator is taken from the home currency (see decimalSep).

        // Controls for character input validations in textboxes are here
        // 
        //	Parameters used    charInput   - Character entered via keyboard

        //	textNum     - Text in control before changes are made
        //  nNumDecs    - No. of Decimal places 
        //                to the Right of the Decimal Point
        // iSelBegin    - Position at which selection starts 
        //                (0 is the 1st character)
        // iSelLength   - Length of selection

        // Validity of deleted characters (due to selection) 
        //		is checked in bInvalidToDelete

        public static bool bInvalidToDelete(string textNum,
            short nNumDecs, int iSelBegin, int iSelLength)
        {
            return bInvalidToDelete(textNum, nNumDecs, iSelBegin, iSelLength, MAXDIGITS);
        }

		/// <summary>
		/// Returns true when a selection that covers the decimal separator would be deleted and the
		/// digits would then join into more than maxDigits whole digits.
		/// </summary>
		public static bool bInvalidToDelete(string textNum,
			short nNumDecs, int iSelBegin, int iSelLength, short maxDigits)
        {
            int iDecPosition = DecimalPosition(textNum);
            if (iSelBegin <= iDecPosition &&
				iSelBegin + iSelLength > iDecPosition &&
				NumberDigits(textNum) - (iSelLength - 1) > maxDigits) 
			{
                return true;
			}
            // All else is okay to delete
            return false;
        }

        //------------------------------------------------------------
        public static bool InvalidExchRateInput(char charInput,
            string textNum,
            short nNumDecs, int iSelBegin, int iSelLength)
        {
            return IsInvalidPositiveDecimalInput(charInput,
                textNum, nNumDecs, iSelBegin, iSelLength);
        }

        //---------------------------------------------
        public static bool IsInvalidPositiveDecimalInput(char charInput,
            string textNum,
            short nNumDecs, int iSelBegin, int iSelLength)
        {
            // Not valid if minus sign
            if (IsMinusSign(charInput))
                return true;
            return IsInvalidDecimalInput(charInput,
                textNum, nNumDecs, iSelBegin, iSelLength);
        }

        //--------------------------------------------------------------
        public static bool IsInvalidDecimalInput(char charInput,
            string textNum,
            short nNumDecs, int iSelBegin, int iSelLength)
        {
            return IsInvalidDecimalInput(charInput, textNum, nNumDecs, iSelBegin, iSelLength, MAXDIGITS);
        }
        //------------------------------------------------------------
        public static bool IsInvalidDecimalInput(char charInput, 
			string textNum, 
			short nNumDecs, int iSelBegin, int iSelLength, short maxDigits)
        {
            if (Char.IsControl(charInput) == false &&
                Char.IsDigit(charInput) == false &&
                IsDecimalSep(charInput) == false &&
                IsMinusSign(charInput) == false)
                return true;

            bool NO_SELECTION = (iSelLength == 0);

            // Find position of decimal separator
            int iDecPosition = DecimalPosition(textNum);

            // Decimal separator entered if already there!
            if (decimalSep() == charInput &&
				(iDecPosition >= 0 && NO_SELECTION ||
				iDecPosition >= 0 &&
				(iDecPosition < iSelBegin || iDecPosition >= iSelBegin + iSelLength)))
                return true;

            // Can't enter separator first thing
            if (IsDecimalSep(charInput) && NO_SELECTION && iSelBegin <= textNum.IndexOf('-'))
                return true;

            // Blocks a digit typed after the separator once nNumDecs decimals exist, and a
            // separator whose placement would leave more than nNumDecs digits after it.
            if ((Char.IsDigit(charInput) && iDecPosition >= 0 && NO_SELECTION && iSelBegin > iDecPosition) &&
                (short)(textNum.Length - iDecPosition) > nNumDecs ||
                (IsDecimalSep(charInput) && (short)(textNum.Length - (iSelBegin + iSelLength)) > nNumDecs))
                return true;

            // A minus sign is allowed only at position 0 and only when the existing '-' would be
            // replaced by the selection.
            if (IsMinusSign(charInput) &&
				(iSelBegin != 0 || textNum.IndexOf('-') >= iSelBegin + iSelLength))
                return true;

			//  Big numbers?
			if (maxDigits + NumDigitsRightDecimal(textNum) <= NumberDigits(textNum) && Char.IsDigit(charInput) && NO_SELECTION &&
				(iDecPosition < 0 || iSelBegin <= iDecPosition))
				// ex: If MAXDIGITS = 9 and nNumDecs = 8,
				//  #.########  OK, #########.  OK
				//  ##.########  ##########.  !!! WRONG
				return true;
			// Typing over a selection that holds the separator merges both sides into whole
			// digits; this is refused if that exceeds maxDigits.
			if (Char.IsDigit(charInput) &&
				// If text is not selected
				NO_SELECTION == false &&
				iSelBegin <= iDecPosition && iSelBegin + iSelLength > iDecPosition &&
				NumberDigits(textNum) - (iSelLength - 1) + 1 > maxDigits)
				return true;

			// A backspace just after the separator would remove it and turn the decimals into
			// whole digits, so it is refused when the count is over the limit.
			if (IsBackOrDeleteKey(charInput) && iDecPosition >= 0 && iSelLength == 0 && NumberDigits(textNum) > maxDigits && iSelBegin == iDecPosition + 1)
			{
				return true;
			}

            // Passes the test
            return false;
        }

        //------------------------------------------------------------
        public static bool bInvalidNumberInput(char charInput,
            string textNum, int iSelLength, int maxLength)
        {
            // Accepts digits and control keys only; digits are refused at maxLength unless they
            // replace a selection.
            if (Char.IsControl(charInput) == false && Char.IsDigit(charInput) == false)
                return true;
            // Input fails length limit test;
            if ((Char.IsDigit(charInput)) && textNum.Length >= maxLength && iSelLength == 0)
                return true;
            // Passes the test
            return false;

        }
        //--------------------------------------------------------------
        private static int NumDigitsLeftDecimal(string textNum)
        {
            char[] itemsToRemove = new char[] { ',' };

            int iDecPosition = DecimalPosition(textNum);

            int numDigitsLeft = iDecPosition >= 0 ? iDecPosition : textNum.Length;
            // Subtract minus sign, if any
            if (textNum.Length > 0 && IsMinusSign(textNum.ToCharArray()[0]))
                numDigitsLeft--;

            //  Don't count left padding comma separators
            string[] result = textNum.Split(itemsToRemove, StringSplitOptions.RemoveEmptyEntries);
            // Each comma splits off one more part, so for "1,234" the 5 characters drop to 4
            // digits.
            numDigitsLeft -= result.Length - 1;

            return numDigitsLeft;
        }
        //------------------------------------------------------------
        private static int NumDigitsRightDecimal(string textNum)
        {
            int iDecPosition = DecimalPosition(textNum);
            return (iDecPosition >= 0) ? textNum.Length - iDecPosition - 1 : 0;
        }


        //------------------------------------------------------------
        private static int NumberDigits(string textNum)
        {
            return NumDigitsLeftDecimal(textNum) + NumDigitsRightDecimal(textNum);
        }

        //------------------------------------------------------------
        private static int DecimalPosition(string textNum)
        {
            return textNum.IndexOf(decimalSep());
        }

        //------------------------------------------------------------
        private static bool IsBackOrDeleteKey(char character)
        {
            // 0x08 is KEYBACK
            // 0x7F is KEYDELETE
			return '\x08' == character || '\x7F' == character;
        }

        //------------------------------------------------------------
        private static bool IsMinusSign(char character)
        {
            return '-' == character;
        }
        // -------------------------------------
        private static bool IsDecimalSep(char character)
        {
            return character == decimalSep();
        }

		/// <summary>
		/// Taken from the home currency on each call, so it follows a change of currency settings.
		/// </summary>
		public static char decimalSep()
		{
			return Sage50UIControlSupport.Instance.GetHomeCurrency().DecSep;
		}
	}
}
