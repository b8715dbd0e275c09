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
    /// Parameters for an accounts-payable run request. InputData and CustomerUniqueId are required.
    /// OverrideParameters and Metadata are optional.
    /// </summary>
    [DataContract]
    public class AccountsPayableRunRequestAccountsPayableWorkflowParameters_ : IEquatable<AccountsPayableRunRequestAccountsPayableWorkflowParameters_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableRunRequestAccountsPayableWorkflowParameters_" /> class.
        /// </summary>
        /// <param name="inputData">inputData (required).</param>
        /// <param name="overrideParameters">overrideParameters.</param>
        /// <param name="metadata">metadata.</param>
        /// <param name="customerUniqueId">customerUniqueId (required).</param>
        public AccountsPayableRunRequestAccountsPayableWorkflowParameters_(object inputData = default(object), object overrideParameters = default(object), object metadata = default(object), object customerUniqueId = default(object))
        {
            // to ensure "inputData" is required (not null)
            if (inputData == null)
            {
                // InputData is checked before CustomerUniqueId, so when both are missing the
                // message names inputData.
                throw new InvalidDataException("inputData is a required property for AccountsPayableRunRequestAccountsPayableWorkflowParameters_ and cannot be null");
            }
            else
            {
                this.InputData = inputData;
            }
            // to ensure "customerUniqueId" is required (not null)
            if (customerUniqueId == null)
            {
                // Reached only after InputData has passed and been assigned. A throw here still
                // discards the whole instance.
                throw new InvalidDataException("customerUniqueId is a required property for AccountsPayableRunRequestAccountsPayableWorkflowParameters_ and cannot be null");
            }
            else
            {
                this.CustomerUniqueId = customerUniqueId;
            }
            // The optional fields are assigned last, only after both required checks succeed.
            this.OverrideParameters = overrideParameters;
            this.Metadata = metadata;
        }
        
        /// <summary>
        /// Gets or Sets InputData
        /// </summary>
        [DataMember(Name="input_data", EmitDefaultValue=false)]
        public object InputData { get; set; }

        /// <summary>
        /// Gets or Sets OverrideParameters
        /// </summary>
        [DataMember(Name="override_parameters", EmitDefaultValue=false)]
        public object OverrideParameters { get; set; }

        /// <summary>
        /// Gets or Sets Metadata
        /// </summary>
        [DataMember(Name="metadata", EmitDefaultValue=false)]
        public object Metadata { get; set; }

        /// <summary>
        /// Gets or Sets CustomerUniqueId
        /// </summary>
        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableRunRequestAccountsPayableWorkflowParameters_ {\n");
            // An InputData holding a large payload is printed in full through its ToString, so
            // this string can be long.
            sb.Append("  InputData: ").Append(InputData).Append("\n");
            sb.Append("  OverrideParameters: ").Append(OverrideParameters).Append("\n");
            sb.Append("  Metadata: ").Append(Metadata).Append("\n");
            sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys are "input_data", "override_parameters", "metadata" and "customer_unique_id". A
            // null optional field is left out.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableRunRequestAccountsPayableWorkflowParameters_);
        }

        /// <summary>
        /// Returns true if AccountsPayableRunRequestAccountsPayableWorkflowParameters_ instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableRunRequestAccountsPayableWorkflowParameters_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ input)
        {
            if (input == null)
                return false;

            // The fields are compared in declaration order and the comparison stops at the first
            // mismatch. Each field matches on same reference or on the left value's Equals.
            return 
                (
                    InputData == input.InputData ||
                    (InputData != null &&
                    InputData.Equals(input.InputData))
                ) && 
                (
                    OverrideParameters == input.OverrideParameters ||
                    (OverrideParameters != null &&
                    OverrideParameters.Equals(input.OverrideParameters))
                ) && 
                (
                    Metadata == input.Metadata ||
                    (Metadata != null &&
                    Metadata.Equals(input.Metadata))
                ) && 
                (
                    CustomerUniqueId == input.CustomerUniqueId ||
                    (CustomerUniqueId != null &&
                    CustomerUniqueId.Equals(input.CustomerUniqueId))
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
                // Same 41/59 fold. A mutable InputData whose hash changes will change this hash
                // too.
                int hashCode = 41;
                if (InputData != null)
                    hashCode = hashCode * 59 + InputData.GetHashCode();
                if (OverrideParameters != null)
                    hashCode = hashCode * 59 + OverrideParameters.GetHashCode();
                if (Metadata != null)
                    hashCode = hashCode * 59 + Metadata.GetHashCode();
                if (CustomerUniqueId != null)
                    hashCode = hashCode * 59 + CustomerUniqueId.GetHashCode();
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
            // No validation is performed, so required fields set to null after construction are
            // not caught.
            yield break;
        }
    }
}
