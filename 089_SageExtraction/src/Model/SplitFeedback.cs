using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.Extraction.Client;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// SplitFeedback
    /// </summary>
    [DataContract]
    public class SplitFeedback : IEquatable<SplitFeedback>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitFeedback" /> class.
        /// </summary>
        /// <param name="needsSplit">needsSplit.</param>
        /// <param name="recommendation">recommendation.</param>
        public SplitFeedback(Object needsSplit = default(Object), Object recommendation = default(Object))
        {
            // Both fields are optional, so null is accepted and simply omitted from JSON.
            this.NeedsSplit = needsSplit;
            this.Recommendation = recommendation;
        }
        
        /// <summary>
        /// Gets or Sets NeedsSplit
        /// </summary>
        [DataMember(Name="needs_split", EmitDefaultValue=false)]
        public Object NeedsSplit { get; set; }

        /// <summary>
        /// Gets or Sets Recommendation
        /// </summary>
        [DataMember(Name="recommendation", EmitDefaultValue=false)]
        public Object Recommendation { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class SplitFeedback {\n");
            sb.Append("  NeedsSplit: ").Append(NeedsSplit).Append("\n");
            sb.Append("  Recommendation: ").Append(Recommendation).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Non-SplitFeedback arguments become null through 'as' and compare unequal.
            return this.Equals(input as SplitFeedback);
        }

        /// <summary>
        /// Returns true if SplitFeedback instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitFeedback to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitFeedback input)
        {
            if (input == null)
            {
                return false;
            }
            // Two null fields count as equal through the reference check; otherwise the left
            // value's Equals decides.
            return 
                (
                    this.NeedsSplit == input.NeedsSplit ||
                    (this.NeedsSplit != null &&
                    this.NeedsSplit.Equals(input.NeedsSplit))
                ) && 
                (
                    this.Recommendation == input.Recommendation ||
                    (this.Recommendation != null &&
                    this.Recommendation.Equals(input.Recommendation))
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
                // Null fields are skipped. With both fields null, the hash is the bare seed 41.
                int hashCode = 41;
                if (this.NeedsSplit != null)
                    hashCode = hashCode * 59 + this.NeedsSplit.GetHashCode();
                if (this.Recommendation != null)
                    hashCode = hashCode * 59 + this.Recommendation.GetHashCode();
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
            // No validation rules; this always yields an empty result.
            yield break;
        }
    }
}
