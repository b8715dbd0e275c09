using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Sage.Collaboration.Common
{
    /// <summary>
    /// Provides methods to serialize data contract objects to and from JSON, using the DataContractJsonSerializer class.
    /// </summary>
    /// <remarks>
    /// See http://msdn.microsoft.com/en-us/library/system.runtime.serialization.json.datacontractjsonserializer.aspx
    /// </remarks>
    public class JsonDataContractSerializer : ISerializer
    {
        /// <summary>
        /// Converts the specified JSON string to an object of the specified type (domain specific).
        /// </summary>
        /// <param name="input">String that contains JSON data to deserialize.</param>
        /// <param name="type">The type of the object that is being deserialized. This type must be decorated so that the DataContractJsonSerializer can serialize it.</param>
        /// <returns>The deserialized object from the JSON string.</returns>
        public object Deserialize(string input, Type type)
        {
            // Stays null when the input is blank or deserialization fails, so callers must check
            // for null.
            object obj = null;
            try
            {
                DataContractJsonSerializer serializer;

                serializer = new DataContractJsonSerializer(type);

                // Blank input is skipped, because the serializer would throw on an empty stream.
                if (!string.IsNullOrWhiteSpace(input))
                {
                    // The bytes are UTF-16, which DataContractJsonSerializer detects from the
                    // stream when reading.
                    using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(input)))
                    {
                        obj = serializer.ReadObject(stream);
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // All errors are logged with the raw JSON and swallowed; this includes the range
                // and UUID checks thrown from the contract callbacks.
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
                    var serializer = new DataContractJsonSerializer(obj.GetType());
                    using (MemoryStream stream = new MemoryStream())
                    {
                        serializer.WriteObject(stream, obj);
                        // DataContractJsonSerializer writes UTF-8 by default, so the bytes
                        // are decoded as UTF-8.
                        str = System.Text.Encoding.UTF8.GetString(stream.ToArray());
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including those thrown by OnSerialized validation, are logged and then
                // turned into a null return.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Framework, "Serialize:{0}", ex);
            }

            return str;
        }
    }
}
