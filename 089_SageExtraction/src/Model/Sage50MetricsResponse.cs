using System;
using System.Linq;
using System.IO;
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
    /// Sage50MetricsResponse
    /// </summary>
    [DataContract]
    public class Sage50MetricsResponse : IEquatable<Sage50MetricsResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Sage50MetricsResponse" /> class.
        /// </summary>
        /// <param name="runCount">runCount (required).</param>
        /// <param name="feedbackCount">feedbackCount (required).</param>
        /// <param name="feedbackCreditCount">feedbackCreditCount (required).</param>
        public Sage50MetricsResponse(Object runCount = default(Object), Object feedbackCount = default(Object), Object feedbackCreditCount = default(Object))
        {
            // to ensure "runCount" is required (not null)
            if (runCount == null)
            {
                // Checks run in parameter order, so a null runCount throws before feedbackCount is
                // even looked at.
                throw new InvalidDataException("runCount is a required property for Sage50MetricsResponse and cannot be null");
            }
            else
            {
                // Only construction enforces non-null; the public setter accepts null afterwards.
                this.RunCount = runCount;
            }
            // to ensure "feedbackCount" is required (not null)
            if (feedbackCount == null)
            {
                throw new InvalidDataException("feedbackCount is a required property for Sage50MetricsResponse and cannot be null");
            }
            else
            {
                this.FeedbackCount = feedbackCount;
            }
            // to ensure "feedbackCreditCount" is required (not null)
            if (feedbackCreditCount == null)
            {
                throw new InvalidDataException("feedbackCreditCount is a required property for Sage50MetricsResponse and cannot be null");
            }
            else
            {
                this.FeedbackCreditCount = feedbackCreditCount;
            }
        }
        
        /// <summary>
        /// Gets or Sets RunCount
        /// </summary>
        [DataMember(Name="run_count", EmitDefaultValue=false)]
        public Object RunCount { get; set; }

        /// <summary>
        /// Gets or Sets FeedbackCount
        /// </summary>
        [DataMember(Name="feedback_count", EmitDefaultValue=false)]
        public Object FeedbackCount { get; set; }

        /// <summary>
        /// Gets or Sets FeedbackCreditCount
        /// </summary>
        [DataMember(Name="feedback_credit_count", EmitDefaultValue=false)]
        public Object FeedbackCreditCount { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Sage50MetricsResponse {\n");
            sb.Append("  RunCount: ").Append(RunCount).Append("\n");
            sb.Append("  FeedbackCount: ").Append(FeedbackCount).Append("\n");
            sb.Append("  FeedbackCreditCount: ").Append(FeedbackCreditCount).Append("\n");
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
            // A different type, or null, becomes null through 'as' and compares unequal.
            return this.Equals(input as Sage50MetricsResponse);
        }

        /// <summary>
        /// Returns true if Sage50MetricsResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of Sage50MetricsResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Sage50MetricsResponse input)
        {
            if (input == null)
            {
                return false;
            }
            // Fields are equal when they are the same reference or the left value's Equals agrees.
            // Equality therefore follows the runtime type stored in each Object field.
            return 
                (
                    this.RunCount == input.RunCount ||
                    (this.RunCount != null &&
                    this.RunCount.Equals(input.RunCount))
                ) && 
                (
                    this.FeedbackCount == input.FeedbackCount ||
                    (this.FeedbackCount != null &&
                    this.FeedbackCount.Equals(input.FeedbackCount))
                ) && 
                (
                    this.FeedbackCreditCount == input.FeedbackCreditCount ||
                    (this.FeedbackCreditCount != null &&
                    this.FeedbackCreditCount.Equals(input.FeedbackCreditCount))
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
                // Seed 41, then hash*59 + field hash for each non-null field. For example, with
                // only RunCount hashing to 3, the result is 41*59+3 = 2422.
                int hashCode = 41;
                if (this.RunCount != null)
                    hashCode = hashCode * 59 + this.RunCount.GetHashCode();
                if (this.FeedbackCount != null)
                    hashCode = hashCode * 59 + this.FeedbackCount.GetHashCode();
                if (this.FeedbackCreditCount != null)
                    hashCode = hashCode * 59 + this.FeedbackCreditCount.GetHashCode();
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
            // Always reports no validation errors.
            yield break;
        }
    }
}
