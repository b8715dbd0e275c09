/*
 * Carries one general ledger coding line for the feedback: the line's amounts as on an invoice
 * line plus account and coding dimensions such as class, customer, department, employee, item,
 * location, project and task.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Entries live in the GeneralLedger list of AIDoc_Feedback, beside the extraction rather than
    /// inside it, so they are sent alongside the corrected line items, not merged with them.
    /// </summary>
    public class AIDoc_GeneralLedger
    {
        [JsonProperty("description")]
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [JsonProperty("quantity")]
        [DataMember(Name = "quantity", EmitDefaultValue = false)]
        public string Quantity { get; set; }

        /// <summary>
        /// Unlike AIDoc_FeedbackLineItem this type also has tax_amount; as there, all amounts are
        /// strings, and no total is computed from quantity, unit price or tax.
        /// </summary>
        [JsonProperty("tax_amount")]
        [DataMember(Name = "tax_amount", EmitDefaultValue = false)]
        public string TaxAmount { get; set; }

        [JsonProperty("tax_percentage")]
        [DataMember(Name = "tax_percentage", EmitDefaultValue = false)]
        public string TaxPercentage { get; set; }

        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public string TotalAmount { get; set; }

        [JsonProperty("total_without_tax")]
        [DataMember(Name = "total_without_tax", EmitDefaultValue = false)]
        public string TotalWithoutTax { get; set; }

        [JsonProperty("unit_price")]
        [DataMember(Name = "unit_price", EmitDefaultValue = false)]
        public string UnitPrice { get; set; }

        /// <summary>
        /// Account, its name and its base category are three separate strings; nothing here keeps
        /// them consistent with one another.
        /// </summary>
        [JsonProperty("account")]
        [DataMember(Name = "account", EmitDefaultValue = false)]
        public string Account { get; set; }

        [JsonProperty("account_base_category")]
        [DataMember(Name = "account_base_category", EmitDefaultValue = false)]
        public string AccountBaseCategory { get; set; }

        [JsonProperty("account_name")]
        [DataMember(Name = "account_name", EmitDefaultValue = false)]
        public string AccountName { get; set; }

        /// <summary>
        /// Each dimension is a single string, so one line holds at most one value per dimension,
        /// for example one project and one task.
        /// </summary>
        [JsonProperty("class_code")]
        [DataMember(Name = "class_code", EmitDefaultValue = false)]
        public string ClassCode { get; set; }

        [JsonProperty("customer")]
        [DataMember(Name = "customer", EmitDefaultValue = false)]
        public string Customer { get; set; }

        [JsonProperty("department")]
        [DataMember(Name = "department", EmitDefaultValue = false)]
        public string Department { get; set; }

        [JsonProperty("employee")]
        [DataMember(Name = "employee", EmitDefaultValue = false)]
        public string Employee { get; set; }

        [JsonProperty("item")]
        [DataMember(Name = "item", EmitDefaultValue = false)]
        public string Item { get; set; }

        [JsonProperty("location")]
        [DataMember(Name = "location", EmitDefaultValue = false)]
        public string Location { get; set; }

        [JsonProperty("project")]
        [DataMember(Name = "project", EmitDefaultValue = false)]
        public string Project { get; set; }

        [JsonProperty("task")]
        [DataMember(Name = "task", EmitDefaultValue = false)]
        public string Task { get; set; }
    }
}
