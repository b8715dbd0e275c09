/*
 * Turns text into a nullable TimeSpan and back for the Sage input controls. With a
 * SageTimeSpanFormatProvider it accepts "h", "h:m", "h:m:s" or decimal hours "h.f", and throws
 * FormatException otherwise. With any other provider it falls back to TimeSpan.Parse. TryParse
 * wraps Parse and reports failure instead of throwing, and Format hands the value to the
 * provider's custom formatter if it has one.
 */
using System;
using System.Globalization;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    public class ZenvatoTimeSpanParser : ISageParser<TimeSpan>
    {
        #region Methods

        /// <summary>
        /// An empty section counts as 0, so ":30" gives 0 hours 30 minutes. Non-numeric text makes
        /// int.Parse throw.
        /// </summary>
        protected int ParseTimeSpanSection(string strTimeSection)
        {
            int sectionValue = 0;
            if (!string.IsNullOrEmpty(strTimeSection))
            {
                sectionValue = int.Parse(strTimeSection);
            }

            return sectionValue;
        }

        /// <summary>
        /// Parses the supplied string into a TimeSpan object, returns NULL if the supplied text is empty.
        /// </summary>
        public TimeSpan? Parse(string text, IFormatProvider formatInfo)
        {
            TimeSpan? timeSpanVal;
            timeSpanVal = null;
            if (text.Length > 0)
            {
                if (formatInfo is SageTimeSpanFormatProvider)
                {
                    int hours = 0;
                    int minutes = 0;
                    int seconds = 0;
                    bool parseSucess = true;
                    string[] timeArray = text.Split(':');
                    if (timeArray.Length == 1)
                    {
                        // Decimal hours: the fraction becomes whole minutes, so "1.5" gives 1:30
                        // and "1.25" gives 1:15. The fraction is read with the invariant culture's
                        // decimal separator.
                        timeArray = text.Split('.');
                        if (timeArray.Length == 2)
                        {
                            // Convert.ToInt16 rounds to the nearest minute. Example: "2.1" gives
                            // 0.1 × 60 = 6, so 2:06.
                            timeArray[1] = String.Format("{0}", Convert.ToInt16(Convert.ToDouble("0." + timeArray[1], CultureInfo.InvariantCulture) * 60));
                        }
                        else
                        {
                            if (timeArray.Length > 2)
                            {
                                // Example: "1.2.3" splits into three parts and is rejected.
                                parseSucess = false;
                            }
                        }
                    }
                    else
                    {
                        if (timeArray.Length > 1)
                        {
                            // With colons present, any dot is rejected. Example: "1:30.5" fails.
                            parseSucess = !text.Contains('.'.ToString());
                        }
                    }

                    if (parseSucess)
                    {
                        switch (timeArray.Length)
                        {
                            case 1:
                                hours = ParseTimeSpanSection(timeArray[0]);
                                break;
                            case 2:
                                hours = ParseTimeSpanSection(timeArray[0]);
                                minutes = ParseTimeSpanSection(timeArray[1]);
                                break;
                            case 3:
                                hours = ParseTimeSpanSection(timeArray[0]);
                                minutes = ParseTimeSpanSection(timeArray[1]);
                                seconds = ParseTimeSpanSection(timeArray[2]);
                                break;
                            // More than three colon-separated parts, e.g. "1:2:3:4", fail.
                            default:
                                parseSucess = false;
                                break;
                        }
                    }

                    if (!parseSucess)
                    {
                        throw new FormatException("unable to parse data");
                    }

                    // The TimeSpan constructor normalises overflowing parts. Example: "0:90" gives
                    // 1:30:00, while values beyond TimeSpan's range throw
                    // ArgumentOutOfRangeException.
                    timeSpanVal = new TimeSpan(hours, minutes, seconds);
                }
                else
                {
                    // This branch ignores formatInfo and uses TimeSpan.Parse's own rules.
                    timeSpanVal = TimeSpan.Parse(text);
                }
            }

            return timeSpanVal;
        }

        /// <summary>
        /// Trys to parse the supplied string
        /// </summary>
        public bool TryParse(string text, IFormatProvider formatInfo, out TimeSpan? value)
        {
            bool parseSucessful = false;
            value = null;
            // Empty or null text counts as success with a null value, which matches Parse
            // returning null for empty text.
            if (text == null || text.Length == 0)
            {
                parseSucessful = true;
            }
            else
            {
                if (formatInfo is SageTimeSpanFormatProvider)
                {
                    try
                    {
                        value = Parse(text, formatInfo);
                        parseSucessful = true;
                    }
                    catch
                    {
                        parseSucessful = false;
                    }
                }
                else
                {
                    TimeSpan val;
                    // Like the fallback in Parse, this branch ignores formatInfo.
                    parseSucessful = TimeSpan.TryParse(text, out val);
                    if (parseSucessful)
                    {
                        value = val;
                    }
                }
            }
            return parseSucessful;
        }

        /// <summary>
        /// Formats the supplied value into a string
        /// </summary>
        public string Format(string formatSpecifier, TimeSpan? value, IFormatProvider formatInfo)
        {
            string strFormattedValue = String.Empty;

            // A null value formats as an empty string.
            if (value != null)
            {
                // If the provider supplies no ICustomFormatter, the specifier is ignored and
                // TimeSpan's default string is used.
                var formatter = formatInfo.GetFormat(typeof(System.ICustomFormatter)) as System.ICustomFormatter;
                if (formatter != null)
                {
                    strFormattedValue = formatter.Format(formatSpecifier, value.Value, formatInfo);
                }
                else
                {
                    strFormattedValue = value.Value.ToString();
                }
            }

            return strFormattedValue;
        }
        #endregion
    }
}
