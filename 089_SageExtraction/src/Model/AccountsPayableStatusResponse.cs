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
    /// Response containing status for orchestration
    /// </summary>
    [DataContract]
    public class AccountsPayableStatusResponse : IEquatable<AccountsPayableStatusResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableStatusResponse" /> class.
        /// </summary>
        /// <param name="orchestrationId">UUID of orchestration (required).</param>
        /// <param name="hasFeedback">True if feedback was submitted for this orchestration (required).</param>
        /// <param name="status">status (required).</param>
        /// <param name="details">details.</param>
        public AccountsPayableStatusResponse(object orchestrationId = default(object), object hasFeedback = default(object), AccountsPayableStatusType status = default(AccountsPayableStatusType), object details = default(object))
        {
            // to ensure "orchestrationId" is required (not null)
            if (orchestrationId == null)
            {
                // OrchestrationId is checked before HasFeedback, so it is the field named when
                // both are null.
                throw new InvalidDataException("orchestrationId is a required property for AccountsPayableStatusResponse and cannot be null");
            }
            else
            {
                this.OrchestrationId = orchestrationId;
            }
            // to ensure "hasFeedback" is required (not null)
            if (hasFeedback == null)
            {
                // Only null is rejected. A boxed false is accepted as a valid HasFeedback value.
                throw new InvalidDataException("hasFeedback is a required property for AccountsPayableStatusResponse and cannot be null");
            }
            else
            {
                this.HasFeedback = hasFeedback;
            }
            // Status is assigned as given, with no required check in this constructor even though
            // it is documented as required.
            this.Status = status;
            // Details stays null when not supplied, and then "details" is omitted from the JSON.
            this.Details = details;
        }
        
        /// <summary>
        /// UUID of orchestration
        /// </summary>
        /// <value>UUID of orchestration</value>
        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }

        /// <summary>
        /// True if feedback was submitted for this orchestration
        /// </summary>
        /// <value>True if feedback was submitted for this orchestration</value>
        [DataMember(Name="has_feedback", EmitDefaultValue=false)]
        public object HasFeedback { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public AccountsPayableStatusType Status { get; set; }

        /// <summary>
        /// Gets or Sets Details
        /// </summary>
        [DataMember(Name="details", EmitDefaultValue=false)]
        public object Details { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableStatusResponse {\n");
            sb.Append("  OrchestrationId: ").Append(OrchestrationId).Append("\n");
            sb.Append("  HasFeedback: ").Append(HasFeedback).Append("\n");
            // Status is appended through the ToString of AccountsPayableStatusType.
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  Details: ").Append(Details).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys are "orchestration_id", "has_feedback", "status" and "details".
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableStatusResponse);
        }

        /// <summary>
        /// Returns true if AccountsPayableStatusResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableStatusResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableStatusResponse input)
        {
            if (input == null)
                return false;

            // Boxed HasFeedback values compare by value, so two separate boxed true values are
            // equal.
            return 
                (
                    OrchestrationId == input.OrchestrationId ||
                    (OrchestrationId != null &&
                    OrchestrationId.Equals(input.OrchestrationId))
                ) && 
                (
                    HasFeedback == input.HasFeedback ||
                    (HasFeedback != null &&
                    HasFeedback.Equals(input.HasFeedback))
                ) && 
                (
                    Status == input.Status ||
                    (this.Status != null &&
                    this.Status.Equals(input.Status))
                ) && 
                (
                    Details == input.Details ||
                    (Details != null &&
                    Details.Equals(input.Details))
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
                int hashCode = 41;
                if (OrchestrationId != null)
                    hashCode = hashCode * 59 + OrchestrationId.GetHashCode();
                if (HasFeedback != null)
                    hashCode = hashCode * 59 + HasFeedback.GetHashCode();
                // Status is folded in without a null guard, so it always contributes to the hash.
                hashCode = hashCode * 59 + Status.GetHashCode();
                if (Details != null)
                    hashCode = hashCode * 59 + Details.GetHashCode();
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
            // Validation always passes.
            yield break;
        }
    }
}
