/*
 * Builds one display name from first, middle and last parts in either first-name-first or
 * last-name-first order, trimming each part and shrinking the middle name to an initial followed
 * by a period. Empty parts are skipped along with their separators, and the finished text is
 * trimmed again to drop any leading space.
 */
using System;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    public class MultiPartName
    {
        public enum NameOrder
        {
            FirstNameFirst,
            LastNameFirst,
        }

        public MultiPartName()
        {
        }

        /// <summary>
        /// Any null part throws NullReferenceException at Trim, so missing parts must be passed as
        /// empty strings; with all three empty the result is an empty string.
        /// </summary>
        public static void ToSinglePartName (NameOrder whatOrder,
                                       string      firstName,
                                       string      middleName,
                                       string      lastName,
                                       out string  fullName)
        {
            string first  = firstName.Trim();
            string midl   = middleName.Trim();
            string last   = lastName.Trim();
            
            StringBuilder fullNameBuilder = new StringBuilder();

            int firstLen = first.Length;
            int midlLen = midl.Length;
            int lastLen = last.Length;
            
            // if any one of the name components are present
            if ((firstLen > 0) || (midlLen > 0) || (lastLen > 0))
            {
                // First, last & middle name
                // add first name
                if (whatOrder == NameOrder.FirstNameFirst)
                {
                    if (firstLen > 0)
                        fullNameBuilder.Append ((first));
                }
                else
                {
                    // A comma follows the last name only when a first or middle part comes after
                    // it, so a last name alone gets no trailing comma.
                    if (lastLen > 0) {
                        fullNameBuilder.Append ((last));
                        if (firstLen > 0 || midlLen > 0)
                            fullNameBuilder.Append(",");
                    }
                }

                // Example: Ann, Beth, Cole gives "Ann B. Cole" first-name-first and "Cole, Ann B."
                // last-name-first.
                if (whatOrder == NameOrder.FirstNameFirst)
                {
                    // add middle initial
                    if (midlLen > 0)
                    {
                        fullNameBuilder.Append(" ");
                        // midlLen > 0 guarantees a first character exists; only that character is
                        // kept.
                        fullNameBuilder.Append(midl.Substring(0, 1));
                        fullNameBuilder.Append(".");
                    }

                    // add lastname
                    if (lastLen > 0)
                    {
                        fullNameBuilder.Append(" ");
                        fullNameBuilder.Append(last);
                    }
                }
                else
                {
                    // add first name
                    if (firstLen > 0)
                    {
                        // With no last name this space is the first character written; the final
                        // Trim removes it.
                        fullNameBuilder.Append(" ");
                        fullNameBuilder.Append (first);
                    }

                    // add middle initial
                    if (midlLen > 0)
                    {
                        fullNameBuilder.Append(" ");
                        fullNameBuilder.Append(midl.Substring(0, 1));
                        fullNameBuilder.Append(".");
                    }
                }
            }

            // Trim drops the leading space left when the first part written was absent, e.g. no
            // first name gives " B. Cole" before trimming.
            fullName = fullNameBuilder.ToString().Trim();
        }
    }
}
