using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// The three defaults are optional and unchecked. Null ones are left out of the JSON.
    /// </summary>
    [DataContract]
    public class APUploadDefaults : IEquatable<APUploadDefaults>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="APUploadDefaults" /> class.
        /// </summary>
        /// <param name="dimensionAccount">dimensionAccount.</param>
        /// <param name="dimensionLocation">dimensionLocation.</param>
        /// <param name="vendorId">vendorId.</param>
        public APUploadDefaults(object dimensionAccount = default(object), object dimensionLocation = default(object), object vendorId = default(object))
        {
            // The arguments are stored as given, with no validation, so any or all may be null.
            this.DimensionAccount = dimensionAccount;
            this.DimensionLocation = dimensionLocation;
            this.VendorId = vendorId;
        }

        /// <summary>
        /// Gets or Sets DimensionAccount
        /// </summary>
        [DataMember(Name="dimension_account", EmitDefaultValue=false)]
        public object DimensionAccount { get; set; }

        /// <summary>
        /// Gets or Sets DimensionLocation
        /// </summary>
        [DataMember(Name="dimension_location", EmitDefaultValue=false)]
        public object DimensionLocation { get; set; }

        /// <summary>
        /// Gets or Sets VendorId
        /// </summary>
        [DataMember(Name="vendor_id", EmitDefaultValue=false)]
        public object VendorId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class APUploadDefaults {\n");
            sb.Append("  DimensionAccount: ").Append(DimensionAccount).Append("\n");
            sb.Append("  DimensionLocation: ").Append(DimensionLocation).Append("\n");
            sb.Append("  VendorId: ").Append(VendorId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys come from the DataMember names, such as vendor_id, and null members are
            // omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // An argument of another type, or null, is unequal.
            return this.Equals(input as APUploadDefaults);
        }

        /// <summary>
        /// Returns true if APUploadDefaults instances are equal
        /// </summary>
        /// <param name="input">Instance of APUploadDefaults to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(APUploadDefaults input)
        {
            if (input == null)
                return false;

            // Reference equality first, which also covers both sides being null. Otherwise the
            // member's Equals decides, which is needed because == on object does not compare boxed
            // values.
            return 
                (
                    this.DimensionAccount == input.DimensionAccount ||
                    (this.DimensionAccount != null &&
                    this.DimensionAccount.Equals(input.DimensionAccount))
                ) && 
                (
                    this.DimensionLocation == input.DimensionLocation ||
                    (this.DimensionLocation != null &&
                    this.DimensionLocation.Equals(input.DimensionLocation))
                ) && 
                (
                    this.VendorId == input.VendorId ||
                    (this.VendorId != null &&
                    this.VendorId.Equals(input.VendorId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Members are mutable. Changing one after the instance is used as a hash key breaks
            // lookup.
            unchecked // Overflow is fine, just wrap
            {
                // With all three null the hash is 41. With only VendorId set, hash 10, it is
                // 41*59+10 = 2429.
                int hashCode = 41;
                if (this.DimensionAccount != null)
                    hashCode = hashCode * 59 + this.DimensionAccount.GetHashCode();
                if (this.DimensionLocation != null)
                    hashCode = hashCode * 59 + this.DimensionLocation.GetHashCode();
                if (this.VendorId != null)
                    hashCode = hashCode * 59 + this.VendorId.GetHashCode();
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
            // No rules are checked here.
            yield break;
        }
    }
}
