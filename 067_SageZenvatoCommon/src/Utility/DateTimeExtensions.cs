using System;

namespace Sage.Zenvato.Common.Utility
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Drops the fractional seconds of the provided datetime
        /// </summary>
        /// <param name="dt">The DateTime input value</param>
        /// <returns>DateTime value truncated to the whole second.</returns>
        public static DateTime RoundToSeconds(this DateTime dt)
        {
            // Keeps Kind so UTC values stay UTC; dropping it would return Unspecified.
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Kind);
        }

        /// <summary>
        /// Converts a DateTime to PEP-required string in "yyyy-MM-dd" format.
        /// </summary>
        /// <param name="dt">DateTime to convert to "yyyy-MM-dd"</param>
        /// <returns>String representation of input DateTime in the format of yyyy-MM-dd.</returns>
        public static string PEPDateToString(DateTime dt)
        {
            // The format string uses the current culture's calendar, so a non-Gregorian culture
            // could yield different year digits.
            return dt.ToString("yyyy-MM-dd");
        }
    }

}
