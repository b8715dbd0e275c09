/*
 * Reads a transaction reference from JSON and prefixes it with REF_PREFIX; writing is not
 * supported.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System;
    using Newtonsoft.Json;

    #endregion

    public class TrxReferenceNumConverter : JsonConverter
    {
        #region Attributes

        public static readonly TrxReferenceNumConverter Instance = new TrxReferenceNumConverter();

        protected const string REF_PREFIX = "Mobile";

        #endregion

        #region Methods

        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
        {
            string trxRefNum = string.Empty;
            // Uses the reader's current token. A value of 1001 becomes "Mobile1001", while null or
            // empty text becomes string.Empty rather than null.
            if (reader.Value != null && !String.IsNullOrEmpty(reader.Value.ToString()))
            {
                trxRefNum = REF_PREFIX + reader.Value.ToString();
            }
            return trxRefNum;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        #endregion

    }

}
