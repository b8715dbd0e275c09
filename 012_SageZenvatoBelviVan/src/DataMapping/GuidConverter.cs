namespace Sage.Zenvato.BelviVan.DataMapping
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// A GUID as the service writes ids: 32 hex digits without dashes; null and empty read as
    /// Guid.Empty.
    /// </summary>
    public class GuidConverter : JsonConverter
    {
        public static readonly GuidConverter Instance = new GuidConverter();

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Guid) || objectType == typeof(Guid?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string text = reader.Value == null ? null : reader.Value.ToString();
            return String.IsNullOrEmpty(text) ? Guid.Empty : Guid.Parse(text);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null || (Guid)value == Guid.Empty)
            {
                writer.WriteNull();
            }
            else
            {
                writer.WriteValue(((Guid)value).ToString("N"));
            }
        }
    }
}
