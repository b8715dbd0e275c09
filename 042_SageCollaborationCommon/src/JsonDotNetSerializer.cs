using Newtonsoft.Json;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;

namespace Sage.Collaboration.Common
{
    /// <summary>
    /// Provides methods to serialize json string to and from data contract object, using the JsonConvert class. 
    /// </summary>
    public class JsonDotNetSerializer : ISerializer
    {
        /// <summary>
        /// Converts the specified JSON string to an object of the specified type (domain specific).
        /// </summary>
        /// <param name="input">String that contains JSON data to deserialize.</param>
        /// <param name="type">The type of the object that is being deserialized.</param>
        /// <returns>The deserialized object from the JSON string.</returns>
        public object Deserialize(string input, Type type)
        {
            // Null is returned for blank input and for any parse failure.
            object obj = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(input))
                {
                    // JsonConvert ignores the DataContract callbacks' exceptions only to the
                    // extent they are caught below; the DataMember names still apply because
                    // Json.NET honours DataContract attributes.
                    obj = JsonConvert.DeserializeObject(input, type);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the input and swallowed; callers see only null.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Framework, "Deserialize().Exception:{0},json:{1}", ex, input);
            }

            return obj;
        }

        /// <summary>
        /// Takes a data object, serializes it, and returns a String representation of the JSON.
        /// </summary>
        /// <param name="obj">The data object to serialize.</param>
        /// <returns>The JSON string, or null if the object could not be serialized.</returns>
        public string Serialize(object obj)
        {
            string str = null;

            try
            {
                if (obj != null)
                {
                    // Json.NET uses the DataMember names, and it skips EmitDefaultValue = false
                    // members whose values are default.
                    str = JsonConvert.SerializeObject(obj);
                }
            }
            catch (Exception ex)
            {
                // Serialization failures are logged and reported as a null string.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Framework, "Serialize:{0}", ex);
            }

            return str;
        }
    }
}
