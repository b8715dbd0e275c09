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
    /// SplitPrediction_
    /// </summary>
    [DataContract]
    public class SplitPrediction_ : IEquatable<SplitPrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitPrediction_" /> class.
        /// </summary>
        /// <param name="needsSplit">needsSplit.</param>
        /// <param name="recommendation">recommendation.</param>
        public SplitPrediction_(Object needsSplit = default(Object), Object recommendation = default(Object))
        {
            // Neither field is required; null is kept and later left out of the JSON.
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
            sb.Append("class SplitPrediction_ {\n");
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
            // Any other type, or null, yields false through the typed overload.
            return this.Equals(input as SplitPrediction_);
        }

        /// <summary>
        /// Returns true if SplitPrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitPrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitPrediction_ input)
        {
            if (input == null)
            {
                return false;
            }
            // A reference match, including both null, short-circuits; otherwise the left field's
            // Equals is used.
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
                // Only non-null fields are folded in as hash*59 + field hash. With both fields
                // null, the result stays 41.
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
            // Validation is a no-op and always passes.
            yield break;
        }
    }
}
