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
    /// UI feedback from corrections
    /// </summary>
    [DataContract]
    public class AccountsPayableFeedback : IEquatable<AccountsPayableFeedback>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableFeedback" /> class.
        /// </summary>
        /// <param name="orchestrationId">orchestrationId (required).</param>
        /// <param name="extraction">extraction.</param>
        /// <param name="generalLedger">generalLedger.</param>
        /// <param name="poMatching">poMatching.</param>
        public AccountsPayableFeedback(object orchestrationId = default(object), object extraction = default(object), object generalLedger = default(object), object poMatching = default(object))
        {
            // to ensure "orchestrationId" is required (not null)
            if (orchestrationId == null)
            {
                // The null check runs before any property is assigned, so a failed construction
                // leaves no partly built instance behind. The exception type is
                // System.IO.InvalidDataException, not ArgumentNullException.
                throw new InvalidDataException("orchestrationId is a required property for AccountsPayableFeedback and cannot be null");
            }
            // Only the constructor enforces the required rule. The setters are public, so
            // OrchestrationId can still be set to null later.
            OrchestrationId = orchestrationId;
            Extraction = extraction;
            GeneralLedger = generalLedger;
            PoMatching = poMatching;
        }
        
        /// <summary>
        /// Gets or Sets OrchestrationId
        /// </summary>
        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }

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
        /// Gets or Sets PoMatching
        /// </summary>
        [DataMember(Name="po_matching", EmitDefaultValue=false)]
        public object PoMatching { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // StringBuilder.Append(object) writes nothing for a null value, so an unset field
            // shows as an empty value after its label.
            sb.Append("class AccountsPayableFeedback {\n");
            sb.Append("  OrchestrationId: ").Append(OrchestrationId).Append("\n");
            sb.Append("  Extraction: ").Append(Extraction).Append("\n");
            sb.Append("  GeneralLedger: ").Append(GeneralLedger).Append("\n");
            sb.Append("  PoMatching: ").Append(PoMatching).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataMember names, so keys come out snake_case, such as
            // "orchestration_id". EmitDefaultValue=false leaves null properties out entirely.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableFeedback);
        }

        /// <summary>
        /// Returns true if AccountsPayableFeedback instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableFeedback to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableFeedback input)
        {
            if (input == null)
                return false;

            // Each field matches if both references are the same (which covers both being null) or
            // if the left value's own Equals agrees. Because the fields are typed object, this is
            // boxed-value equality for primitives and usually reference equality for collections.
            return 
                (
                    OrchestrationId == input.OrchestrationId ||
                    (OrchestrationId != null &&
                    OrchestrationId.Equals(input.OrchestrationId))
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
                    PoMatching == input.PoMatching ||
                    (PoMatching != null &&
                    PoMatching.Equals(input.PoMatching))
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
                // Seed 41 and multiplier 59, with null fields skipped. Example: an instance
                // holding only OrchestrationId with hash 7 gives 41*59+7 = 2426. Because the
                // properties are mutable, changing one after the instance is stored in a hash set
                // or dictionary strands it under its old hash.
                int hashCode = 41;
                if (OrchestrationId != null)
                    hashCode = hashCode * 59 + OrchestrationId.GetHashCode();
                if (Extraction != null)
                    hashCode = hashCode * 59 + Extraction.GetHashCode();
                if (GeneralLedger != null)
                    hashCode = hashCode * 59 + GeneralLedger.GetHashCode();
                if (PoMatching != null)
                    hashCode = hashCode * 59 + PoMatching.GetHashCode();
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
            // Nothing is checked here, so DataAnnotations validation always passes, even for a
            // null OrchestrationId.
            yield break;
        }
    }
}
