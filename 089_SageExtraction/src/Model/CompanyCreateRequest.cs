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
    /// CompanyCreateRequest
    /// </summary>
    [DataContract]
    public class CompanyCreateRequest :  IEquatable<CompanyCreateRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyCreateRequest" /> class.
        /// </summary>
        /// <param name="company">company (required).</param>
        public CompanyCreateRequest(CompanyEvent company = default(CompanyEvent))
        {
             // to ensure "company" is required (not null)
            if (company == null)
            {
                // The company argument defaults to null, so a request cannot be built without one.
                throw new InvalidDataException("company is a required property for CompanyCreateRequest and cannot be null");
            }
            else
            {
                // The request holds the same CompanyEvent instance passed in, so later changes to
                // it show in this request.
                this.Company = company;
            }
        }
        
        /// <summary>
        /// Gets or Sets Company
        /// </summary>
        [DataMember(Name="company", EmitDefaultValue=false)]
        public CompanyEvent Company { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CompanyCreateRequest {\n");
            // The nested event is written through its own ToString.
            sb.Append("  Company: ").Append(Company).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The company member is left out of the JSON if it is set to null after construction.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as CompanyCreateRequest);
        }

        /// <summary>
        /// Returns true if CompanyCreateRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of CompanyCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CompanyCreateRequest input)
        {
            if (input == null)
                return false;

            // Equality rests entirely on CompanyEvent's Equals; if that type does not override it,
            // only the same instance matches.
            return 
                (
                    this.Company == input.Company ||
                    (this.Company != null &&
                    this.Company.Equals(input.Company))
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
                // With the single field, the hash is 41 * 59 plus the company's hash, or 41 when
                // Company is null.
                int hashCode = 41;
                if (this.Company != null)
                    hashCode = hashCode * 59 + this.Company.GetHashCode();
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
