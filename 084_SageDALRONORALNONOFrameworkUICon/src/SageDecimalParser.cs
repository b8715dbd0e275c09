using System;
using System.Globalization;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for Decimal data types.
  /// </summary>
  public class SageDecimalParser : ISageNumericParser<decimal>
  {
    /// <summary>
    /// Parse text into a Decimal value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <returns>Nullable of decimal with the value of the parsed text.</returns>
    public decimal? Parse(string text, IFormatProvider formatInfo)
    {
      // NumberStyles.Any accepts signs, thousands separators, a decimal point, exponents, currency
      // symbols and parentheses for negatives.
      NumberStyles numberStyles = NumberStyles.Any;
      return this.Parse(text, numberStyles, formatInfo);
    }

    /// <summary>
    /// Try to parse text into a Decimal value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, IFormatProvider formatInfo, out decimal? value)
    {
      NumberStyles numberStyles = NumberStyles.Any;
      return this.TryParse(text, numberStyles, formatInfo, out value);
    }

    /// <summary>
    /// Format the Decimal value with the specified format.
    /// </summary>
    /// <param name="formatSpecifier">The format specifier.</param>
    /// <param name="value">The value to format.</param>
    /// <param name="formatInfo">The formatting information.</param>
    /// <returns>A formatted string containing the value to format.</returns>
    public string Format(string formatSpecifier, decimal? value, IFormatProvider formatInfo)
    {
      string result = string.Empty;
      if (value != null)
        result = value.Value.ToString(formatSpecifier, formatInfo);
      return result;
    }

    #region ISageNumericParser<decimal> Members
    /// <summary>
    /// Parse text into a Decimal value with the specified number styles.
    /// </summary>
    /// <param name="text">The string to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <returns>Returns a decimal with the value of the text specified.</returns>
    public decimal? Parse(string text, NumberStyles numberStyles
                         , IFormatProvider formatInfo)
    {
      // decimal.Parse throws on null, empty or malformed text and on values out of range; nothing
      // here converts empty text to null.
      return decimal.Parse(text, numberStyles, formatInfo);
    }

    /// <summary>
    /// Try to parse text into a Decimal value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, NumberStyles numberStyles, IFormatProvider formatInfo, out decimal? value)
    {
      // The out value stays null on any failure, so the caller never sees the zero TryParse leaves
      // behind.
      value = null;
      decimal returnValue = default(decimal);
      // Empty text fails here and returns false, unlike the date and time parsers, which accept
      // empty text as null.
      bool result = decimal.TryParse(text, numberStyles, formatInfo, out returnValue);
      if (result)
        value = returnValue;
      return result;
    }
    #endregion
  }
}
