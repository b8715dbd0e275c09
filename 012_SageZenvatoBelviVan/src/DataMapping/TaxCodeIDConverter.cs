/*
 * Writes a local sales tax code as the service's tax rate ID during serialization and cannot read.
 * WriteJson loads the local tax code by its code, finds the tax ID map row for that code's GUID
 * and writes the mapped ID. An empty code is written as JSON null.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System;
    using BLCommon = Sage.Zenvato.BusinessLogic;
    using Newtonsoft.Json;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.BelviVan.BusinessLogic;

    #endregion

    public class TaxCodeIDConverter : JsonConverter
    {
        #region Attributes

        public static readonly TaxCodeIDConverter Instance = new TaxCodeIDConverter();

        #endregion

        #region Properties
        /// <summary>
        /// False keeps Json.NET from calling ReadJson, which would throw.
        /// </summary>
        public override bool CanRead
        {
            get
            {
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods

        public override bool CanConvert(Type objectType)
        {
            // Only string members qualify, which matches WriteJson's use of value.ToString() as
            // the tax code.
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string taxCode = value.ToString();

            if (!String.IsNullOrEmpty(taxCode))
            {
                try
                {
                    // Exceptions from these loads other than RecordNotFoundException propagate
                    // unchanged.
                    BLCommon.MiniSalesTaxCode taxCodeObj = new BLCommon.MiniSalesTaxCode();
                    taxCodeObj.Load(taxCode);
                    BLCommon.BelviVanTaxIDMap s1IdMap = BLCommon.BelviVanTaxIDMap.LoadByTaxCodeGuid(taxCodeObj.Guid);
                    // The GUID is written without hyphens: 0f8fad5b-d9cb-469f-a165-70867728950e
                    // becomes 0f8fad5bd9cb469fa16570867728950e.
                    writer.WriteValue(s1IdMap.BelviVanTaxID.ToString().Replace("-", ""));
                }
                catch (RecordNotFoundException rnfe)
                {
                    // A missing tax code record or ID map surfaces as a BelviVanSalesTaxException
                    // naming the code.
                    throw new BelviVanSalesTaxException(taxCode, true, taxCode, rnfe);
                }
            }
            else
            {
                writer.WriteNull();
            }
        }

        #endregion
    }

}
