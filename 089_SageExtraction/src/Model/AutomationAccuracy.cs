using System;
using System.Linq;
using System.IO;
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
    /// All three members are required, but only the constructor checks that. Serialized keys are
    /// automation, accuracy and threshold, and nulls are omitted.
    /// </summary>
    [DataContract]
    public class AutomationAccuracy : IEquatable<AutomationAccuracy>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutomationAccuracy" /> class.
        /// </summary>
        /// <param name="automation">automation (required).</param>
        /// <param name="accuracy">accuracy (required).</param>
        /// <param name="threshold">threshold (required).</param>
        public AutomationAccuracy(object automation = default(object), object accuracy = default(object), object threshold = default(object))
        {
            // to ensure "automation" is required (not null)
            if (automation == null)
            {
                // InvalidDataException comes from System.IO, which is why that namespace is
                // imported.
                throw new InvalidDataException("automation is a required property for AutomationAccuracy and cannot be null");
            }
            else
            {
                Automation = automation;
            }
            // to ensure "accuracy" is required (not null)
            if (accuracy == null)
            {
                throw new InvalidDataException("accuracy is a required property for AutomationAccuracy and cannot be null");
            }
            else
            {
                Accuracy = accuracy;
            }
            // to ensure "threshold" is required (not null)
            if (threshold == null)
            {
                throw new InvalidDataException("threshold is a required property for AutomationAccuracy and cannot be null");
            }
            else
            {
                Threshold = threshold;
            }
        }

        /// <summary>
        /// Gets or Sets Automation
        /// </summary>
        [DataMember(Name="automation", EmitDefaultValue=false)]
        public object Automation { get; set; }

        /// <summary>
        /// Gets or Sets Accuracy
        /// </summary>
        [DataMember(Name="accuracy", EmitDefaultValue=false)]
        public object Accuracy { get; set; }

        /// <summary>
        /// Gets or Sets Threshold
        /// </summary>
        [DataMember(Name="threshold", EmitDefaultValue=false)]
        public object Threshold { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AutomationAccuracy {\n");
            sb.Append("  Automation: ").Append(Automation).Append("\n");
            sb.Append("  Accuracy: ").Append(Accuracy).Append("\n");
            sb.Append("  Threshold: ").Append(Threshold).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A required member set to null after construction is silently dropped from this JSON,
            // since EmitDefaultValue=false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The cast gives null for a foreign type, and that yields false.
            return this.Equals(input as AutomationAccuracy);
        }

        /// <summary>
        /// Returns true if AutomationAccuracy instances are equal
        /// </summary>
        /// <param name="input">Instance of AutomationAccuracy to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AutomationAccuracy input)
        {
            if (input == null)
                return false;

            // Members are object-typed, so boxed numbers are compared through Equals, not ==. Two
            // boxed 0.9 values match only through the Equals branch.
            return 
                (
                    this.Automation == input.Automation ||
                    (this.Automation != null &&
                    this.Automation.Equals(input.Automation))
                ) && 
                (
                    this.Accuracy == input.Accuracy ||
                    (this.Accuracy != null &&
                    this.Accuracy.Equals(input.Accuracy))
                ) && 
                (
                    this.Threshold == input.Threshold ||
                    (this.Threshold != null &&
                    this.Threshold.Equals(input.Threshold))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // If accuracy and threshold were reassigned after hashing, a hash set holding the
            // instance would miss it.
            unchecked // Overflow is fine, just wrap
            {
                // If all members are set with hashes 1, 2 and 3, the result is
                // ((41*59+1)*59+2)*59+3 = 8420542.
                int hashCode = 41;
                if (this.Automation != null)
                    hashCode = hashCode * 59 + this.Automation.GetHashCode();
                if (this.Accuracy != null)
                    hashCode = hashCode * 59 + this.Accuracy.GetHashCode();
                if (this.Threshold != null)
                    hashCode = hashCode * 59 + this.Threshold.GetHashCode();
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
            // Always valid, even when a setter has nulled a required member.
            yield break;
        }
    }
}
