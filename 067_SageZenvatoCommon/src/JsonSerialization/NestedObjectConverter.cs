/*
 * Passes nested JSON through as raw text for NestedObjectValueProvider, which produces and
 * consumes strings. Reading returns the text of the current JSON object, and writing emits the
 * value's ToString output unescaped.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Provides handling for json token within a NestedObjectValueProvider
    /// </summary>
	public class NestedObjectConverter : JsonConverter
	{
        #region Public Methods and Properties

		public NestedObjectConverter() { }

		/// <summary>
		/// Accepts any type because BaseContractResolver assigns it directly to particular
		/// properties rather than registering it for lookup.
		/// </summary>
		public override bool CanConvert(Type objectType)
		{
            return true;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
		{
            var objectAsJson = string.Empty;
            // A JSON null yields an empty string. Any token other than an object start makes
            // JObject.Load throw.
            if (reader.TokenType != JsonToken.Null)
            {
                JObject jObject = JObject.Load(reader);
                if (jObject != null)
                {
                    JToken jToken = jObject.Root;
                    if (jToken != null)
                    {
                        objectAsJson = jToken.ToString();
                    }
                }
            }

            return objectAsJson;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
            writer.WriteRawValue(value.ToString());
		}

        #endregion Public Methods and Properties
	}
}
