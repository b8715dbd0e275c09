/*
 * Regex pattern, group-name and substitution constants for .NET Regex. The two group names are
 * spliced into the leading-number pattern, so callers can read each captured part by name.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public static class CommonRegularExpressions
    {
        public const string MATCH_ALL_LEADING_WHITESPACES = @"^\s+";

        public const string MATCH_GROUP_NAME_NUMBERS = "numbers";

        public const string MATCH_GROUP_NAME_SPACE_AFTER_NUMBERS = "spaceafternumbers";

        /// <summary>
        /// The pattern is anchored at the start of the input, so "12  Main" captures numbers "12"
        /// and spaceafternumbers "  ". Input that does not begin with a digit gives no match.
        /// </summary>
        public const string MATCH_ALL_LEADING_NUMS_AND_SPACES_AFTER_NUMS =
            @"(?<" + MATCH_GROUP_NAME_NUMBERS + @">^\d+)(?<" + MATCH_GROUP_NAME_SPACE_AFTER_NUMBERS + @">\s*)";

        /// <summary>
        /// In .NET substitution syntax, $' stands for the input text that follows the match.
        /// </summary>
        public const string SUBSTITUTE_ALL_REMINDER_TEXT = "$'";

        public const string REPLACE_INVALID_CHARS_FOR_ID = @"[*?+,]";
    }
}
