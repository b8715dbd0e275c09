/*
 * Formats a TimeSpan from a pattern in which runs of d, h, m and s stand for days, hours, minutes
 * and seconds, and every other character is copied as literal text. GetFormat hands this object
 * out as the ICustomFormatter, so composite formatting with this provider reaches Format. Format
 * first scans the pattern once, writing a single placeholder letter per unit and counting each
 * run's length. It then swaps each placeholder for the zero-padded number from FormatInt.
 */
using System;
using System.Text;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	//============================================================
	// SageTimeSpanFormatProvider
	//============================================================
	/// <summary>
	/// An IFormatProvider and ICustomFormatter for formatting and
	/// parsing TimeSpan.
	/// </summary>
	//------------------------------------------------------------
	public class SageTimeSpanFormatProvider : IFormatProvider, ICustomFormatter, ICloneable
	{
		/// <summary>
		/// Format has no case for these separators, so they are copied into the output as plain
		/// literal text.
		/// </summary>
		public const char TimeSeparator = ':';
		public const char DaySeparator = '.'; //By Design, individual field must be unique characters
		public const char DaySpecifier = 'd';
		public const char HourSpecifier = 'h';
		public const char MinuteSpecifier = 'm';
		public const char SecondSpecifier = 's';

		#region IFormatProvider Members

		/// <summary>
		/// Only a request for ICustomFormatter gets this instance; any other type gets null, so
		/// other formatting falls back to the caller's defaults.
		/// </summary>
		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
			{
				return this;
			}

			return null;
		}

		#endregion

        #region ICustomFormatter Members

        //---------------------------------------------------------------
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // With no pattern, the argument is formatted in its own default way, and it need not
            // be a TimeSpan.
            if (format == null)
            {
                if (arg is IFormattable)
                {
                    return ((IFormattable)arg).ToString(format, formatProvider);
                }
                else
                {
                    return arg.ToString();
                }
            }

            // Once a pattern is given, only a boxed TimeSpan is accepted.
            if (!(arg is TimeSpan))
            {
                throw new ArgumentException("TimeSpan Expected", "arg");
            }

            TimeSpan value = (TimeSpan)arg;
            StringBuilder targetString = new StringBuilder();

            // An Exists flag means that unit's run has ended and may not appear again; a first
            // flag means its placeholder has been written; each Len counts the run's characters
            // for zero padding.
            bool daySpecifierExists = false;
            bool hourSpecifierExists = false;
            bool minuteSpecifierExists = false;
            bool secondSpecifierExists = false;
            bool firstDay = false;
            bool firstHour = false;
            bool firstMinute = false;
            bool firstSecond = false;
            int  dayLen = 0;
            int hourLen = 0;
            int minuteLen = 0;
            int secondLen = 0;

            char previous = ' ';
            int i;
            for (i = 0; i < format.Length; i++)
            {
                // When the character before this one was a specifier and this one differs, that
                // specifier's run is closed. So "hh:mm" is fine, but "h:h" throws on the second h.
                switch (previous)
                {
                    case DaySpecifier:
                    case HourSpecifier:
                    case MinuteSpecifier:
                    case SecondSpecifier:
                        if (previous != format[i])
                        {
                            hourSpecifierExists = (hourSpecifierExists == true || previous == HourSpecifier);
                            minuteSpecifierExists = (minuteSpecifierExists == true || previous == MinuteSpecifier);
                            secondSpecifierExists = (secondSpecifierExists == true || previous == SecondSpecifier);
                            daySpecifierExists = (daySpecifierExists == true || previous == DaySpecifier);
                        }
                        break;
                    default:
                        break;
                }

                switch (format[i])
                {
                    case HourSpecifier:
                        if (hourSpecifierExists)
                        {
                            throw new ArgumentException("unexpected format specifier", "format");
                        }
                        else
                        {
                            // Only the first letter of a run is kept as the placeholder, so "hhh"
                            // leaves one h with hourLen 3.
                            if (!firstHour)
                            {
                                targetString.Append(format[i]);
                                firstHour = true;
                            }
                            hourLen++;
                        }
                        break;
                    case MinuteSpecifier:
                        if (minuteSpecifierExists)
                        {
                            throw new ArgumentException("unexpected format specifier", "format");
                        }
                        else
                        {
                            if (!firstMinute)
                            {
                                targetString.Append(format[i]);
                                firstMinute = true;
                            }
                            minuteLen++;
                        }
                        break;
                    case SecondSpecifier:
                        if (secondSpecifierExists)
                        {
                            throw new ArgumentException("unexpected format specifier", "format");
                        }
                        else
                        {
                            if (!firstSecond)
                            {
                                targetString.Append(format[i]);
                                firstSecond = true;
                            }
                            secondLen++;
                        }
                        break;
                    case DaySpecifier:
                        if (daySpecifierExists)
                        {
                            throw new ArgumentException("unexpected format specifier", "format");
                        }
                        else
                        {
                            if (!firstDay)
                            {
                                targetString.Append(format[i]);
                                firstDay = true;
                            }
                            dayLen++;
                        }
                        break;
                    default:
                        // Any character that is not d, h, m or s is literal, so a specifier letter
                        // can never end up in the output as literal text.
                        targetString.Append(format[i]);
                        break;
                }
                previous = format[i];
            }

            // Each placeholder appears at most once, and the digits that replace it contain no
            // specifier letters, so later Replace calls cannot hit earlier output.
            targetString.Replace(DaySpecifier.ToString(), FormatInt(value.Days, dayLen));
            // Without a day field, whole days fold into the hours. For 1.02:05:00 with "hh:mm",
            // the hours are 24 + 2 = 26 and the minutes are 5, giving "26:05".
            targetString.Replace(HourSpecifier.ToString(), FormatInt(firstDay ? value.Hours : (value.Days * 24) + value.Hours, hourLen));
            targetString.Replace(MinuteSpecifier.ToString(), FormatInt(firstHour ? value.Minutes : (value.Hours * 60) + value.Minutes, minuteLen));
            targetString.Replace(SecondSpecifier.ToString(), FormatInt(firstMinute ? value.Seconds : (value.Minutes * 60) + value.Seconds, secondLen));
            return targetString.ToString();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The class holds only constants, so a memberwise copy is simply a new instance.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
        #region Utilities

        //---------------------------------------------------------------
        private string FormatInt(int value, int minimumChar)
        {
            // Pads on the left with zeros up to the run length and never truncates. For example, 5
            // with length 2 gives "05", and 26 with length 1 stays "26".
            StringBuilder sb = new StringBuilder();
            sb.Append(value.ToString());
            while (sb.Length < minimumChar)
            {
                sb.Insert(0, "0");
            }
            return sb.ToString();
        }

        #endregion
    }

}
