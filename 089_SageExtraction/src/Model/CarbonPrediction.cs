using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// CarbonPrediction
    /// </summary>
    [DataContract]
    public class CarbonPrediction :  IEquatable<CarbonPrediction>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CarbonPrediction" /> class.
        /// </summary>
        /// <param name="internalId">internalId (required).</param>
        /// <param name="orchestrationId">orchestrationId (required).</param>
        /// <param name="value">value (required).</param>
        /// <param name="confidence">confidence (required).</param>
        /// <param name="tagged">tagged (required).</param>
        /// <param name="modelIds">modelIds (required).</param>
        public CarbonPrediction(object internalId = default(object), object orchestrationId = default(object), object value = default(object), object confidence = default(object), object tagged = default(object), object modelIds = default(object))
        {
             // to ensure "internalId" is required (not null)
            if (internalId == null)
            {
                // With every parameter defaulting to null, a call that leaves out any argument
                // throws here or in a later check.
                throw new InvalidDataException("internalId is a required property for CarbonPrediction and cannot be null");
            }
            else
            {
                this.InternalId = internalId;
            }
             // to ensure "orchestrationId" is required (not null)
            if (orchestrationId == null)
            {
                throw new InvalidDataException("orchestrationId is a required property for CarbonPrediction and cannot be null");
            }
            else
            {
                // Ids are plain objects, so the service may return them as any JSON type; no
                // conversion is done.
                this.OrchestrationId = orchestrationId;
            }
             // to ensure "value" is required (not null)
            if (value == null)
            {
                throw new InvalidDataException("value is a required property for CarbonPrediction and cannot be null");
            }
            else
            {
                this.Value = value;
            }
             // to ensure "confidence" is required (not null)
            if (confidence == null)
            {
                throw new InvalidDataException("confidence is a required property for CarbonPrediction and cannot be null");
            }
            else
            {
                // Confidence has no range check; any non-null value is accepted.
                this.Confidence = confidence;
            }
             // to ensure "tagged" is required (not null)
            if (tagged == null)
            {
                throw new InvalidDataException("tagged is a required property for CarbonPrediction and cannot be null");
            }
            else
            {
                this.Tagged = tagged;
            }
             // to ensure "modelIds" is required (not null)
            if (modelIds == null)
            {
                throw new InvalidDataException("modelIds is a required property for CarbonPrediction and cannot be null");
            }
            else
            {
                // ModelIds is stored as given; if it is a collection, Equals below compares it by
                // reference, not by content.
                this.ModelIds = modelIds;
            }
        }
        
        /// <summary>
        /// Gets or Sets InternalId
        /// </summary>
        [DataMember(Name="internal_id", EmitDefaultValue=false)]
        public object InternalId { get; set; }

        /// <summary>
        /// Gets or Sets OrchestrationId
        /// </summary>
        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="value", EmitDefaultValue=false)]
        public object Value { get; set; }

        /// <summary>
        /// Gets or Sets Confidence
        /// </summary>
        [DataMember(Name="confidence", EmitDefaultValue=false)]
        public object Confidence { get; set; }

        /// <summary>
        /// Gets or Sets Tagged
        /// </summary>
        [DataMember(Name="tagged", EmitDefaultValue=false)]
        public object Tagged { get; set; }

        /// <summary>
        /// Gets or Sets ModelIds
        /// </summary>
        [DataMember(Name="model_ids", EmitDefaultValue=false)]
        public object ModelIds { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CarbonPrediction {\n");
            sb.Append("  InternalId: ").Append(InternalId).Append("\n");
            sb.Append("  OrchestrationId: ").Append(OrchestrationId).Append("\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
            sb.Append("  Confidence: ").Append(Confidence).Append("\n");
            sb.Append("  Tagged: ").Append(Tagged).Append("\n");
            sb.Append("  ModelIds: ").Append(ModelIds).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Members with a null value are omitted from the JSON because EmitDefaultValue is
            // false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as CarbonPrediction);
        }

        /// <summary>
        /// Returns true if CarbonPrediction instances are equal
        /// </summary>
        /// <param name="input">Instance of CarbonPrediction to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CarbonPrediction input)
        {
            if (input == null)
                return false;

            // Fields compare by reference or by the stored object's Equals, so collection-valued
            // fields such as ModelIds only match the very same instance.
            return 
                (
                    this.InternalId == input.InternalId ||
                    (this.InternalId != null &&
                    this.InternalId.Equals(input.InternalId))
                ) && 
                (
                    this.OrchestrationId == input.OrchestrationId ||
                    (this.OrchestrationId != null &&
                    this.OrchestrationId.Equals(input.OrchestrationId))
                ) && 
                (
                    this.Value == input.Value ||
                    (this.Value != null &&
                    this.Value.Equals(input.Value))
                ) && 
                (
                    this.Confidence == input.Confidence ||
                    (this.Confidence != null &&
                    this.Confidence.Equals(input.Confidence))
                ) && 
                (
                    this.Tagged == input.Tagged ||
                    (this.Tagged != null &&
                    this.Tagged.Equals(input.Tagged))
                ) && 
                (
                    this.ModelIds == input.ModelIds ||
                    (this.ModelIds != null &&
                    this.ModelIds.Equals(input.ModelIds))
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
                // Same 41/59 fold as the other models; field order matters, so reordering lines
                // changes every hash.
                int hashCode = 41;
                if (this.InternalId != null)
                    hashCode = hashCode * 59 + this.InternalId.GetHashCode();
                if (this.OrchestrationId != null)
                    hashCode = hashCode * 59 + this.OrchestrationId.GetHashCode();
                if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
                if (this.Confidence != null)
                    hashCode = hashCode * 59 + this.Confidence.GetHashCode();
                if (this.Tagged != null)
                    hashCode = hashCode * 59 + this.Tagged.GetHashCode();
                if (this.ModelIds != null)
                    hashCode = hashCode * 59 + this.ModelIds.GetHashCode();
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
            // No validation rules; this always yields an empty result.
            yield break;
        }
    }
}
