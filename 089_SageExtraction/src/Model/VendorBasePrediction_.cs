/*
 * Holds one vendor record of eighteen object-typed fields and gives it a text dump, an indented
 * JSON form, value equality and a matching hash. Any value a caller or deserializer supplies is
 * stored as it is, including null. The constructor only copies its arguments. ToString, ToJson,
 * Equals and GetHashCode all read the same eighteen properties in the same declared order. Equals
 * and GetHashCode must keep covering the same set so that equal instances hash alike.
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
    /// With DataContract on the class, a serializer that honors these attributes uses the
    /// DataMember names as keys, for example external_id and tax_id. Newtonsoft.Json, used by
    /// ToJson, is such a serializer.
    /// </summary>
    [DataContract]
    public class VendorBasePrediction_ : IEquatable<VendorBasePrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VendorBasePrediction_" /> class.
        /// </summary>
        /// <param name="externalId">externalId.</param>
        /// <param name="address">address.</param>
        /// <param name="bic">bic.</param>
        /// <param name="companyId">companyId.</param>
        /// <param name="country">country.</param>
        /// <param name="email">email.</param>
        /// <param name="iban">iban.</param>
        /// <param name="name">name.</param>
        /// <param name="region">region.</param>
        /// <param name="remittanceAddress">remittanceAddress.</param>
        /// <param name="taxId">taxId.</param>
        /// <param name="website">website.</param>
        /// <param name="vendorPhoneNumber">vendorPhoneNumber.</param>
        /// <param name="zipcode">zipcode.</param>
        /// <param name="vendorAddressRecipient">vendorAddressRecipient.</param>
        /// <param name="remittanceAddressRecipient">remittanceAddressRecipient.</param>
        /// <param name="vendorSiren">vendorSiren.</param>
        /// <param name="directoryVendorPhoneNumber">directoryVendorPhoneNumber.</param>
        public VendorBasePrediction_(object externalId = default, object address = default, object bic = default, object companyId = default, object country = default, object email = default, object iban = default, object name = default, object region = default, object remittanceAddress = default, object taxId = default, object website = default, object vendorPhoneNumber = default, object zipcode = default, object vendorAddressRecipient = default, object remittanceAddressRecipient = default, object vendorSiren = default, object directoryVendorPhoneNumber = default)
        {
            // Every parameter defaults to null and none is checked. An instance built with no
            // arguments therefore has all eighteen properties null, serializes to an object with
            // no keys because each member sets EmitDefaultValue to false, and hashes to 41.
            ExternalId = externalId;
            this.Address = address;
            Bic = bic;
            CompanyId = companyId;
            Country = country;
            Email = email;
            Iban = iban;
            Name = name;
            Region = region;
            // RemittanceAddress is stored separately from Address, and nothing here keeps the two
            // in step, so either may be set while the other is null.
            RemittanceAddress = remittanceAddress;
            TaxId = taxId;
            Website = website;
            VendorPhoneNumber = vendorPhoneNumber;
            Zipcode = zipcode;
            VendorAddressRecipient = vendorAddressRecipient;
            RemittanceAddressRecipient = remittanceAddressRecipient;
            VendorSiren = vendorSiren;
            // Positional callers must follow this eighteen-slot order, which matches the property
            // declarations. Adding a parameter anywhere but the end shifts every later positional
            // argument, so named arguments are the safer way to call this.
            DirectoryVendorPhoneNumber = directoryVendorPhoneNumber;
        }
        
        /// <summary>
        /// Gets or Sets ExternalId
        /// </summary>
        [DataMember(Name = "external_id", EmitDefaultValue = false)]
        public object ExternalId { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public object Address { get; set; }

        /// <summary>
        /// Gets or Sets Bic
        /// </summary>
        [DataMember(Name = "bic", EmitDefaultValue = false)]
        public object Bic { get; set; }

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
        /// Gets or Sets Iban
        /// </summary>
        [DataMember(Name = "iban", EmitDefaultValue = false)]
        public object Iban { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public object Name { get; set; }

        /// <summary>
        /// Gets or Sets Region
        /// </summary>
        [DataMember(Name = "region", EmitDefaultValue = false)]
        public object Region { get; set; }

        /// <summary>
        /// Gets or Sets RemittanceAddress
        /// </summary>
        [DataMember(Name = "remittance_address", EmitDefaultValue = false)]
        public object RemittanceAddress { get; set; }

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
        /// Gets or Sets VendorPhoneNumber
        /// </summary>
        [DataMember(Name = "vendor_phone_number", EmitDefaultValue = false)]
        public object VendorPhoneNumber { get; set; }

        /// <summary>
        /// Gets or Sets Zipcode
        /// </summary>
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public object Zipcode { get; set; }

        /// <summary>
        /// Gets or Sets VendorAddressRecipient
        /// </summary>
        [DataMember(Name = "vendor_address_recipient", EmitDefaultValue = false)]
        public object VendorAddressRecipient { get; set; }

        /// <summary>
        /// Gets or Sets RemittanceAddressRecipient
        /// </summary>
        [DataMember(Name = "remittance_address_recipient", EmitDefaultValue = false)]
        public object RemittanceAddressRecipient { get; set; }

        /// <summary>
        /// Gets or Sets VendorSiren
        /// </summary>
        [DataMember(Name = "vendor_siren", EmitDefaultValue = false)]
        public object VendorSiren { get; set; }

        /// <summary>
        /// Gets or Sets DirectoryVendorPhoneNumber
        /// </summary>
        [DataMember(Name = "directory_vendor_phone_number", EmitDefaultValue = false)]
        public object DirectoryVendorPhoneNumber { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Writes one line per property in declaration order. StringBuilder.Append(object)
            // calls the value's ToString and appends nothing for null, so an unset field prints as
            // its bare label, e.g. "  Bic: " followed by a newline.
            var sb = new StringBuilder();
            sb.Append("class VendorBasePrediction_ {\n");
            // A value whose type does not override ToString, such as a plain collection, prints
            // its type name here rather than its contents.
            sb.Append("  ExternalId: ").Append(ExternalId).Append("\n");
            sb.Append("  Address: ").Append(Address).Append("\n");
            sb.Append("  Bic: ").Append(Bic).Append("\n");
            sb.Append("  CompanyId: ").Append(CompanyId).Append("\n");
            sb.Append("  Country: ").Append(Country).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("  Iban: ").Append(Iban).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Region: ").Append(Region).Append("\n");
            sb.Append("  RemittanceAddress: ").Append(RemittanceAddress).Append("\n");
            sb.Append("  TaxId: ").Append(TaxId).Append("\n");
            sb.Append("  Website: ").Append(Website).Append("\n");
            sb.Append("  VendorPhoneNumber: ").Append(VendorPhoneNumber).Append("\n");
            sb.Append("  Zipcode: ").Append(Zipcode).Append("\n");
            sb.Append("  VendorAddressRecipient: ").Append(VendorAddressRecipient).Append("\n");
            sb.Append("  RemittanceAddressRecipient: ").Append(RemittanceAddressRecipient).Append("\n");
            sb.Append("  VendorSiren: ").Append(VendorSiren).Append("\n");
            sb.Append("  DirectoryVendorPhoneNumber: ").Append(DirectoryVendorPhoneNumber).Append("\n");
            sb.Append("}\n");
            // The text is not JSON. Values are neither quoted nor escaped, so a value containing a
            // newline breaks the one-line-per-field layout.
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json honors the DataContract attributes, so keys use the DataMember
            // names. Because EmitDefaultValue is false, null properties are left out rather than
            // written as null. Formatting.Indented adds line breaks and indentation, and since the
            // method is virtual a subclass can change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null both for a null argument and for any object that is not a
            // VendorBasePrediction_, so both cases reach the typed overload and return false. An
            // instance of a derived class casts successfully and is compared field by field.
            return Equals(input as VendorBasePrediction_);
        }

        /// <summary>
        /// Returns true if VendorBasePrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of VendorBasePrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(VendorBasePrediction_ input)
        {
            // A null argument is never equal, even when every property on this instance is null.
            if (input == null)
                return false;

            // For each property, == on object compares references, so two nulls or one shared
            // reference match; otherwise the left value's Equals decides, and a null on the left
            // with a value on the right fails. Boxed values compare by content: two separately
            // boxed ints 5 fail == but pass Equals. A value whose type keeps the default Equals,
            // such as a list, matches only itself. The && chain stops at the first differing
            // property.
            return 
                (
                    ExternalId == input.ExternalId ||
                    (ExternalId != null &&
                    ExternalId.Equals(input.ExternalId))
                ) && 
                (
                    Address == input.Address ||
                    (Address != null &&
                    Address.Equals(input.Address))
                ) && 
                (
                    Bic == input.Bic ||
                    (Bic != null &&
                    Bic.Equals(input.Bic))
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
                    Iban == input.Iban ||
                    (Iban != null &&
                    Iban.Equals(input.Iban))
                ) && 
                (
                    Name == input.Name ||
                    (Name != null &&
                    Name.Equals(input.Name))
                ) && 
                (
                    Region == input.Region ||
                    (Region != null &&
                    Region.Equals(input.Region))
                ) && 
                (
                    RemittanceAddress == input.RemittanceAddress ||
                    (RemittanceAddress != null &&
                    RemittanceAddress.Equals(input.RemittanceAddress))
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
                    VendorPhoneNumber == input.VendorPhoneNumber ||
                    (VendorPhoneNumber != null &&
                    VendorPhoneNumber.Equals(input.VendorPhoneNumber))
                ) && 
                (
                    Zipcode == input.Zipcode ||
                    (Zipcode != null &&
                    Zipcode.Equals(input.Zipcode))
                ) && 
                (
                    VendorAddressRecipient == input.VendorAddressRecipient ||
                    (VendorAddressRecipient != null &&
                    VendorAddressRecipient.Equals(input.VendorAddressRecipient))
                ) && 
                (
                    RemittanceAddressRecipient == input.RemittanceAddressRecipient ||
                    (RemittanceAddressRecipient != null &&
                    RemittanceAddressRecipient.Equals(input.RemittanceAddressRecipient))
                ) && 
                (
                    VendorSiren == input.VendorSiren ||
                    (VendorSiren != null &&
                    VendorSiren.Equals(input.VendorSiren))
                ) && 
                (
                    DirectoryVendorPhoneNumber == input.DirectoryVendorPhoneNumber ||
                    (DirectoryVendorPhoneNumber != null &&
                    DirectoryVendorPhoneNumber.Equals(input.DirectoryVendorPhoneNumber))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-and-add wrap on overflow instead of throwing,
            // even in a build with overflow checking on. With five non-null fields the seed alone
            // reaches 41 × 59^5, about 2.9e10, which is past the int range.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is returned unchanged when all eighteen properties are null.
                int hashCode = 41;

                // Only non-null properties are folded in, and a null is skipped rather than
                // counted as zero. Example: ExternalId hashing to 7 with all else null gives 41 ×
                // 59 + 7 = 2426.
                if (ExternalId != null)
                    hashCode = hashCode * 59 + ExternalId.GetHashCode();
                // Because nulls are skipped, the slot of a value is not recorded. ExternalId = X
                // with Address null, and ExternalId null with Address = X, both give 41 × 59 +
                // hash(X). Equals still tells the two apart.
                if (Address != null)
                    hashCode = hashCode * 59 + Address.GetHashCode();
                // With ExternalId hashing to 1, Bic to 2 and the rest null, the result is (41 × 59
                // + 1) × 59 + 2 = 142782. The null Address adds no step between them.
                if (Bic != null)
                    hashCode = hashCode * 59 + Bic.GetHashCode();
                if (CompanyId != null)
                    hashCode = hashCode * 59 + CompanyId.GetHashCode();
                if (Country != null)
                    hashCode = hashCode * 59 + Country.GetHashCode();
                if (Email != null)
                    hashCode = hashCode * 59 + Email.GetHashCode();
                if (Iban != null)
                    hashCode = hashCode * 59 + Iban.GetHashCode();
                if (Name != null)
                    hashCode = hashCode * 59 + Name.GetHashCode();
                if (Region != null)
                    hashCode = hashCode * 59 + Region.GetHashCode();
                // Reordering these checks changes every hash value but leaves Equals unaffected.
                // Every property has a public setter, so reassigning one after the instance is
                // used as a key in a hash-based collection changes its hash.
                if (RemittanceAddress != null)
                    hashCode = hashCode * 59 + RemittanceAddress.GetHashCode();
                if (TaxId != null)
                    hashCode = hashCode * 59 + TaxId.GetHashCode();
                if (Website != null)
                    hashCode = hashCode * 59 + Website.GetHashCode();
                if (VendorPhoneNumber != null)
                    hashCode = hashCode * 59 + VendorPhoneNumber.GetHashCode();
                if (Zipcode != null)
                    hashCode = hashCode * 59 + Zipcode.GetHashCode();
                if (VendorAddressRecipient != null)
                    hashCode = hashCode * 59 + VendorAddressRecipient.GetHashCode();
                if (RemittanceAddressRecipient != null)
                    hashCode = hashCode * 59 + RemittanceAddressRecipient.GetHashCode();
                if (VendorSiren != null)
                    hashCode = hashCode * 59 + VendorSiren.GetHashCode();
                if (DirectoryVendorPhoneNumber != null)
                    hashCode = hashCode * 59 + DirectoryVendorPhoneNumber.GetHashCode();
                // Equal instances get equal hashes as long as each stored value's GetHashCode
                // agrees with its Equals, since both methods read the same eighteen properties.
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
            // yield break returns an empty sequence, so DataAnnotations validation reports no
            // errors from this method for any values, all-null included. As an explicit interface
            // implementation, it is reachable only through an IValidatableObject reference.
            yield break;
        }
    }
}
