/*
 * Holds corrected payment fields for the feedback as strings, covering paid and payable amounts,
 * method, status and terms.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Used to Provide Payment Details
    /// </summary>
    public class AIDoc_FeedbackPayment
    {
        /// <summary>
        /// Paid and payable amounts are separate text values; no outstanding balance is derived
        /// from them here.
        /// </summary>
        [JsonProperty("paid_amount")]
        [DataMember(Name = "paid_amount", EmitDefaultValue = false)]
        public string PaidAmount { get; set; }


        [JsonProperty("payable_amount")]
        [DataMember(Name = "payable_amount", EmitDefaultValue = false)]
        public string PayableAmount { get; set; }


        [JsonProperty("payment_method")]
        [DataMember(Name = "payment_method", EmitDefaultValue = false)]
        public string PaymentMethod { get; set; }


        [JsonProperty("payment_status")]
        [DataMember(Name = "payment_status", EmitDefaultValue = false)]
        public string PaymentStatus { get; set; }


        /// <summary>
        /// Term and term string are two independent keys, "payment_term" and "payment_term_string";
        /// setting one does not fill the other.
        /// </summary>
        [JsonProperty("payment_term")]
        [DataMember(Name = "payment_term", EmitDefaultValue = false)]
        public string PaymentTerm { get; set; }

        [JsonProperty("payment_term_string")]
        [DataMember(Name = "payment_term_string", EmitDefaultValue = false)]
        public string PaymentTermString { get; set; }
    }
}
