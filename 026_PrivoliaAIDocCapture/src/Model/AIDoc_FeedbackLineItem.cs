/*
 * Describes one corrected invoice line with description, quantity, tax percentage, unit price and
 * totals, all as strings; its keys match fields of AIDoc_GeneralLedger, which adds tax_amount and
 * account coding on top.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    public class AIDoc_FeedbackLineItem
    {
        [JsonProperty("description")]
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [JsonProperty("quantity")]
        [DataMember(Name = "quantity", EmitDefaultValue = false)]
        public string Quantity { get; set; }

        [JsonProperty("tax_percentage")]
        [DataMember(Name = "tax_percentage", EmitDefaultValue = false)]
        public string TaxPercentage { get; set; }

        /// <summary>
        /// Nothing computes TotalAmount from Quantity times UnitPrice; each figure is stored as
        /// supplied.
        /// </summary>
        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public string TotalAmount { get; set; }

        [JsonProperty("total_without_tax")]
        [DataMember(Name = "total_without_tax", EmitDefaultValue = false)]
        public string TotalWithoutTax { get; set; }

        [JsonProperty("unit_price")]
        [DataMember(Name = "unit_price", EmitDefaultValue = false)]
        public string UnitPrice { get; set; }
    }
}
