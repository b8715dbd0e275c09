using Newtonsoft.Json;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// Utility methods to serialize and deserialize JSON.
    /// </summary>
    public static class JsonSerialization
    {
        /// <summary>
        /// Serialize object to JSON.
        /// </summary>
        public static string Serialize(object obj)
        {
            // Uses Newtonsoft default settings, so property names go out exactly as declared, such
            // as the snake_case names of ApiAuthData.
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Deserialize JSON to object.
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
