using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// All four options are optional. A null option is omitted from the JSON through
    /// EmitDefaultValue=false, so the service sees the key as absent, not as null.
    /// </summary>
    [DataContract]
    public class APPipelineConfig : IEquatable<APPipelineConfig>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="APPipelineConfig" /> class.
        /// </summary>
        /// <param name="generalLedgerCoding">generalLedgerCoding.</param>
        /// <param name="purchaseOrderMatching">purchaseOrderMatching.</param>
        /// <param name="recommendedTrustedTransaction">recommendedTrustedTransaction.</param>
        /// <param name="documentSplit">documentSplit.</param>
        public APPipelineConfig(object generalLedgerCoding = default(object), object purchaseOrderMatching = default(object), object recommendedTrustedTransaction = default(object), object documentSplit = default(object))
        {
            // The constructor does no checks. Any of the arguments, including all of them, may be
            // null.
            this.GeneralLedgerCoding = generalLedgerCoding;
            this.PurchaseOrderMatching = purchaseOrderMatching;
            this.RecommendedTrustedTransaction = recommendedTrustedTransaction;
            this.DocumentSplit = documentSplit;
        }

        /// <summary>
        /// Gets or Sets GeneralLedgerCoding
        /// </summary>
        [DataMember(Name="general_ledger_coding", EmitDefaultValue=false)]
        public object GeneralLedgerCoding { get; set; }

        /// <summary>
        /// Gets or Sets PurchaseOrderMatching
        /// </summary>
        [DataMember(Name="purchase_order_matching", EmitDefaultValue=false)]
        public object PurchaseOrderMatching { get; set; }

        /// <summary>
        /// Gets or Sets RecommendedTrustedTransaction
        /// </summary>
        [DataMember(Name="recommended_trusted_transaction", EmitDefaultValue=false)]
        public object RecommendedTrustedTransaction { get; set; }

        /// <summary>
        /// Gets or Sets DocumentSplit
        /// </summary>
        [DataMember(Name="document_split", EmitDefaultValue=false)]
        public object DocumentSplit { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class APPipelineConfig {\n");
            sb.Append("  GeneralLedgerCoding: ").Append(GeneralLedgerCoding).Append("\n");
            sb.Append("  PurchaseOrderMatching: ").Append(PurchaseOrderMatching).Append("\n");
            sb.Append("  RecommendedTrustedTransaction: ").Append(RecommendedTrustedTransaction).Append("\n");
            sb.Append("  DocumentSplit: ").Append(DocumentSplit).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output uses the DataMember snake_case keys and omits null options.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-APPipelineConfig argument, or null, compares unequal.
            return this.Equals(input as APPipelineConfig);
        }

        /// <summary>
        /// Returns true if APPipelineConfig instances are equal
        /// </summary>
        /// <param name="input">Instance of APPipelineConfig to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(APPipelineConfig input)
        {
            if (input == null)
                return false;

            // Members are typed object, so == compares references. Value equality comes only from
            // the member's own Equals, called when this side is non-null.
            return 
                (
                    this.GeneralLedgerCoding == input.GeneralLedgerCoding ||
                    (this.GeneralLedgerCoding != null &&
                    this.GeneralLedgerCoding.Equals(input.GeneralLedgerCoding))
                ) && 
                (
                    this.PurchaseOrderMatching == input.PurchaseOrderMatching ||
                    (this.PurchaseOrderMatching != null &&
                    this.PurchaseOrderMatching.Equals(input.PurchaseOrderMatching))
                ) && 
                (
                    this.RecommendedTrustedTransaction == input.RecommendedTrustedTransaction ||
                    (this.RecommendedTrustedTransaction != null &&
                    this.RecommendedTrustedTransaction.Equals(input.RecommendedTrustedTransaction))
                ) && 
                (
                    this.DocumentSplit == input.DocumentSplit ||
                    (this.DocumentSplit != null &&
                    this.DocumentSplit.Equals(input.DocumentSplit))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Equal instances hash equally because both methods skip null members the same way.
            // Mutating an option after hashing breaks lookups in hash-based collections.
            unchecked // Overflow is fine, just wrap
            {
                // If only DocumentSplit is set, with hash 3, the result is 41*59+3 = 2422. With
                // all members null, it stays 41.
                int hashCode = 41;
                if (this.GeneralLedgerCoding != null)
                    hashCode = hashCode * 59 + this.GeneralLedgerCoding.GetHashCode();
                if (this.PurchaseOrderMatching != null)
                    hashCode = hashCode * 59 + this.PurchaseOrderMatching.GetHashCode();
                if (this.RecommendedTrustedTransaction != null)
                    hashCode = hashCode * 59 + this.RecommendedTrustedTransaction.GetHashCode();
                if (this.DocumentSplit != null)
                    hashCode = hashCode * 59 + this.DocumentSplit.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Always valid. Nothing is checked.
            yield break;
        }
    }
}
