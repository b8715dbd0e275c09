using System;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    /// <summary>Cuts the source program's text to the lengths of the target fields.</summary>
    public static partial class StringUtilities
    {
        /// <summary>The first <paramref name="length"/> characters (all of a shorter text).</summary>
        public static string Head(this string value, int length)
        {
            if (value == null) return string.Empty;
            return value.Length <= length ? value : value.Substring(0, length);
        }

        /// <summary>The last <paramref name="length"/> characters (all of a shorter text).</summary>
        public static string Tail(string value, int length)
        {
            if (value == null) return string.Empty;
            return value.Length <= length ? value : value.Substring(value.Length - length);
        }

        /// <summary>Substring that stops at the end of the text instead of throwing.</summary>
        public static string SafeSubstring(string value, int start, int length)
        {
            if (value == null || start >= value.Length) return string.Empty;
            return value.Substring(start, Math.Min(length, value.Length - start));
        }

        /// <summary>
        /// Appends separator and number to the text, cutting the text (never the suffix) so that the
        /// whole fits in <paramref name="maxLength"/>: AddSuffix("ABCDEFGH", "-", 12, 8) is "ABCDE-12".
        /// </summary>
        public static string AddSuffix(string value, string separator, int number, int maxLength)
        {
            string suffix = separator + number;
            return Head(value, Math.Max(0, maxLength - suffix.Length)) + suffix;
        }
    }
}
