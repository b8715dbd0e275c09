using Newtonsoft.Json;
using System.Runtime.Serialization;


namespace Privolia.AIDocCapture.Model
{

    /// <summary>
    /// Optional per-request switches for the service's extra checks. Each property carries the same
    /// snake_case key in JsonProperty and DataMember, so either serializer writes the same field
    /// names. The nested blocks are null until set. CheckDuplicates starts as true, and Json.NET
    /// keeps that value when a payload omits check_duplicates. With EmitDefaultValue = false, a
    /// serializer that honors it skips a member equal to its type default. That default is null for
    /// the blocks and false, not true, for CheckDuplicates.
    /// </summary>
    public class AIDoc_OverrideParameters
    {
        /// <summary>
        /// Gets or sets the general ledger coding parameters.
        /// Controls how General Ledger account codes are extracted and reported in review results.
        /// </summary>
        /// <value>
        /// A <see cref="AIDoc_Glcoding"/> object containing GL coding configuration.
        /// </value>
        [JsonProperty("glcoding")]
        [DataMember(Name = "glcoding", EmitDefaultValue = false)]
        public AIDoc_Glcoding Glcoding { get; set; }
        /// <summary>
        /// Gets or sets the email fraud detection parameters.
        /// Controls detection of potential email fraud patterns or spoofing attempts.
        /// </summary>
        /// <value>
        /// A <see cref="AIDoc_EmailFraud"/> object containing email fraud detection configuration.
        /// </value>
        [JsonProperty("email_fraud")]
        [DataMember(Name = "email_fraud", EmitDefaultValue = false)]
        public AIDoc_EmailFraud EmailFraud { get; set; }

        /// <summary>
        /// Gets or sets the PO (Purchase Order) matching parameters.
        /// Controls how purchase orders are matched to invoices and the associated reporting.
        /// </summary>
        /// <value>
        /// A <see cref="AIDoc_PoMatching"/> object containing PO matching configuration.
        /// </value>
        [JsonProperty("po_matching")]
        [DataMember(Name = "po_matching", EmitDefaultValue = false)]
        public AIDoc_PoMatching PoMatching { get; set; }
        /// <summary>
        /// Gets or sets the real-time tax (RTT) parameters.
        /// Controls real-time tax calculations and reporting for financial transactions.
        /// </summary>
        /// <value>
        /// A <see cref="AIDoc_Rtt"/> object containing real-time tax configuration.
        /// </value>
        [JsonProperty("rtt")]
        [DataMember(Name = "rtt", EmitDefaultValue = false)]
        public AIDoc_Rtt Rtt { get; set; }

        /// <summary>
        /// Gets or sets the vendor management system (VMS) parameters.
        /// Controls vendor management system integration and vendor-related reporting.
        /// </summary>
        /// <value>
        /// A <see cref="AIDoc_Vms"/> object containing VMS configuration.
        /// </value>
        [JsonProperty("vms")]
        [DataMember(Name = "vms", EmitDefaultValue = false)]
        public AIDoc_Vms Vms { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to check for duplicate transaction uploads.
        /// When set to true, the system check for duplicate transaction uploads and the report will include duplication status.
        /// This checking helps prevent duplicate data entry and ensures data integrity in the reporting.
        /// </summary>
        /// <value>
        /// <c>true</c> to check for duplicates; <c>false</c> to skip duplicate checking. 
        /// Default is <c>true</c>.
        /// </value>
        [JsonProperty("check_duplicates")]
        [DataMember(Name = "check_duplicates", EmitDefaultValue = false)]
        public bool CheckDuplicates { get; set; } = true;
    }
}
