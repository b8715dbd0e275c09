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
    /// Sage50MetricsRequest
    /// </summary>
    [DataContract]
    public class Sage50MetricsRequest : IEquatable<Sage50MetricsRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Sage50MetricsRequest" /> class.
        /// </summary>
        /// <param name="customerUniqueId">customerUniqueId (required).</param>
        /// <param name="serialNumber">serialNumber (required).</param>
        /// <param name="startTimestamp">startTimestamp (required).</param>
        /// <param name="endTimestamp">endTimestamp (required).</param>
        public Sage50MetricsRequest(Object customerUniqueId = default(Object), Object serialNumber = default(Object), Object startTimestamp = default(Object), Object endTimestamp = default(Object))
        {
            // to ensure "customerUniqueId" is required (not null)
            if (customerUniqueId == null)
            {
                // Required fields are checked in parameter order, so the first null found throws
                // and any later arguments are never assigned.
                throw new InvalidDataException("customerUniqueId is a required property for Sage50MetricsRequest and cannot be null");
            }
            else
            {
                // Required-ness holds only at construction; the public setters can still set this
                // back to null later.
                this.CustomerUniqueId = customerUniqueId;
            }
            // to ensure "serialNumber" is required (not null)
            if (serialNumber == null)
            {
                throw new InvalidDataException("serialNumber is a required property for Sage50MetricsRequest and cannot be null");
            }
            else
            {
                this.SerialNumber = serialNumber;
            }
            // to ensure "startTimestamp" is required (not null)
            if (startTimestamp == null)
            {
                throw new InvalidDataException("startTimestamp is a required property for Sage50MetricsRequest and cannot be null");
            }
            else
            {
                this.StartTimestamp = startTimestamp;
            }
            // to ensure "endTimestamp" is required (not null)
            if (endTimestamp == null)
            {
                throw new InvalidDataException("endTimestamp is a required property for Sage50MetricsRequest and cannot be null");
            }
            else
            {
                this.EndTimestamp = endTimestamp;
            }
        }
        
        /// <summary>
        /// Gets or Sets CustomerUniqueId
        /// </summary>
        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public Object CustomerUniqueId { get; set; }

        /// <summary>
        /// Gets or Sets SerialNumber
        /// </summary>
        [DataMember(Name="serial_number", EmitDefaultValue=false)]
        public Object SerialNumber { get; set; }

        /// <summary>
        /// Gets or Sets StartTimestamp
        /// </summary>
        [DataMember(Name="start_timestamp", EmitDefaultValue=false)]
        public Object StartTimestamp { get; set; }

        /// <summary>
        /// Gets or Sets EndTimestamp
        /// </summary>
        [DataMember(Name="end_timestamp", EmitDefaultValue=false)]
        public Object EndTimestamp { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Values are appended with their own ToString, so null fields print as an empty value
            // after the label.
            StringBuilder sb = new StringBuilder();
            sb.Append("class Sage50MetricsRequest {\n");
            sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
            sb.Append("  SerialNumber: ").Append(SerialNumber).Append("\n");
            sb.Append("  StartTimestamp: ").Append(StartTimestamp).Append("\n");
            sb.Append("  EndTimestamp: ").Append(EndTimestamp).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract names here, so the JSON keys are the snake_case
            // names such as customer_unique_id.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // An argument of any other type becomes null through 'as', so the typed overload
            // returns false.
            return this.Equals(input as Sage50MetricsRequest);
        }

        /// <summary>
        /// Returns true if Sage50MetricsRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of Sage50MetricsRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Sage50MetricsRequest input)
        {
            if (input == null)
            {
                return false;
            }
            // Each field matches if both are the same reference (including both null) or this
            // side's Equals accepts the other. Because the fields are typed Object, the comparison
            // depends on whatever runtime type they hold.
            return 
                (
                    this.CustomerUniqueId == input.CustomerUniqueId ||
                    (this.CustomerUniqueId != null &&
                    this.CustomerUniqueId.Equals(input.CustomerUniqueId))
                ) && 
                (
                    this.SerialNumber == input.SerialNumber ||
                    (this.SerialNumber != null &&
                    this.SerialNumber.Equals(input.SerialNumber))
                ) && 
                (
                    this.StartTimestamp == input.StartTimestamp ||
                    (this.StartTimestamp != null &&
                    this.StartTimestamp.Equals(input.StartTimestamp))
                ) && 
                (
                    this.EndTimestamp == input.EndTimestamp ||
                    (this.EndTimestamp != null &&
                    this.EndTimestamp.Equals(input.EndTimestamp))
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
                // Start at 41 and fold in each non-null field as hash*59 + field hash. For
                // example, a single field hashing to 7 gives 41*59+7 = 2426.
                int hashCode = 41;
                // A null field is skipped rather than folded in as zero, so nulls add nothing to
                // the hash.
                if (this.CustomerUniqueId != null)
                    hashCode = hashCode * 59 + this.CustomerUniqueId.GetHashCode();
                if (this.SerialNumber != null)
                    hashCode = hashCode * 59 + this.SerialNumber.GetHashCode();
                if (this.StartTimestamp != null)
                    hashCode = hashCode * 59 + this.StartTimestamp.GetHashCode();
                if (this.EndTimestamp != null)
                    hashCode = hashCode * 59 + this.EndTimestamp.GetHashCode();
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
            // No property rules are enforced; validation always succeeds.
            yield break;
        }
    }
}
