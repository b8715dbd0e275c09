/*
 * Saves an object as UTF-8 JSON text to a file, creating a missing parent folder, and reads it
 * back with optional converters.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Sage.QUATATRA.Notifications.Client.Common
{
    public static class FileSerializer
    {
        public static void Serialize<T>(string filePath, T data)
        {
            JsonSerializer serializer = new JsonSerializer();

            StringBuilder stringBuilder = new StringBuilder();
            // The JSON is built in memory first, so a serialization error throws before any folder
            // or file is created.
            using (StringWriter stringWriter = new StringWriter(stringBuilder))
            using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
            {
                serializer.Serialize(jsonWriter, data);
            }
            String json = stringBuilder.ToString();

            String directoryPath = Path.GetDirectoryName(filePath);
            // A bare file name gives an empty folder path, which is skipped.
            if (!String.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            File.WriteAllText(filePath, json, Encoding.UTF8);
        }

        public static T Deserialize<T>(string filePath, params JsonConverter[] converters)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath, Encoding.UTF8), converters);
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or bad JSON, yields default(T) instead of an
                // exception.
                return default(T);
            }
        }
    }
}
