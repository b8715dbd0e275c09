using System;
using System.Text;
using System.Globalization;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for DateTime data types.
  /// </summary>
  public class SageTimeParser : ISageParser<DateTime>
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
    public DateTime? Parse(string text, IFormatProvider formatInfo)
    {
      DateTime? result = null;
      // Throws NullReferenceException on null text; TryParse handles null as empty.
      if (text.Length > 0)
      {
        // The check runs before the separators are added, so date-like input fails early with
        // ArgumentException instead of parsing as a date.
        ValidateForTimeParse(text, formatInfo);
        result = DateTime.Parse(InsertSeparators(text, formatInfo), formatInfo, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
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
      if ((text == null) || (text.Length == 0))
        result = true;
      else
      {
        try
        {
          ValidateForTimeParse(text, formatInfo);
          DateTime aValue;
          // ValidateForTimeParse throws rather than returning false, hence the catch that turns it
          // into a false result.
          result = DateTime.TryParse(InsertSeparators(text, formatInfo), formatInfo, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out aValue);
          if (result)
            value = aValue;
        }
        catch
        {
          result = false;
        }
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
      if (value != null)
        result = value.Value.ToString(formatSpecifier, formatInfo);
      return result;
    }

    // <summary>
    /// Reverse-Insert any separators before parsing.
    /// </summary>
    /// <param name="value">The string to parse.</param>
    /// <returns>The modified string with any separators included.</returns>
    private string InsertSeparators(string value, IFormatProvider formatInfo)
    {
      StringBuilder result = new StringBuilder(value);
      bool parsingIsNumeric = false;
      int valLength = value.Length;
      for (int ii = 0; ((!parsingIsNumeric) && (ii < valLength)); ii++)
      {
        parsingIsNumeric = !char.IsDigit(value, ii);
      }
      // Only one or two digits get a time separator and "00" appended, e.g. "9" becomes "9:00"
      // under a colon separator; longer digit strings pass unchanged.
      if ((!parsingIsNumeric) && (result.Length <= 2))
      {
        DateTimeFormatInfo date = formatInfo as DateTimeFormatInfo;
        // With a provider other than DateTimeFormatInfo no separator is appended, and a bare hour
        // goes to DateTime parsing as is.
        if (date != null)
        {
          result.Append(date.TimeSeparator);
          result.Append("00");
        }
      }
      return result.ToString();
    }

    private void ValidateForTimeParse(string value, IFormatProvider formatInfo)
    {
      DateTimeFormatInfo date = formatInfo as DateTimeFormatInfo;

      // Any occurrence of the culture's date separator rejects the entry; other providers skip
      // this check.
      if ((date != null) && value.Contains(date.DateSeparator))
      {
        throw new ArgumentException("Date Entry Not allowed");
      }
    }
    #endregion
  }
}
