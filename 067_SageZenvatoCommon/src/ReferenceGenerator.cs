namespace Sage.Zenvato.Common
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Extension of strings
	/// </summary>
	public static class ReferenceGenerator
	{
		/// <summary>
		/// Increment last string of text and prefix or suffix of reference number
		/// </summary>
		/// <param name="value">Reference number string</param>
		/// <param name="MaxLength">Reference number MAX length</param>
		/// <returns>String value of Reference number string</returns>
		public static string TextIncrement(this string value, int MaxLength)
		{
			// If string is null or empty, return string.
			if (string.IsNullOrEmpty(value))
				return value;

			// Get end number position
			int index = value.Length - 1;
			// Scans back for the rightmost digit. Index 0 means no digit appears after the first
			// character.
			for (; index > 0; --index)
			{
				// Can't use (!Char.IsNumber) because current implimentation doesn't allow decimal value to use as last number.
				if (Char.IsDigit(value.ToCharArray()[index]))
					break;
			}

			// If index = 0  then reference text is not end by numbers
			// Add one prefix or suffix to text number for next generate reference number
			if (index == 0)
			{
				// if (Reference Number = number only) then Must generate next number and add to Reference Number
				if (Char.IsDigit(value.ToCharArray()[0]))
				{
					// Here only the first character is a digit, and it is the one incremented. "9"
					// gives "10" when MaxLength is at least 2.
					value = value.StringIncrement(0, MaxLength);
					return value;
				}
				else
				{
					if (value.Length < MaxLength)
					{
						// A text reference with no digits gains a "1". With MaxLength 5, "ABC"
						// becomes "ABC1" and "ABCDE" becomes "ABCD1".
						value += "1";
					}
					else
					{
						value = value.Substring(0, MaxLength);
						ReplaceChartAt(ref value, '1', MaxLength - 1);
					}
					return value;
				}
			}

			// Find number format position
			int strStartNum = index;
			// strStartNum ends at the first digit of the trailing run. For "INV099" it is 3, so
			// two positions are counted ahead of the last one.
			for (; strStartNum > 0; --strStartNum)
			{
				// Can't use (!Char.IsNumber) because current implimentation doesn't allow decimal value to use as last number.
				if (!Char.IsDigit(value.ToCharArray()[strStartNum - 1]))
					break;
			}

			// To avoid wrong format string 
			// Example: (number string format = 09), if change format from 9 to 0 then the number format string will be wrong.
			bool IsAllTextIncrement = false;
			int IsAheadOfStringIncreament = index - strStartNum;
			// At full length a carry cannot grow the string. Trailing 9s therefore borrow the
			// character before them, so "AB99" with MaxLength 4 becomes "A100".
			if (value.ToCharArray().Length >= MaxLength)
			{
				// Solved (number string format = 09), if change format from 9 to 0 then the number format string will be wrong.
				bool IsUpperChanged = true;
				int index2 = index;
				IsAheadOfStringIncreament = 0;
				while (Char.IsDigit(value.ToCharArray()[index2]))
				{
					IsAheadOfStringIncreament += 1;
					index2 -= 1;
					if (value.ToCharArray()[index2 + 1] != '9')
					{
						IsUpperChanged = false;
						break;
					}
					if (index2 == 0)
					{
						if (value.ToCharArray()[0] == '9')
						{
							IsUpperChanged = false;
							IsAllTextIncrement = true;
						}
						else if (Char.IsDigit(value.ToCharArray()[0]))
							IsUpperChanged = false;
						break;
					}
				}
				if (IsUpperChanged)
					ReplaceChartAt(ref value, '0', index2);
				strStartNum = index2;
			}
			if (IsAllTextIncrement)
			{
				// When every character is a 9 at full length, the result wraps to zeros ending in
				// "1". "999" with MaxLength 3 gives "001".
				value = string.Empty;
				for (int k = 0; k < MaxLength; k++)
				{
					ReplaceChartAt(ref value, '0', k);
				}
				ReplaceChartAt(ref value, '1', MaxLength - 1);
			}
			else
			{
				// Only the trailing digit run, plus any borrowed character, is incremented.
				// "INV099" becomes "INV100".
				value = value.Substring(0, strStartNum) + value.Substring(strStartNum, value.Length - strStartNum).StringIncrement(IsAheadOfStringIncreament, MaxLength);
			}
			return value;
		}

		/// <summary>
		/// Increment ending number of String by 1. Returns value like XYZ123(0-1) to XYZ124(0-2).
		/// It do not increment to XYZ123(0-2) if you provide all parameters correct item.
		/// </summary>
		/// <param name="value">Value to Increment.</param>
		/// <param name="EndNum">Length of last numeral portion of string to increment including 0s.</param>
		/// <param name="HIGH_VALUE">Default length as per standard.</param>
		/// <returns>String value of Reference number string</returns>
		public static string StringIncrement(this string value, int EndNum, int HIGH_VALUE)
		{
			int length = EndNum;
			bool didInsert = false;

			do
			{
				// Carries leftward from position EndNum. A "9" becomes "0" and the loop moves one
				// place left, and the loop stops at the first character that could be raised.
				if (value.ToCharArray()[length] >= '9')
				{
					ReplaceChartAt(ref value, '0', length);
					didInsert = false;
				}
				else
				{
					int increment = CharToInt(value.ToCharArray()[length]) + 1;
					char result = Char.Parse(increment.ToString());

					ReplaceChartAt(ref value, result, length);
					didInsert = true;
				}
				length -= 1;
			} while (!didInsert && length >= 0);

			// If the carry runs past the front, a "1" is prepended only while under HIGH_VALUE. So
			// "99" gives "100", or stays "00" at the limit.
			if (!didInsert && value.Length < HIGH_VALUE)  // leave it alone
			{
				value = value.Insert(0, "1");
			}

			return value;
		}

		/// <summary>
		/// Convert and Return char to int
		/// </summary>
		/// <param name="cht">cht</param>
		/// <returns>int</returns>
		private static int CharToInt(char cht)
		{
			int result = 0;
			if (Char.IsDigit(cht))
				result = int.Parse(cht.ToString());
			return result;
		}

		/// <summary>
		/// pass a string value by ref, a character to replace, and position of that character.
		/// replaces the character at the specified position.
		/// </summary>
		/// <param name="value">value</param>
		/// <param name="cht">cht</param>
		/// <param name="pos">pos</param>
		private static void ReplaceChartAt(ref string value, char cht, int pos)
		{
			// A position equal to the length appends the character, which lets the zero-filling
			// loop build a string up from empty.
			if (pos >= 0)
			{
				// Impliment this if condition to avoid argument out of range exception.
				if (pos < value.Length)
				{
					value = value.Remove(pos, 1);
				}
				value = value.Insert(pos, cht.ToString());
			}
		}  
	}
}
