namespace Sage.Zenvato.BelviVan.DataMapping
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// A GUID as the service writes ids: 32 hex digits without dashes; null and empty read as
    /// Guid.Empty. A nested field (067's NestedObjectValueProvider) hands it the id's text as a
    /// string, with no reader: the text comes as the existing value.
    /// </summary>
    public class GuidConverter : JsonConverter
    {
        public static readonly GuidConverter Instance = new GuidConverter();

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Guid) || objectType == typeof(Guid?) || objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object raw = reader == null ? existingValue : reader.Value;
            string text = raw == null ? null : raw.ToString();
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
