using System;
using System.Globalization;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// A parser class for TimeSpan data types.
  /// </summary>
  public class SageTimeSpanParser : ISageParser<TimeSpan>
  {
    /// <summary>
    /// Converts Project time element string format
    /// </summary>
    /// <param name="strTimeSection"> hours / minutes / seconds / milliseconds as a string</param>
    /// <returns></returns>
    protected int ParseTimeSpanSection(string strTimeSection)
    {
      int intReturn = 0;
      if (!string.IsNullOrEmpty(strTimeSection))
      {
        // Throws FormatException on non-digit text; empty sections count as zero.
        intReturn = int.Parse(strTimeSection);
      }
      return intReturn;
    }

    #region ISageParser<TimeSpan> Members

    /// <summary>
    /// Parse text into the specified TimeSpan format.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <returns>Nullable of TimeSpan with the value of the parsed text.  If the input text had zero length or did not parse
    /// correctly the Nullable object will be null.</returns>
    public virtual TimeSpan? Parse(string text, IFormatProvider formatInfo)
    {
      TimeSpan? result = null;
      if (text.Length > 0)
      {
        // Without the custom provider the framework's invariant TimeSpan format is used and
        // formatInfo is ignored.
        if (!(formatInfo is SageTimeSpanFormatProvider))
        {
          result = TimeSpan.Parse(text); // invoke the standard parser
        }
        else
        {
          int somePlace = -1;
          int hours = 0;
          int minutes = 0;
          int seconds = 0;
          int milliseconds = 0;
          int numberOfDays = 0;
          // The dot splits the input: two dots means hours.minutes:seconds.milliseconds, and one
          // dot is read by where the colon falls.
          string[] days = text.Split('.');

          if (days.Length == 3)
          {
            // With two dots, the middle part holds the colon-separated minutes, seconds and days.
            hours = this.ParseTimeSpanSection(days[0]);
            somePlace = 1;
            milliseconds = this.ParseTimeSpanSection(days[2]);
          }
          else if (days.Length == 2)
          {
            if (days[0].Contains(':'.ToString()))
            {
              // Unlike the other branches, int.Parse throws on an empty part, so "5:30." fails.
              milliseconds = int.Parse(days[1]);
              somePlace = 0;
            }
            else if (days[1].Contains(':'.ToString()))
            {
              hours = int.Parse(days[0]);
              somePlace = 1;
            }
            else
            {
              // A dot with no colon is read as a decimal fraction turned into seconds, e.g. "5.5"
              // becomes "5:30", which then gives 5 minutes 30 seconds.
              days[0] = string.Format("{0}:{1}", days[0], Convert.ToInt16(Convert.ToDouble("0." + days[1], CultureInfo.InvariantCulture) * 60));
              somePlace = 0;
            }
          }
          else if (days.Length == 1)
          {
            somePlace = 0;
          }
          else
          {
            throw new FormatException("unable to parse data");
          }

          if (somePlace > -1)
          {
            // Parts map left to right onto minutes, seconds, then days, which is the reverse of
            // the constructor's argument order.
            string[] time = days[somePlace].Split(':');

            switch (time.Length)
            {
              case 1:
                minutes = this.ParseTimeSpanSection(time[0]);
                break;
              case 2:
                minutes = this.ParseTimeSpanSection(time[0]);
                seconds = this.ParseTimeSpanSection(time[1]);
                break;
              case 3:
                minutes = this.ParseTimeSpanSection(time[0]);
                seconds = this.ParseTimeSpanSection(time[1]);
                numberOfDays = this.ParseTimeSpanSection(time[2]);
                break;
              default:
                throw new FormatException("unable to parse data");
            }
          }
          else
          {
            throw new FormatException("unable to parse data");
          }


          // The five-argument constructor takes days, hours, minutes, seconds, milliseconds, so
          // these names land in other fields, e.g. "1:30" gives 0 days, 1 hour, 30 minutes.
          result = new TimeSpan(hours, minutes, seconds, numberOfDays, milliseconds);
        }
      }
      return result;
    }

    /// <summary>
    /// Try to parse text into the specified TimeSpan format.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    /// <param name="formatInfo">The format information.</param>
    /// <param name="value">If parsing is succesful, this will hold a reference to the parsed value, otherwise null.</param>
    /// <returns>True if parsing succesful, false otherwise.</returns>
    public bool TryParse(string text, IFormatProvider formatInfo, out TimeSpan? value)
    {
      bool result = false;
      value = null;
      // Null or empty is a successful parse with a null value, clearing the field.
      if ((text == null) || (text.Length == 0))
        result = true;
      else if (!(formatInfo is SageTimeSpanFormatProvider))
      {
        TimeSpan aValue;
        result = TimeSpan.TryParse(text, out aValue);
        if (result)
          value = aValue;
      }
      else
      {
        try
        {
          // Parse signals failure only by throwing, so any exception becomes false with value
          // still null.
          value = Parse(text, formatInfo);
          result = true;
        }
        catch
        {
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Format the TimeSpan value with the specified format.
    /// </summary>
    /// <param name="formatSpecifier">The format specifier.</param>
    /// <param name="value">The value to format.</param>
    /// <param name="formatInfo">The formatting information.</param>
    /// <returns>A formatted string containing the value to format.</returns>
    public string Format(string formatSpecifier, TimeSpan? value, IFormatProvider formatInfo)
    {
      string result = string.Empty;
      if (value != null)
      {
        // Providers without an ICustomFormatter fall back to the default TimeSpan text and ignore
        // formatSpecifier; formatInfo must not be null.
        ICustomFormatter formatter = formatInfo.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
        if (formatter != null)
          result = formatter.Format(formatSpecifier, value.Value, formatInfo);
        else
          result = value.Value.ToString();
      }
      return result;
    }
    #endregion
  }
}
