/*
 * Holds a vendor record of fourteen object-typed fields, including ExtraExternalIdRecommendations,
 * with a text dump, indented JSON, field-by-field equality and a hash built from the same fields.
 * The constructor copies each argument without checks. The later methods all walk the fourteen
 * properties in one fixed order. A field added to Equals must also be added to GetHashCode so that
 * equal instances keep equal hashes.
 */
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
    /// Wire names come from DataMember, so a serializer that honors these attributes, as
    /// Newtonsoft.Json in ToJson does, reads and writes ExtraExternalIdRecommendations as
    /// extra_external_id_recommendations.
    /// </summary>
    [DataContract]
    public class VendorFromDirectoryPrediction_ : IEquatable<VendorFromDirectoryPrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VendorFromDirectoryPrediction_" /> class.
        /// </summary>
        /// <param name="externalId">externalId.</param>
        /// <param name="extraExternalIdRecommendations">extraExternalIdRecommendations.</param>
        /// <param name="name">name.</param>
        /// <param name="website">website.</param>
        /// <param name="address">address.</param>
        /// <param name="zipcode">zipcode.</param>
        /// <param name="taxId">taxId.</param>
        /// <param name="companyId">companyId.</param>
        /// <param name="country">country.</param>
        /// <param name="email">email.</param>
        /// <param name="remittanceAddress">remittanceAddress.</param>
        /// <param name="iban">iban.</param>
        /// <param name="bic">bic.</param>
        /// <param name="region">region.</param>
        public VendorFromDirectoryPrediction_(object externalId = default, object extraExternalIdRecommendations = default, object name = default, object website = default, object address = default, object zipcode = default, object taxId = default, object companyId = default, object country = default, object email = default, object remittanceAddress = default, object iban = default, object bic = default, object region = default)
        {
            // No argument is required or checked, so a call with no arguments leaves all fourteen
            // properties null. The parameter order differs from VendorBasePrediction_: here name
            // and website come before address. Positional argument lists therefore cannot be moved
            // between the two constructors unchanged.
            ExternalId = externalId;
            // Whatever shape the recommendations arrive in is kept as is. Equals compares it with
            // the value's own Equals, which for an array or list means reference comparison, so
            // two separately built but identical lists make two instances unequal.
            ExtraExternalIdRecommendations = extraExternalIdRecommendations;
            Name = name;
            Website = website;
            this.Address = address;
            Zipcode = zipcode;
            TaxId = taxId;
            CompanyId = companyId;
            Country = country;
            Email = email;
            RemittanceAddress = remittanceAddress;
            Iban = iban;
            Bic = bic;
            Region = region;
        }
        
        /// <summary>
        /// Gets or Sets ExternalId
        /// </summary>
        [DataMember(Name = "external_id", EmitDefaultValue = false)]
        public object ExternalId { get; set; }

        /// <summary>
        /// Gets or Sets ExtraExternalIdRecommendations
        /// </summary>
        [DataMember(Name = "extra_external_id_recommendations", EmitDefaultValue = false)]
        public object ExtraExternalIdRecommendations { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public object Name { get; set; }

        /// <summary>
        /// Gets or Sets Website
        /// </summary>
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public object Website { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public object Address { get; set; }

        /// <summary>
        /// Gets or Sets Zipcode
        /// </summary>
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public object Zipcode { get; set; }

        /// <summary>
        /// Gets or Sets TaxId
        /// </summary>
        [DataMember(Name = "tax_id", EmitDefaultValue = false)]
        public object TaxId { get; set; }

        /// <summary>
        /// Gets or Sets CompanyId
        /// </summary>
        [DataMember(Name = "company_id", EmitDefaultValue = false)]
        public object CompanyId { get; set; }

        /// <summary>
        /// Gets or Sets Country
        /// </summary>
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public object Country { get; set; }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public object Email { get; set; }

        /// <summary>
        /// Gets or Sets RemittanceAddress
        /// </summary>
        [DataMember(Name = "remittance_address", EmitDefaultValue = false)]
        public object RemittanceAddress { get; set; }

        /// <summary>
        /// Gets or Sets Iban
        /// </summary>
        [DataMember(Name = "iban", EmitDefaultValue = false)]
        public object Iban { get; set; }

        /// <summary>
        /// Gets or Sets Bic
        /// </summary>
        [DataMember(Name = "bic", EmitDefaultValue = false)]
        public object Bic { get; set; }

        /// <summary>
        /// Gets or Sets Region
        /// </summary>
        [DataMember(Name = "region", EmitDefaultValue = false)]
        public object Region { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A null property prints as its label followed by nothing, because
            // StringBuilder.Append(object) appends nothing for null. Non-null values print through
            // their own ToString.
            var sb = new StringBuilder();
            sb.Append("class VendorFromDirectoryPrediction_ {\n");
            sb.Append("  ExternalId: ").Append(ExternalId).Append("\n");
            // If the recommendations value is a collection type that does not override ToString,
            // this line shows its type name rather than its items.
            sb.Append("  ExtraExternalIdRecommendations: ").Append(ExtraExternalIdRecommendations).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Website: ").Append(Website).Append("\n");
            sb.Append("  Address: ").Append(Address).Append("\n");
            sb.Append("  Zipcode: ").Append(Zipcode).Append("\n");
            sb.Append("  TaxId: ").Append(TaxId).Append("\n");
            sb.Append("  CompanyId: ").Append(CompanyId).Append("\n");
            sb.Append("  Country: ").Append(Country).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("  RemittanceAddress: ").Append(RemittanceAddress).Append("\n");
            sb.Append("  Iban: ").Append(Iban).Append("\n");
            sb.Append("  Bic: ").Append(Bic).Append("\n");
            sb.Append("  Region: ").Append(Region).Append("\n");
            sb.Append("}\n");
            // Values are written raw, with no quoting or escaping, so this text is for reading,
            // not parsing.
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys take the DataMember names, and because EmitDefaultValue is false, null
            // properties are left out. An all-null instance therefore becomes an indented object
            // with no keys.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast returns null for a null argument or a different type, and the typed
            // overload then returns false.
            return Equals(input as VendorFromDirectoryPrediction_);
        }

        /// <summary>
        /// Returns true if VendorFromDirectoryPrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of VendorFromDirectoryPrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(VendorFromDirectoryPrediction_ input)
        {
            // The method returns before touching any property, so a null argument yields false
            // without an exception.
            if (input == null)
                return false;

            // Each group passes when both sides hold the same reference, both null included, or
            // when the left value is non-null and its Equals accepts the right one. A null on the
            // left facing a value on the right fails. The && chain checks ExternalId through
            // Region in order and stops at the first failure.
            return 
                (
                    ExternalId == input.ExternalId ||
                    (ExternalId != null &&
                    ExternalId.Equals(input.ExternalId))
                ) && 
                (
                    ExtraExternalIdRecommendations == input.ExtraExternalIdRecommendations ||
                    (ExtraExternalIdRecommendations != null &&
                    ExtraExternalIdRecommendations.Equals(input.ExtraExternalIdRecommendations))
                ) && 
                (
                    Name == input.Name ||
                    (Name != null &&
                    Name.Equals(input.Name))
                ) && 
                (
                    Website == input.Website ||
                    (Website != null &&
                    Website.Equals(input.Website))
                ) && 
                (
                    Address == input.Address ||
                    (Address != null &&
                    Address.Equals(input.Address))
                ) && 
                (
                    Zipcode == input.Zipcode ||
                    (Zipcode != null &&
                    Zipcode.Equals(input.Zipcode))
                ) && 
                (
                    TaxId == input.TaxId ||
                    (TaxId != null &&
                    TaxId.Equals(input.TaxId))
                ) && 
                (
                    CompanyId == input.CompanyId ||
                    (CompanyId != null &&
                    CompanyId.Equals(input.CompanyId))
                ) && 
                (
                    Country == input.Country ||
                    (Country != null &&
                    Country.Equals(input.Country))
                ) && 
                (
                    Email == input.Email ||
                    (Email != null &&
                    Email.Equals(input.Email))
                ) && 
                (
                    RemittanceAddress == input.RemittanceAddress ||
                    (RemittanceAddress != null &&
                    RemittanceAddress.Equals(input.RemittanceAddress))
                ) && 
                (
                    Iban == input.Iban ||
                    (Iban != null &&
                    Iban.Equals(input.Iban))
                ) && 
                (
                    Bic == input.Bic ||
                    (Bic != null &&
                    Bic.Equals(input.Bic))
                ) && 
                (
                    Region == input.Region ||
                    (Region != null &&
                    Region.Equals(input.Region))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap silently. With all fourteen properties set,
            // the seed is multiplied up to 41 × 59^14, far outside the int range, and a checked
            // build would otherwise throw.
            unchecked // Overflow is fine, just wrap
            {
                // With all fourteen properties null, nothing is folded in and the hash stays 41.
                int hashCode = 41;

                // Example: ExternalId hashing to 3, Name hashing to 5 and all else null give (41 ×
                // 59 + 3) × 59 + 5 = 142903. The null ExtraExternalIdRecommendations adds no step.
                if (ExternalId != null)
                    hashCode = hashCode * 59 + ExternalId.GetHashCode();
                // A null here is skipped rather than counted as zero, so the hash records the
                // non-null values in order but not which slot each came from.
                if (ExtraExternalIdRecommendations != null)
                    hashCode = hashCode * 59 + ExtraExternalIdRecommendations.GetHashCode();
                if (Name != null)
                    hashCode = hashCode * 59 + Name.GetHashCode();
                if (Website != null)
                    hashCode = hashCode * 59 + Website.GetHashCode();
                if (Address != null)
                    hashCode = hashCode * 59 + Address.GetHashCode();
                if (Zipcode != null)
                    hashCode = hashCode * 59 + Zipcode.GetHashCode();
                if (TaxId != null)
                    hashCode = hashCode * 59 + TaxId.GetHashCode();
                if (CompanyId != null)
                    hashCode = hashCode * 59 + CompanyId.GetHashCode();
                if (Country != null)
                    hashCode = hashCode * 59 + Country.GetHashCode();
                if (Email != null)
                    hashCode = hashCode * 59 + Email.GetHashCode();
                if (RemittanceAddress != null)
                    hashCode = hashCode * 59 + RemittanceAddress.GetHashCode();
                if (Iban != null)
                    hashCode = hashCode * 59 + Iban.GetHashCode();
                if (Bic != null)
                    hashCode = hashCode * 59 + Bic.GetHashCode();
                if (Region != null)
                    hashCode = hashCode * 59 + Region.GetHashCode();
                // Equal instances hash alike only if each stored value's GetHashCode agrees with
                // its Equals. Since the properties have public setters, changing one after the
                // instance is placed in a hash-based collection changes this value.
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
            // yield break returns an empty sequence, so validation through IValidatableObject
            // reports no errors for this class whatever its values.
            yield break;
        }
    }
}
