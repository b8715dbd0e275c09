using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// One vendor record as exchanged with the service, keyed by snake_case names repeated in
    /// JsonProperty and DataMember. All members are optional, and strings and lists stay null when
    /// absent. Json.NET leaves a missing list null rather than empty, so callers must check before
    /// iterating. CreatedAt stays a string, so its offset is carried as text and never converted.
    /// IsActive is nullable, which keeps an absent flag apart from an explicit false. With
    /// EmitDefaultValue = false, a null flag is omitted wherever that setting is honored. A false
    /// flag is still written, since the default of bool? is null. Localization, Addresses and
    /// Preferences are nested models that follow their own attribute rules.
    /// </summary>
    public class AIDoc_VendorSync
    {
        /// <summary>
        /// Gets or sets the vendor's name.
        /// This represents the primary display name of the vendor.
        /// </summary>
        [JsonProperty("name")]
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the vendor.
        /// This is typically used to differentiate vendors across systems and ensure uniqueness.
        /// </summary>
        [JsonProperty("unique_id")]
        [DataMember(Name = "unique_id", EmitDefaultValue = false)]
        public string UniqueId { get; set; }

        /// <summary>
        /// Gets or sets the creation timestamp of the vendor record.
        /// This timestamp follows the ISO 8601 format (e.g., "2024-10-29T17:22:57.587223-08:00").
        /// </summary>
        [JsonProperty("created_at")]
        [DataMember(Name = "created_at", EmitDefaultValue = false)]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the business type of the vendor.  
        /// Common types include "Individual", "Corporation", etc.
        /// </summary>
        [JsonProperty("business_type")]
        [DataMember(Name = "business_type", EmitDefaultValue = false)]
        public string BusinessType { get; set; }

        /// <summary>
        /// Gets or sets the legal business name of the vendor.
        /// </summary>
        [JsonProperty("legal_name")]
        [DataMember(Name = "legal_name", EmitDefaultValue = false)]
        public string LegalName { get; set; }

        /// <summary>
        /// Gets or sets whether the vendor is currently active.  
        /// Vendors marked as inactive may be retained for record-keeping but should not be used for new transactions.
        /// </summary>
        [JsonProperty("is_active")]
        [DataMember(Name = "is_active", EmitDefaultValue = false)]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Gets or sets an official reference for the vendor.  
        /// This could be a registration number, license number, or other official identifier.
        /// </summary>
        [JsonProperty("official_ref")]
        [DataMember(Name = "official_ref", EmitDefaultValue = false)]
        public string OfficialRef { get; set; }

        /// <summary>
        /// Gets or sets the official tax reference number for the vendor.  
        /// This is commonly used for tax filings and compliance purposes.
        /// </summary>
        [JsonProperty("official_tax_ref")]
        [DataMember(Name = "official_tax_ref", EmitDefaultValue = false)]
        public string OfficialTaxRef { get; set; }

        /// <summary>
        /// Gets or sets the vendor's localization settings (e.g., country, language, and locale preferences).
        /// </summary>
        [JsonProperty("localization")]
        [DataMember(Name = "localization", EmitDefaultValue = false)]
        public AIDoc_Localization Localization { get; set; }

        /// <summary>
        /// Gets or sets the vendor's email addresses.  
        /// Can contain multiple email addresses in a collection.
        /// </summary>
        [JsonProperty("emails")]
        [DataMember(Name = "emails", EmitDefaultValue = false)]
        public System.Collections.Generic.List<string> Emails { get; set; }

        /// <summary>
        /// Gets or sets the vendor's associated website URLs.  
        /// Can contain multiple website addresses.
        /// </summary>
        [JsonProperty("urls")]
        [DataMember(Name = "urls", EmitDefaultValue = false)]
        public System.Collections.Generic.List<string> Urls { get; set; }

        /// <summary>
        /// Gets or sets the vendor's addresses.  
        /// Each address follows the model defined in <see cref="AIDoc_Address"/>.
        /// </summary>
        [JsonProperty("addresses")]
        [DataMember(Name = "addresses", EmitDefaultValue = false)]
        public System.Collections.Generic.List<AIDoc_Address> Addresses { get; set; }

        /// <summary>
        /// Gets or sets the vendor's phone numbers.  
        /// Supports multiple phone numbers for different contact purposes.
        /// </summary>
        [JsonProperty("phone_numbers")]
        [DataMember(Name = "phone_numbers", EmitDefaultValue = false)]
        public System.Collections.Generic.List<string> PhoneNumbers { get; set; }

        /// <summary>
        /// Gets or sets the vendor's preferences related to transactions, such as base currency and tax rates.
        /// </summary>
        [JsonProperty("preferences")]
        [DataMember(Name = "preferences", EmitDefaultValue = false)]
        public AIDoc_VendorPreferences Preferences { get; set; }
    }
}
