/*
 * Builds one comma-separated line field by field, quoting and escaping text where needed, and
 * refuses to produce the line unless exactly the expected number of fields was appended. Every
 * typed AppendField overload converts its value to a string and passes it to AppendField(string),
 * which handles separators, quoting and truncation. Clear resets the instance so it can be reused
 * for the next line.
 */
using System;
using System.Globalization;
using System.Text;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    /// <summary>
    /// Builds a single CSV line with a fixed number of fields.
    /// </summary>
    internal class CsvLineBuilder
    {
        /// <summary>
        /// Incremented once per AppendField call, empty values included, and compared with
        /// m_expectedCount in ToString.
        /// </summary>
        private int m_fieldCount;
        private readonly int m_expectedCount;
        private StringBuilder m_builder = new StringBuilder();

        public CsvLineBuilder(int expectedColumnCount)
        {
            m_expectedCount = expectedColumnCount;
        }

        public override string ToString()
        {
            if (m_expectedCount != m_fieldCount)
            {
                // A line with too few or too many fields throws DataFormatException instead of
                // returning text.
                throw new DataFormatException(m_expectedCount, m_fieldCount);
            }

            return m_builder.ToString();
        }

        public void Clear()
        {
            m_builder.Clear();
            m_fieldCount = 0;
        }

        public static bool RequiresQuotes(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // A value that already starts and ends with a double quote is treated as
                // pre-quoted and written unchanged; for example, a,b needs quotes, but "a,b" with
                // its quotes does not.
                if (value[0] != '"' || value[value.Length - 1] != '"')
                {
                    return value.Contains("\"") || value.Contains(",") || value.Contains("\r") || value.Contains("\n");
                }
            }

            return false;
        }

        public void AppendField(string value, int maxLength = 0)
        {
            // A comma goes before every field except the first, so three fields produce two
            // separators.
            if (m_fieldCount > 0)
            {
                m_builder.Append(",");
            }

            m_fieldCount++;

            // A null or empty value still counts as a field but adds no text, leaving an empty
            // slot between commas.
            if (!string.IsNullOrEmpty(value))
            {
                bool quoted = RequiresQuotes(value);
                if (quoted)
                {
                    // Embedded quotes are doubled before the value is wrapped, so say "hi" becomes
                    // "say ""hi""".
                    if (value.Contains("\""))
                    {
                        var escaped = new StringBuilder(value);
                        escaped.Replace("\"", "\"\"");
                        value = escaped.ToString();
                    }

                    m_builder.Append("\"");
                }

                // maxLength counts characters after the quotes are doubled and does not include
                // the surrounding quotes.
                if (maxLength > 0)
                {
                    m_builder.Append(value.Length <= maxLength ? value : value.Substring(0, maxLength));
                }
                else
                {
                    m_builder.Append(value);
                }

                if (quoted)
                {
                    m_builder.Append("\"");
                }
            }
        }

        public void AppendField(bool value)
        {
            AppendField(value.ToString());
        }

        public static string FormatNumber(decimal number, int numberOfDigits)
        {
            // The format always yields at least two decimals, so the split always has a fraction
            // part; for example, 1234.5 becomes "1234" and "50".
            string[] parts = number.ToString("0.00###########################", CultureInfo.InvariantCulture).Split('.');
            string integerPart = parts[0];
            string fractionPart = parts[1];

            // One position goes to the decimal point. With 12 digits, 1234.5 leaves 7 fraction
            // places and gives 1234.50, while a ten-digit integer part leaves 1 and throws. Extra
            // fraction digits are cut rather than rounded, and a minus sign counts toward the
            // integer part.
            int availableDigits = numberOfDigits - integerPart.Length - 1;
            if (availableDigits < 2)
            {
                throw new DecimalLengthOverflowException();
            }

            int fractionLength = Math.Min(fractionPart.Length, availableDigits);
            return integerPart + "." + fractionPart.Substring(0, fractionLength);
        }

        public void AppendField(decimal value)
        {
            string formatted = FormatNumber(value, 12);
            if (formatted.Length > 12)
            {
                throw new DecimalLengthOverflowException();
            }

            AppendField(formatted);
        }

        public void AppendField(DateTime? value, string format = "yyyy-MM-dd")
        {
            // A null date becomes an empty field; dates are formatted with the current culture.
            AppendField(value.HasValue ? value.Value.ToString(format) : string.Empty);
        }

        public void AppendField(DateTime value, string format = "yyyy-MM-dd")
        {
            AppendField(value.ToString(format));
        }

        public void AppendField(uint value)
        {
            AppendField(value.ToString());
        }

        public void AppendField(int value)
        {
            AppendField(value.ToString());
        }

        public void AppendField(Guid? value)
        {
            AppendField(value.HasValue ? value.Value.ToString() : string.Empty);
        }

        public void AppendField(Enum value, int maxLength = 0)
        {
            AppendField(value.ToString(), maxLength);
        }

        public void AppendField(Guid value)
        {
            AppendField(value.ToString());
        }
    }
}
