/*
 * Custom .NET date format strings for writing dates.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class DateFormats
    {
        /// <summary>
        /// Month and day only, with no year; DateFormat below adds a four-digit year.
        /// </summary>
        public const string PeriodDateFormat = "MM-dd";

        public const string DateFormat = "yyyy-MM-dd";
    }
}
