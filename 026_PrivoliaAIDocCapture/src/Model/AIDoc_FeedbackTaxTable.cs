/*
 * Describes one row of the document's tax breakdown, held in a list on AIDoc_FeedbackExtraction so
 * a document can carry several rows.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    public class AIDoc_FeedbackTaxTable
    {
        [JsonProperty("description")]
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Tax, TaxableAmount and TotalAmount are independent strings; for example a row with
        /// taxable "100.00" at "20" percent is not checked here against a tax of "20.00".
        /// </summary>
        [JsonProperty("tax")]
        [DataMember(Name = "tax", EmitDefaultValue = false)]
        public string Tax { get; set; }

        [JsonProperty("tax_percentage")]
        [DataMember(Name = "tax_percentage", EmitDefaultValue = false)]
        public string TaxPercentage { get; set; }

        [JsonProperty("tax_rate_name")]
        [DataMember(Name = "tax_rate_name", EmitDefaultValue = false)]
        public string TaxRateName { get; set; }

        [JsonProperty("tax_rate_code")]
        [DataMember(Name = "tax_rate_code", EmitDefaultValue = false)]
        public string TaxRateCode { get; set; }

        [JsonProperty("taxable_amount")]
        [DataMember(Name = "taxable_amount", EmitDefaultValue = false)]
        public string TaxableAmount { get; set; }

        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public string TotalAmount { get; set; }
    }
}
