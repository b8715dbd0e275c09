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
    /// Request containing orchestrations to get status for and customer ID
    /// </summary>
    [DataContract]
    public class AccountsPayableStatusRequest : IEquatable<AccountsPayableStatusRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableStatusRequest" /> class.
        /// </summary>
        /// <param name="customerUniqueId">Customer ID (required).</param>
        /// <param name="orchestrationIds">UUIDs of orchestrations (required).</param>
        public AccountsPayableStatusRequest(object customerUniqueId = default(object), object orchestrationIds = default(object))
        {
            // to ensure "customerUniqueId" is required (not null)
            if (customerUniqueId == null)
            {
                // CustomerUniqueId is checked first. A request missing both fields reports only
                // customerUniqueId.
                throw new InvalidDataException("customerUniqueId is a required property for AccountsPayableStatusRequest and cannot be null");
            }
            else
            {
                // Stored as given, with no type or format check.
                this.CustomerUniqueId = customerUniqueId;
            }
            // to ensure "orchestrationIds" is required (not null)
            if (orchestrationIds == null)
            {
                // Only null is rejected. An empty collection of IDs passes this check.
                throw new InvalidDataException("orchestrationIds is a required property for AccountsPayableStatusRequest and cannot be null");
            }
            else
            {
                // The reference is stored, not copied, so later changes to the caller's collection
                // show through this property.
                this.OrchestrationIds = orchestrationIds;
            }
        }
        
        /// <summary>
        /// Customer ID
        /// </summary>
        /// <value>Customer ID</value>
        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        /// <summary>
        /// UUIDs of orchestrations
        /// </summary>
        /// <value>UUIDs of orchestrations</value>
        [DataMember(Name="orchestration_ids", EmitDefaultValue=false)]
        public object OrchestrationIds { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableStatusRequest {\n");
            sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
            // A collection prints through its own ToString, which for common collection types is
            // the type name rather than the IDs.
            sb.Append("  OrchestrationIds: ").Append(OrchestrationIds).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialized as "customer_unique_id" and "orchestration_ids".
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableStatusRequest);
        }

        /// <summary>
        /// Returns true if AccountsPayableStatusRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableStatusRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableStatusRequest input)
        {
            if (input == null)
                return false;

            // OrchestrationIds compares through the collection's own Equals. For common collection
            // types that is reference equality, so two separate lists holding the same IDs do not
            // match.
            return 
                (
                    CustomerUniqueId == input.CustomerUniqueId ||
                    (CustomerUniqueId != null &&
                    CustomerUniqueId.Equals(input.CustomerUniqueId))
                ) && 
                (
                    OrchestrationIds == input.OrchestrationIds ||
                    (OrchestrationIds != null &&
                    OrchestrationIds.Equals(input.OrchestrationIds))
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
                // Example with hashes 5 and 9: (41*59+5)*59+9 = 143029.
                int hashCode = 41;
                if (CustomerUniqueId != null)
                    hashCode = hashCode * 59 + CustomerUniqueId.GetHashCode();
                if (OrchestrationIds != null)
                    hashCode = hashCode * 59 + OrchestrationIds.GetHashCode();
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
            // No validation rules are defined for this model.
            yield break;
        }
    }
}
