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
    /// SplitResult
    /// </summary>
    [DataContract]
    public class SplitResult : IEquatable<SplitResult>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitResult" /> class.
        /// </summary>
        /// <param name="needsSplit">needsSplit.</param>
        /// <param name="recommendation">recommendation.</param>
        public SplitResult(Object needsSplit = default(Object), Object recommendation = default(Object))
        {
            // Both fields are optional; a null value is omitted from JSON.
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
            sb.Append("class SplitResult {\n");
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
            // Another type, or null, yields false.
            return this.Equals(input as SplitResult);
        }

        /// <summary>
        /// Returns true if SplitResult instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitResult to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitResult input)
        {
            if (input == null)
            {
                return false;
            }
            // A reference match covers the both-null case; otherwise the left value's Equals
            // decides.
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
                // With both fields null the hash is 41. For example, with only NeedsSplit hashing
                // to 1, the result is 41*59+1 = 2420.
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
            // Validation always succeeds.
            yield break;
        }
    }
}
