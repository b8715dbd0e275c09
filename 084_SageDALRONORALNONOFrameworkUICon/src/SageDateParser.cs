using System;
using System.Text;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for DateTime data types.
  /// </summary>
  public class SageDateParser : ISageParser<DateTime>
  {
    #region ISageParser<DateTime> Members

    // usage: parse("15/12/09", CultureInfo.CurrentCulture.DateTimeFormat);
    /// <summary>
    /// Parse text into the specified DateTime format.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <returns>Nullable of DateTime with the value of the parsed text.  If the input text had zero length or did not parse
    /// correctly the Nullable object will be null.</returns>
    public DateTime? Parse( string text, IFormatProvider formatInfo )
    {
      DateTime? result = null;
      // Throws NullReferenceException on null text, unlike TryParse, which treats null as empty.
      if ( text.Length > 0 )
      {
        // Parse throws FormatException on bad text; callers that must not throw use TryParse.
        result = DateTime.Parse(InsertSeparators(text), formatInfo, System.Globalization.DateTimeStyles.AllowWhiteSpaces );
      }
      return result;
    }
    
    /// <summary>
    /// Try to parse text into the specified DateTime format.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, IFormatProvider formatInfo, out DateTime? value)
    {
      bool result = false;
      value = null;
      // Null or empty input counts as a successful parse with a null value, so a blank field
      // clears the date.
      if ( (text == null) || ( text.Length == 0 ) )
        result = true;
      else
      {
        DateTime aValue;
        result = DateTime.TryParse(InsertSeparators(text), formatInfo, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out aValue );
        if ( result )
          value = aValue;
      }
      return result;
    }

    /// <summary>
    /// Format the DateTime value with the specified format.
    /// </summary>
    /// <param name="formatSpecifier">The format specifier.</param>
    /// <param name="value">The value to format.</param>
    /// <param name="formatInfo">The formatting information.</param>
    /// <returns>A formatted string containing the value to format.</returns>
    public string Format(string formatSpecifier, DateTime? value, IFormatProvider formatInfo)
    {
      string result = string.Empty;
      if ( value != null )
        result = value.Value.ToString( formatSpecifier, formatInfo );
      return result;
    }

    // <summary>
    /// Reverse-Insert any separators before parsing.
    /// </summary>
    /// <param name="value">The string to parse.</param>
    /// <returns>The modified string with any separators included.</returns>
    private string InsertSeparators( string value )
    {
      StringBuilder result = new StringBuilder(value);
      bool parsingIsNumeric = false;
      int valLength = value.Length;
      // The loop stops at the first non-digit, so parsingIsNumeric ends up true whenever any
      // character is not a digit.
      for ( int ii = 0; ((!parsingIsNumeric) && (ii < valLength) ); ii++ )
      {
        parsingIsNumeric = !char.IsDigit( value, ii );
      }
      // Only all-digit input is split, e.g. "151209" becomes "15 12 09" and "1512" becomes "15
      // 12"; text of three digits or fewer is left as typed.
      if ( !parsingIsNumeric )
      {
        if ( result.Length >= 4 )
          result.Insert(2, " ");
        // The length check runs after the first insert, so input of six or more digits gets its
        // second space at index 5.
        if ( result.Length >= 7 )
          result.Insert(5, " ");
      }
      return result.ToString();
    }
    #endregion
  }
}
