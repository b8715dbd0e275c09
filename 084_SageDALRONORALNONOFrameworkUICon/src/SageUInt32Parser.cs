using System;
using System.Globalization;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for UInt32 data types.
  /// </summary>
  public class SageUInt32Parser : ISageNumericParser<UInt32>
  {
    /// <summary>
    /// Parse text into an UInt32 value with the specified number styles.
    /// </summary>
    /// <param name="text">The string to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <returns>Returns an UInt32 with the value of the text specified.</returns>
    public UInt32? Parse(string text, NumberStyles numberStyles
                         , IFormatProvider formatInfo)
    {
      // Throws on null, malformed text, or negative or out-of-range values.
      return UInt32.Parse(text, numberStyles, formatInfo);
    }

    /// <summary>
    /// Try to parse text into an UInt32 value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, NumberStyles numberStyles
                         , IFormatProvider formatInfo, out UInt32? value)
    {
      value = null;
      UInt32 returnValue = 0;
      // Negative input returns false here rather than throwing.
      bool result = UInt32.TryParse(text, numberStyles, formatInfo, out returnValue);
      if (result)
        value = returnValue;
      return result;
    }

    #region ISageParser<UInt32> Members
    public UInt32? Parse(string text, IFormatProvider formatInfo)
    {
      // Any accepts separators, so "1,000" parses as 1000 when the culture's group separator is a
      // comma.
      NumberStyles numberStyles = NumberStyles.Any;
      return this.Parse(text, numberStyles, formatInfo);
    }

    public bool TryParse(string text, IFormatProvider formatInfo, out UInt32? value)
    {
      NumberStyles numberStyles = NumberStyles.Any;
      return this.TryParse(text, numberStyles, formatInfo, out value);
    }

    /// <summary>
    /// Format the UInt32 value into a string.
    /// </summary>
    /// <param name="formatSpecifier">The format specifier.</param>
    /// <param name="value">The value to format.</param>
    /// <param name="formatInfo">The formatting information.</param>
    /// <returns>A formatted string.</returns>
    public string Format(string formatSpecifier, UInt32? value, IFormatProvider formatInfo)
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
