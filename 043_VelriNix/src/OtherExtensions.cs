using System;

namespace VelriNix {

    /// <summary>
    /// <para> Various extension methods that don't fit anywhere else, but are used enough that they warrant having a far-spanning extension. </para>
    /// </summary>
    public static class OtherExtensions {

        /// <summary>
        /// <para> Returns an enumeration's name as its string title. </para>
        /// </summary>
        /// <param name="value"> Pass an enumeration class. </param>
        /// <returns> The enumeration's name (string) when passed the enumeration class/value. </returns>
        public static string GetEnumName(this Enum value) {
            // Reachable when the extension is called on a null Enum reference.
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            var type = value.GetType();
            // Guards the bare System.Enum case, though any boxed enum value passes.
            if (!type.IsEnum) {
                throw new ArgumentException("Parameter value must be of type " + typeof(Enum).FullName + ".", "value");
            }
            // Returns null for values with no named member, for example (FilingYear)1999.
            return Enum.GetName(type, value);
        }

    }

}
