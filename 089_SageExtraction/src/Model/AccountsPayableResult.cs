using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{ 
    /// <summary>
    /// Result of a processing run. Only Metadata is required. Every other section is optional and
    /// is typed object, so its shape is whatever the deserializer produced.
    /// </summary>
    [DataContract]
    public class AccountsPayableResult : IEquatable<AccountsPayableResult>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableResult" /> class.
        /// </summary>
        /// <param name="metadata">metadata (required).</param>
        /// <param name="extraction">extraction.</param>
        /// <param name="generalLedger">generalLedger.</param>
        /// <param name="ocr">ocr.</param>
        /// <param name="poMatching">poMatching.</param>
        /// <param name="rtt">rtt.</param>
        public AccountsPayableResult(AccountsPayableResultMetadata metadata = default(AccountsPayableResultMetadata), object extraction = default(object), object generalLedger = default(object), object ocr = default(object), object poMatching = default(object), object rtt = default(object))
        {
            // to ensure "metadata" is required (not null)
            if (metadata == null)
            {
                // Checked before any assignment, so a throwing constructor sets nothing. A public
                // setter can still clear Metadata later.
                throw new InvalidDataException("metadata is a required property for AccountsPayableResult and cannot be null");
            }
            Metadata = metadata;
            Extraction = extraction;
            GeneralLedger = generalLedger;
            Ocr = ocr;
            PoMatching = poMatching;
            Rtt = rtt;
        }
        
        /// <summary>
        /// Gets or Sets Metadata
        /// </summary>
        [DataMember(Name="metadata", EmitDefaultValue=false)]
        public AccountsPayableResultMetadata Metadata { get; set; }

        /// <summary>
        /// Gets or Sets Extraction
        /// </summary>
        [DataMember(Name="extraction", EmitDefaultValue=false)]
        public object Extraction { get; set; }

        /// <summary>
        /// Gets or Sets GeneralLedger
        /// </summary>
        [DataMember(Name="general_ledger", EmitDefaultValue=false)]
        public object GeneralLedger { get; set; }

        /// <summary>
        /// Gets or Sets Ocr
        /// </summary>
        [DataMember(Name="ocr", EmitDefaultValue=false)]
        public object Ocr { get; set; }

        /// <summary>
        /// Gets or Sets PoMatching
        /// </summary>
        [DataMember(Name="po_matching", EmitDefaultValue=false)]
        public object PoMatching { get; set; }

        /// <summary>
        /// Gets or Sets Rtt
        /// </summary>
        [DataMember(Name="rtt", EmitDefaultValue=false)]
        public object Rtt { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableResult {\n");
            // A nested model appends through its own ToString, which already ends in a newline, so
            // the nested block is followed by an extra blank line.
            sb.Append("  Metadata: ").Append(Metadata).Append("\n");
            sb.Append("  Extraction: ").Append(Extraction).Append("\n");
            sb.Append("  GeneralLedger: ").Append(GeneralLedger).Append("\n");
            sb.Append("  Ocr: ").Append(Ocr).Append("\n");
            sb.Append("  PoMatching: ").Append(PoMatching).Append("\n");
            sb.Append("  Rtt: ").Append(Rtt).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The nested metadata serializes under "metadata" with its own snake_case keys. Null
            // sections are omitted from the output rather than written as null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableResult);
        }

        /// <summary>
        /// Returns true if AccountsPayableResult instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableResult to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableResult input)
        {
            if (input == null)
                return false;

            // Metadata is compared through AccountsPayableResultMetadata.Equals, field by field.
            // The object-typed sections fall back to their runtime type's Equals.
            return 
                (
                    Metadata == input.Metadata ||
                    (Metadata != null &&
                    Metadata.Equals(input.Metadata))
                ) && 
                (
                    Extraction == input.Extraction ||
                    (Extraction != null &&
                    Extraction.Equals(input.Extraction))
                ) && 
                (
                    GeneralLedger == input.GeneralLedger ||
                    (GeneralLedger != null &&
                    GeneralLedger.Equals(input.GeneralLedger))
                ) && 
                (
                    Ocr == input.Ocr ||
                    (Ocr != null &&
                    Ocr.Equals(input.Ocr))
                ) && 
                (
                    PoMatching == input.PoMatching ||
                    (PoMatching != null &&
                    PoMatching.Equals(input.PoMatching))
                ) && 
                (
                    Rtt == input.Rtt ||
                    (Rtt != null &&
                    Rtt.Equals(input.Rtt))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Same 41/59 scheme as the other models. A null section adds nothing, so two
                // results differing only by a null versus an absent section still hash alike,
                // which is consistent with Equals.
                int hashCode = 41;
                if (Metadata != null)
                    hashCode = hashCode * 59 + Metadata.GetHashCode();
                if (Extraction != null)
                    hashCode = hashCode * 59 + Extraction.GetHashCode();
                if (GeneralLedger != null)
                    hashCode = hashCode * 59 + GeneralLedger.GetHashCode();
                if (Ocr != null)
                    hashCode = hashCode * 59 + Ocr.GetHashCode();
                if (PoMatching != null)
                    hashCode = hashCode * 59 + PoMatching.GetHashCode();
                if (Rtt != null)
                    hashCode = hashCode * 59 + Rtt.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No property rules are enforced here, so validation always succeeds.
            yield break;
        }
    }
}
