using System;
using System.Data;
using System.Globalization;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
    /// <summary>
    /// Provides the base class for the data query hearder classes
    /// </summary>
    ///
    public abstract class QueryExecutor
    {
        public abstract DataSet Execute(QuerySettings settings, DbOperationContext dbOperation);

        /// <summary>
        /// Protected Constructor
        /// </summary>
        protected QueryExecutor()
        {
        }

        /// <summary>
        /// Remove all control chars from a string
        /// </summary>
        /// <param name="text">The original string to be swept clean of control characters</param>
        /// <returns></returns>
        protected string StripControlChars(string text)
        {
            //Remove CR and LF
            StringBuilder sb = new StringBuilder(text.Length, Math.Max(text.Length, 1));
            // inWhiteSpace is set when one non-control, non-space whitespace character has been
            // kept, so repeats are skipped until a visible character arrives.
            bool inWhiteSpace = false;
            bool hasControlCharacter = false;
            string source = text;
            // Null text throws when the StringBuilder is sized; empty text returns an empty
            // string.
            foreach (char c in source)
            {
                bool isCharWhiteSpace = char.IsWhiteSpace(c);
                // Ordinary spaces (SpaceSeparator) skip this branch and are always copied, which
                // is why " \r\n " keeps its spaces.
                if (isCharWhiteSpace && (char.GetUnicodeCategory(c) != UnicodeCategory.SpaceSeparator))
                {
                    //"\r\n " ==> " "
                    //" \r\n" ==> " "
                    //" \r\n " ==> " "
                    //"\r\n" ==> ""
                    //"  \r\n  \r\n " ==> " "
                    if (char.IsControl(c))
                    {
                        // No space is emitted yet; it is written only if a visible character
                        // follows, so trailing control characters vanish.
                        hasControlCharacter = true;
                    }
                    else if (!inWhiteSpace)
                    {
                        inWhiteSpace = true;
                        hasControlCharacter = false;
                        sb.Append(c);
                    }
                }
                else // (!isCharWhiteSpace)
                {
                    inWhiteSpace = false;
                    if (hasControlCharacter)
                    {
                        // Replaces a run of control characters with exactly one space, e.g.
                        // "a\r\nb" becomes "a b".
                        sb.Append(' ');
                        hasControlCharacter = false;
                    }
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

    }
}
