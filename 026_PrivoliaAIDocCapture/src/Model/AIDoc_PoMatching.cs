using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI PoMatching request
    /// </summary>
    public class AIDoc_PoMatching
    {
        /// <summary>
        /// Indicates if po matching is active.
        /// </summary>
        [JsonProperty("active")]
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool Active { get; set; }


        /// <summary>
        /// Specify whether to match the invoice to purchase order line items.
        /// </summary>
        [JsonProperty("with_po_lines")]
        [DataMember(Name = "with_po_lines", EmitDefaultValue = false)]
        public bool WithPoLines { get; set; }


        /// <summary>
        /// Specify whether only item id predictions are made.
        /// </summary>
        [JsonProperty("item_id_prediction_only")]
        [DataMember(Name = "item_id_prediction_only", EmitDefaultValue = false)]
        public bool ItemIdPredictionOnly { get; set; }
    }
}
