using System;
using System.Globalization;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for Int16 data types.
  /// </summary>
  public class SageInt16Parser : ISageNumericParser<Int16>
  {
    /// <summary>
    /// Parse text into an Int16 value with the specified number styles.
    /// </summary>
    /// <param name="text">The string to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <returns>Returns an Int16 with the value of the text specified.</returns>
    public Int16? Parse(string text, NumberStyles numberStyles
                        , IFormatProvider formatInfo)
    {
      // Throws on null, malformed text or values outside -32768..32767.
      return Int16.Parse(text, numberStyles, formatInfo);
    }

    /// <summary>
    /// Try to parse text into an Int16 value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, NumberStyles numberStyles
                         , IFormatProvider formatInfo, out Int16? value)
    {
      value = null;
      Int16 returnValue = 0;
      // Out-of-range input such as "40000" returns false rather than wrapping.
      bool result = Int16.TryParse(text, numberStyles, formatInfo, out returnValue);
      if (result)
        value = returnValue;
      return result;
    }

    #region ISageParser<Int16> Members

    public Int16? Parse(string text, IFormatProvider formatInfo)
    {
      // Any permits a decimal point, but only a zero fraction parses, e.g. "12.00" gives 12 and
      // "12.5" fails.
      NumberStyles numberStyles = NumberStyles.Any;
      return this.Parse(text, numberStyles, formatInfo);
    }

    public bool TryParse(string text, IFormatProvider formatInfo, out Int16? value)
    {
      NumberStyles numberStyles = NumberStyles.Any;
      return this.TryParse(text, numberStyles, formatInfo, out value);
    }

    /// <summary>
    /// Format the Int16 value into a string.
    /// </summary>
    /// <param name="formatSpecifier">The format specifier.</param>
    /// <param name="value">The value to format.</param>
    /// <param name="formatInfo">The formatting information.</param>
    /// <returns>A formatted string.</returns>
    public string Format(string formatSpecifier, Int16? value, IFormatProvider formatInfo)
    {
      // A null value formats as an empty string, so a cleared field shows blank.
      string result = "";
      if (value != null)
        result = value.Value.ToString(formatSpecifier, formatInfo);
      return result;
    }
    #endregion
  }
}
