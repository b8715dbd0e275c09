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
    /// CompanyCreateResponse
    /// </summary>
    [DataContract]
    public class CompanyCreateResponse :  IEquatable<CompanyCreateResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyCreateResponse" /> class.
        /// </summary>
        /// <param name="customerUniqueId">customerUniqueId (required).</param>
        public CompanyCreateResponse(object customerUniqueId = default(object))
        {
             // to ensure "customerUniqueId" is required (not null)
            if (customerUniqueId == null)
            {
                // A reply without a customer id cannot be built; the default null argument throws
                // here.
                throw new InvalidDataException("customerUniqueId is a required property for CompanyCreateResponse and cannot be null");
            }
            else
            {
                // The id is kept as an object in whatever type the JSON reader produced.
                this.CustomerUniqueId = customerUniqueId;
            }
        }
        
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
            sb.Append("class CompanyCreateResponse {\n");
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as CompanyCreateResponse);
        }

        /// <summary>
        /// Returns true if CompanyCreateResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of CompanyCreateResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CompanyCreateResponse input)
        {
            if (input == null)
                return false;

            // Ids of different boxed types, such as a string and a number with the same digits,
            // compare unequal.
            return 
                (
                    this.CustomerUniqueId == input.CustomerUniqueId ||
                    (this.CustomerUniqueId != null &&
                    this.CustomerUniqueId.Equals(input.CustomerUniqueId))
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
                // One field: the hash is 41 * 59 plus the id's hash, or 41 when the id is null.
                int hashCode = 41;
                if (this.CustomerUniqueId != null)
                    hashCode = hashCode * 59 + this.CustomerUniqueId.GetHashCode();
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
            // Always valid; no rules are checked.
            yield break;
        }
    }
}
