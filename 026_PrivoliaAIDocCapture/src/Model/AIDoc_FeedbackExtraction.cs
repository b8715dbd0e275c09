/*
 * Groups the corrected extraction fields of one document into header, payment, recipient and
 * vendor sections plus tax table and line item lists, each mapped to a snake_case JSON key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    public class AIDoc_FeedbackExtraction
    {
        [JsonProperty("header")]
        [DataMember(Name = "header", EmitDefaultValue = false)]
        public AIDoc_FeedbackHeader Header { get; set; }

        [JsonProperty("payment")]
        [DataMember(Name = "payment", EmitDefaultValue = false)]
        public AIDoc_FeedbackPayment Payment { get; set; }

        [JsonProperty("recipient")]
        [DataMember(Name = "recipient", EmitDefaultValue = false)]
        public AIDoc_FeedbackRecipient Recipient { get; set; }

        [JsonProperty("vendor")]
        [DataMember(Name = "vendor", EmitDefaultValue = false)]
        public AIDoc_FeedbackVendor Vendor { get; set; }

        /// <summary>
        /// Reuses the vendor type, so a directory match and the vendor read from the document carry
        /// the same fields under separate keys, "vendor" and "vendor_from_directory".
        /// </summary>
        [JsonProperty("vendor_from_directory")]
        [DataMember(Name = "vendor_from_directory", EmitDefaultValue = false)]
        public AIDoc_FeedbackVendor VendorFromDir { get; set; }

        [JsonProperty("tax_table")]
        [DataMember(Name = "tax_table", EmitDefaultValue = false)]
        public List<AIDoc_FeedbackTaxTable> TaxTables { get; set; }

        [JsonProperty("line_items")]
        [DataMember(Name = "line_items", EmitDefaultValue = false)]
        public List<AIDoc_FeedbackLineItem> LineItems { get; set; }
    }
}
