/*
 * Holds the document-level fields of the feedback, every one as a string, so dates, amounts and
 * the correctness flag travel as text and any parsing or formatting is left to the code that fills
 * or reads them.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Property names differ from the wire names in places, such as poNumber for "po_number" and
    /// BillOfLadingNum for "bill_of_lading_number"; the JsonProperty string, not the C# name, fixes
    /// the JSON key.
    /// </summary>
    public class AIDoc_FeedbackHeader
    {
        [JsonProperty("billing_address")]
        [DataMember(Name = "billing_address", EmitDefaultValue = false)]
        public string BillingAddress { get; set; }

        [JsonProperty("currency")]
        [DataMember(Name = "currency", EmitDefaultValue = false)]
        public string Currency { get; set; }

        [JsonProperty("document_description")]
        [DataMember(Name = "document_description", EmitDefaultValue = false)]
        public string DocumentDescription { get; set; }

        [JsonProperty("document_id")]
        [DataMember(Name = "document_id", EmitDefaultValue = false)]
        public string DocumentId { get; set; }

        [JsonProperty("document_language")]
        [DataMember(Name = "document_language", EmitDefaultValue = false)]
        public string DocumentLanguage { get; set; }

        [JsonProperty("document_type")]
        [DataMember(Name = "document_type", EmitDefaultValue = false)]
        public string DocumentType { get; set; }

        /// <summary>
        /// Both dates are strings, so no date format is enforced here; a value is sent exactly as
        /// set.
        /// </summary>
        [JsonProperty("due_date")]
        [DataMember(Name = "due_date", EmitDefaultValue = false)]
        public string DueDate { get; set; }

        [JsonProperty("invoice_type")]
        [DataMember(Name = "invoice_type", EmitDefaultValue = false)]
        public string InvoiceType { get; set; }

        [JsonProperty("issue_date")]
        [DataMember(Name = "issue_date", EmitDefaultValue = false)]
        public string IssueDate { get; set; }

        [JsonProperty("po_number")]
        [DataMember(Name = "po_number", EmitDefaultValue = false)]
        public string poNumber { get; set; }

        /// <summary>
        /// Shipping, tax and totals are text, so for example "12.50" and "12,50" both pass through
        /// this type unchanged with no numeric check.
        /// </summary>
        [JsonProperty("shipping_amount")]
        [DataMember(Name = "shipping_amount", EmitDefaultValue = false)]
        public string ShippingAmount { get; set; }

        [JsonProperty("reference_number")]
        [DataMember(Name = "reference_number", EmitDefaultValue = false)]
        public string ReferenceNumber { get; set; }

        [JsonProperty("tax_amount")]
        [DataMember(Name = "tax_amount", EmitDefaultValue = false)]
        public string TaxAmount { get; set; }

        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public string TotalAmount { get; set; }

        /// <summary>
        /// No arithmetic ties TaxAmount, TotalAmount and TotalWithoutTax together in this type;
        /// each is set independently.
        /// </summary>
        [JsonProperty("total_without_tax")]
        [DataMember(Name = "total_without_tax", EmitDefaultValue = false)]
        public string TotalWithoutTax { get; set; }

        [JsonProperty("bill_of_lading_number")]
        [DataMember(Name = "bill_of_lading_number", EmitDefaultValue = false)]
        public string BillOfLadingNum { get; set; }

        [JsonProperty("rate_confirmation_number")]
        [DataMember(Name = "rate_confirmation_number", EmitDefaultValue = false)]
        public string RateConfirmationNum { get; set; }

        [JsonProperty("shipping_load_number")]
        [DataMember(Name = "shipping_load_number", EmitDefaultValue = false)]
        public string ShippingLoadNum { get; set; }

        /// <summary>
        /// A string rather than a bool, so the value is serialized as the given text instead of
        /// true or false.
        /// </summary>
        [JsonProperty("core_headers_correct")]
        [DataMember(Name = "core_headers_correct", EmitDefaultValue = false)]
        public string CoreHeadersCorrect { get; set; }
    }
}
