using System;
using System.Globalization;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for UInt16 data types.
  /// </summary>
  public class SageUInt16Parser : ISageNumericParser<UInt16>
  {
    /// <summary>
    /// Parse text into an UInt16 value with the specified number styles.
    /// </summary>
    /// <param name="text">The string to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <returns>Returns an UInt16 with the value of the text specified.</returns>
    public UInt16? Parse(string text, NumberStyles numberStyles
                        , IFormatProvider formatInfo)
    {
      // Throws on null, malformed text, or any negative or above-65535 value.
      return UInt16.Parse(text, numberStyles, formatInfo);
    }
    
    /// <summary>
    /// Try to parse text into an UInt16 value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="numberStyles">The number styles used during the parsing operation.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, NumberStyles numberStyles
                         , IFormatProvider formatInfo, out UInt16? value)
    {
      value = null;
      UInt16 returnValue = 0;
      // Negative input such as "-1" returns false here rather than throwing.
      bool result = UInt16.TryParse(text, numberStyles, formatInfo, out returnValue);
      if ( result )
        value = returnValue;
      return result;
    }

    #region ISageParser<UInt16> Members

    public UInt16? Parse(string text, IFormatProvider formatInfo)
    {
      // Any allows a leading sign, but only "-0" survives for unsigned types.
      NumberStyles numberStyles = NumberStyles.Any;
      return this.Parse(text, numberStyles, formatInfo);
    }

    public bool TryParse(string text, IFormatProvider formatInfo, out UInt16? value)
    {
      NumberStyles numberStyles = NumberStyles.Any;
      return this.TryParse(text, numberStyles, formatInfo, out value);
    }

    /// <summary>
    /// Format the UInt16 value into a string.
    /// </summary>
    /// <param name="formatSpecifier">The format specifier.</param>
    /// <param name="value">The value to format.</param>
    /// <param name="formatInfo">The formatting information.</param>
    /// <returns>A formatted string.</returns>
    public string Format(string formatSpecifier, UInt16? value, IFormatProvider formatInfo)
    {
      // A null value formats as an empty string, so a cleared field shows blank.
      string result = "";
      if ( value != null )
        result = value.Value.ToString( formatSpecifier, formatInfo );
      return result;
    }
    #endregion
  }
}
