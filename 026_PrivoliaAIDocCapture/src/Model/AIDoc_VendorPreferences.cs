using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Vendor-level settings sent alongside vendor data. The tax rate and ledger account are plain
    /// strings, so any parsing is left to the code that reads them. IsTestClient is nullable and,
    /// unlike the other members, has EmitDefaultValue = true. A serializer that honors DataMember
    /// therefore writes it even when it is null.
    /// </summary>
    public class AIDoc_VendorPreferences
    {
        /// <summary>
        /// Gets or sets the base currency for the vendor's financial transactions.  
        /// This represents the currency type used by the vendor (e.g., "CAD").
        /// </summary>
        [JsonProperty("base_currency")]
        [DataMember(Name = "base_currency", EmitDefaultValue = false)]
        public string BaseCurrency { get; set; }

        /// <summary>
        /// Gets or sets the preferred date format for the vendor's transactions.  
        /// The format follows a standard date-time representation (e.g., "2025-03-05T11:39:29.587223-08:00").
        /// </summary>
        [JsonProperty("date_format")]
        [DataMember(Name = "date_format", EmitDefaultValue = false)]
        public string DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the default tax rate applied to the vendor's transactions.  
        /// This value is typically used in invoice calculations and tax-related operations.
        /// </summary>
        [JsonProperty("default_tax_rate")]
        [DataMember(Name = "default_tax_rate", EmitDefaultValue = false)]
        public string DefaultTaxRate { get; set; }

        /// <summary>
        /// Gets or sets the default ledger account used for categorizing financial transactions.  
        /// This represents the account under which the vendor's expenses or revenues will be recorded.
        /// </summary>
        [JsonProperty("default_ledger_account")]
        [DataMember(Name = "default_ledger_account", EmitDefaultValue = false)]
        public string DefaultLedgerAccount { get; set; }

        /// <summary>
        /// Gets or sets whether the vendor is a test client.
        /// When true, this indicates that the vendor is being used for testing purposes.
        /// </summary>
        [JsonProperty("is_test_client")]
        [DataMember(Name = "is_test_client", EmitDefaultValue = true)]
        public bool? IsTestClient { get; set; }
    }
}
