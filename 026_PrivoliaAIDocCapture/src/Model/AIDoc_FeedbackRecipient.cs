/*
 * Holds corrected details of the invoice recipient: name, address, zipcode, country, contact data
 * and identifiers, each a string under its own snake_case JSON key.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Lacks the bank fields (bic, iban), region and remittance address found on
    /// AIDoc_FeedbackVendor, so the two parties are not interchangeable types.
    /// </summary>
    public class AIDoc_FeedbackRecipient
    {
        [JsonProperty("address")]
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public string Address { get; set; }

        [JsonProperty("company_id")]
        [DataMember(Name = "company_id", EmitDefaultValue = false)]
        public string CompanyId { get; set; }

        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        [JsonProperty("email")]
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [JsonProperty("name")]
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// The C# name PhoneNum maps to the key "phone_number"; the vendor type uses
        /// "vendor_phone_number" instead.
        /// </summary>
        [JsonProperty("phone_number")]
        [DataMember(Name = "phone_number", EmitDefaultValue = false)]
        public string PhoneNum { get; set; }

        [JsonProperty("tax_id")]
        [DataMember(Name = "tax_id", EmitDefaultValue = false)]
        public string TaxId { get; set; }

        [JsonProperty("website")]
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public string Website { get; set; }

        [JsonProperty("zipcode")]
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public string Zipcode { get; set; }
    }
}
