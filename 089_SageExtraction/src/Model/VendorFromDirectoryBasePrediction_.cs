using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Supplier match from a directory, carrying a subset of the invoice prediction's fields. Every
    /// field is optional and none is checked.
    /// </summary>
    [DataContract]
    public class VendorFromDirectoryBasePrediction_ : IEquatable<VendorFromDirectoryBasePrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VendorFromDirectoryBasePrediction_" /> class.
        /// </summary>
        /// <param name="externalId">externalId.</param>
        /// <param name="companyId">companyId.</param>
        /// <param name="name">name.</param>
        /// <param name="address">address.</param>
        /// <param name="taxId">taxId.</param>
        /// <param name="website">website.</param>
        /// <param name="zipcode">zipcode.</param>
        public VendorFromDirectoryBasePrediction_(object externalId = default, object companyId = default, object name = default, object address = default, object taxId = default, object website = default, object zipcode = default)
        {
            // The constructor parameter order is externalId, companyId, name, address and so on.
            // It differs from VendorBasePrediction_, so positional calls must follow this
            // signature.
            ExternalId = externalId;
            CompanyId = companyId;
            Name = name;
            this.Address = address;
            TaxId = taxId;
            Website = website;
            // After construction, any field may be null. There is no required field and no default
            // value.
            Zipcode = zipcode;
        }
        
        /// <summary>
        /// Gets or Sets ExternalId
        /// </summary>
        [DataMember(Name = "external_id", EmitDefaultValue = false)]
        public object ExternalId { get; set; }

        /// <summary>
        /// Gets or Sets CompanyId
        /// </summary>
        [DataMember(Name = "company_id", EmitDefaultValue = false)]
        public object CompanyId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public object Name { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public object Address { get; set; }

        /// <summary>
        /// Gets or Sets TaxId
        /// </summary>
        [DataMember(Name = "tax_id", EmitDefaultValue = false)]
        public object TaxId { get; set; }

        /// <summary>
        /// Gets or Sets Website
        /// </summary>
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public object Website { get; set; }

        /// <summary>
        /// Gets or Sets Zipcode
        /// </summary>
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public object Zipcode { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null fields print as an empty value after their label.
            var sb = new StringBuilder();
            sb.Append("class VendorFromDirectoryBasePrediction_ {\n");
            sb.Append("  ExternalId: ").Append(ExternalId).Append("\n");
            sb.Append("  CompanyId: ").Append(CompanyId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Address: ").Append(Address).Append("\n");
            sb.Append("  TaxId: ").Append(TaxId).Append("\n");
            sb.Append("  Website: ").Append(Website).Append("\n");
            sb.Append("  Zipcode: ").Append(Zipcode).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Only non-null fields appear in the JSON, under their snake_case DataMember names.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Instances of VendorBasePrediction_ never compare equal to this type, even when their
            // shared fields match.
            return Equals(input as VendorFromDirectoryBasePrediction_);
        }

        /// <summary>
        /// Returns true if VendorFromDirectoryBasePrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of VendorFromDirectoryBasePrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(VendorFromDirectoryBasePrediction_ input)
        {
            if (input == null)
                return false;

            // All seven fields must match. Each one matches on reference, which includes both
            // null, or on the left value's Equals.
            return 
                (
                    ExternalId == input.ExternalId ||
                    (ExternalId != null &&
                    ExternalId.Equals(input.ExternalId))
                ) && 
                (
                    CompanyId == input.CompanyId ||
                    (CompanyId != null &&
                    CompanyId.Equals(input.CompanyId))
                ) && 
                (
                    Name == input.Name ||
                    (Name != null &&
                    Name.Equals(input.Name))
                ) && 
                (
                    Address == input.Address ||
                    (Address != null &&
                    Address.Equals(input.Address))
                ) && 
                (
                    TaxId == input.TaxId ||
                    (TaxId != null &&
                    TaxId.Equals(input.TaxId))
                ) && 
                (
                    Website == input.Website ||
                    (Website != null &&
                    Website.Equals(input.Website))
                ) && 
                (
                    Zipcode == input.Zipcode ||
                    (Zipcode != null &&
                    Zipcode.Equals(input.Zipcode))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // For example, an instance with only Name set, where Name has hash h, gives 41 * 59 +
            // h = 2419 + h. With all fields null the result is 41.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;

                // The properties are mutable. Changing one after the instance is placed in a
                // hashed collection leaves it filed under a stale hash.
                if (ExternalId != null)
                    hashCode = hashCode * 59 + ExternalId.GetHashCode();
                if (CompanyId != null)
                    hashCode = hashCode * 59 + CompanyId.GetHashCode();
                if (Name != null)
                    hashCode = hashCode * 59 + Name.GetHashCode();
                if (Address != null)
                    hashCode = hashCode * 59 + Address.GetHashCode();
                if (TaxId != null)
                    hashCode = hashCode * 59 + TaxId.GetHashCode();
                if (Website != null)
                    hashCode = hashCode * 59 + Website.GetHashCode();
                if (Zipcode != null)
                    hashCode = hashCode * 59 + Zipcode.GetHashCode();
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
            // This returns no results, so validation never rejects an instance.
            yield break;
        }
    }
}
