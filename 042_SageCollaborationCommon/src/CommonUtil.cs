using System.Collections.Generic;

namespace Sage.Collaboration.Common
{
    public class CommonUtil
    {
        /// <summary>
        /// Checks if the contents of 2 string dictionary properties are equal.
        /// </summary>
        /// <param name="propertiesA">The first string dictionary properties to compare.</param>
        /// <param name="propertiesB">The second string dictionary properties to compare.</param>
        /// <returns>True if the string dictionary properties are equal; otherwise, false.</returns>
        public static bool EqualProperties(Dictionary<string, string> propertiesA, Dictionary<string, string> propertiesB)
        {
            // handle for null poperties
            if (propertiesA == null && propertiesB == null)
            {
                // Two null dictionaries count as equal, so an unset property bag matches another
                // unset one.
                return true;
            }

            // A null dictionary never equals an empty one; only both null is treated as a match.
            if (propertiesA == null || propertiesB == null)
            {
                return false;
            }

            // collections must be of the same size
            if (propertiesA.Count != propertiesB.Count)
            {
                return false;
            }

            // collections must have the same key and value for each entry
            foreach (KeyValuePair<string, string> entry in propertiesA)
            {
                string val;
                // Since the counts already match, finding every key of A in B with an equal value
                // is enough to prove the two are equal.
                if (propertiesB.TryGetValue(entry.Key, out val))
                {
                    // Uses ordinal, case-sensitive comparison; two null values are equal to each
                    // other.
                    if (!string.Equals(entry.Value, val))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Get the value of the property having the name declared.
        /// </summary>
        /// <param name="name">string. This is the unique key of the property being searched.</param>
        /// <returns>string. empty string if the property name is not found.</returns>
        public static string GetProperty(Dictionary<string, object> properties, string name)
        {
            // A missing dictionary or name yields an empty string rather than null or an
            // exception.
            if (properties == null || name == null)
            {
                return string.Empty;
            }

            object obj = null;
            if (properties.TryGetValue(name, out obj) == true)
            {
                // The cast throws InvalidCastException when the stored value is not a string; a
                // stored null comes back as null, not as an empty string.
                return ((string)obj);
            }

            return string.Empty;
        }

        public static string GetProperty(Dictionary<string, string> properties, string name)
        {
            if (properties == null || name == null)
            {
                return string.Empty;
            }

            string property = string.Empty;
            if (properties.TryGetValue(name, out property) == true)
            {
                // A key present with a null value returns null, so callers can still get null
                // despite the empty-string default.
                return (property);
            }

            return string.Empty;
        }
    }
}
