/*
 * Holds corrected vendor data, used by AIDoc_FeedbackExtraction both for the vendor read from the
 * document and for the one taken from the directory, so every field here exists in both roles.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    public class AIDoc_FeedbackVendor
    {
        [JsonProperty("address")]
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public string Address { get; set; }

        /// <summary>
        /// Bank identifiers are plain strings; no format check on BIC or IBAN is made in this type.
        /// </summary>
        [JsonProperty("bic")]
        [DataMember(Name = "bic", EmitDefaultValue = false)]
        public string Bic { get; set; }

        [JsonProperty("company_id")]
        [DataMember(Name = "company_id", EmitDefaultValue = false)]
        public string CompanyId { get; set; }

        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        [JsonProperty("email")]
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [JsonProperty("iban")]
        [DataMember(Name = "iban", EmitDefaultValue = false)]
        public string Iban { get; set; }

        [JsonProperty("name")]
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [JsonProperty("region")]
        [DataMember(Name = "region", EmitDefaultValue = false)]
        public string Region { get; set; }

        /// <summary>
        /// Remittance address is separate from Address, so a vendor can carry two addresses at
        /// once.
        /// </summary>
        [JsonProperty("remittance_address")]
        [DataMember(Name = "remittance_address", EmitDefaultValue = false)]
        public string RemittanceAddress { get; set; }

        [JsonProperty("tax_id")]
        [DataMember(Name = "tax_id", EmitDefaultValue = false)]
        public string TaxId { get; set; }

        [JsonProperty("website")]
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public string Website { get; set; }

        [JsonProperty("zipcode")]
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public string Zipcode { get; set; }

        /// <summary>
        /// ExternalId, CompanyId and TaxId are distinct keys with no link between them in this
        /// type.
        /// </summary>
        [JsonProperty("external_id")]
        [DataMember(Name = "external_id", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        /// <summary>
        /// Both phone numbers live on the same type, so the vendor and the directory vendor objects
        /// each have slots for "vendor_phone_number" and "directory_vendor_phone_number"; which
        /// ones are filled depends on the caller.
        /// </summary>
        [JsonProperty("vendor_phone_number")]
        [DataMember(Name = "vendor_phone_number", EmitDefaultValue = false)]
        public string VendorPhoneNumber { get; set; }

        [JsonProperty("directory_vendor_phone_number")]
        [DataMember(Name = "directory_vendor_phone_number", EmitDefaultValue = false)]
        public string DirectoryVendorPhoneNumber { get; set; }
    }
}
