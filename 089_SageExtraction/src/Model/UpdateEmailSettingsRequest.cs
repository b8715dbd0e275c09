using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Request body for updating a customer's e-mail intake settings. Every field is typed object,
    /// so any value type is boxed, and Equals and GetHashCode fall back to that value's own Equals
    /// and GetHashCode.
    /// </summary>
    [DataContract]
    public class UpdateEmailSettingsRequest : IEquatable<UpdateEmailSettingsRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateEmailSettingsRequest" /> class.
        /// </summary>
        /// <param name="customerUniqueId">customerUniqueId (required).</param>
        /// <param name="enabled">enabled (default to true).</param>
        /// <param name="verifyEmailSender">verifyEmailSender (default to true).</param>
        /// <param name="einvoiceOnly">einvoiceOnly.</param>
        public UpdateEmailSettingsRequest(object customerUniqueId = default, bool? enabled = true, bool? verifyEmailSender = true, bool? einvoiceOnly = default)
        {
            // to ensure "customerUniqueId" is required (not null)
            if (customerUniqueId == null)
            {
                // Only the constructor enforces the non-null rule. The public setter can still put
                // null back later, and nothing rechecks it.
                throw new InvalidDataException("customerUniqueId is a required property for UpdateEmailSettingsRequest and cannot be null");
            }
            else
            {
                // This stores the caller's instance as given. Equality then depends on that
                // instance's own Equals.
                CustomerUniqueId = customerUniqueId;
            }
            // use default value if no "enabled" provided
            if (enabled == null)
            {
                // An explicit null means the same as leaving the argument out. After construction
                // Enabled is a boxed true or false, never null.
                Enabled = true;
            }
            else
            {
                Enabled = enabled;
            }
            // use default value if no "verifyEmailSender" provided
            if (verifyEmailSender == null)
            {
                // This follows the same rule as Enabled: passing null gives true, not an absent
                // field.
                VerifyEmailSender = true;
            }
            else
            {
                VerifyEmailSender = verifyEmailSender;
            }
            // Unlike the two flags above, EinvoiceOnly has no default. It stays null when not
            // supplied, so it is left out of the JSON.
            if (einvoiceOnly != null)
            {
                EinvoiceOnly = einvoiceOnly;
            }
        }

        /// <summary>
        /// Gets or Sets CustomerUniqueId
        /// </summary>
        [DataMember(Name = "customer_unique_id", EmitDefaultValue = false)]
        public object CustomerUniqueId { get; set; }

        /// <summary>
        /// Gets or Sets Enabled
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false)]
        public object Enabled { get; set; }

        /// <summary>
        /// Gets or Sets VerifyEmailSender
        /// </summary>
        [DataMember(Name = "verify_email_sender", EmitDefaultValue = false)]
        public object VerifyEmailSender { get; set; }

        /// <summary>
        /// Gets or Sets EinvoiceOnly
        /// </summary>
        [DataMember(Name = "einvoice_only", EmitDefaultValue = false)]
        public object EinvoiceOnly { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // StringBuilder.Append(object) appends nothing for null, so an unset field prints as
            // the label with an empty value.
            var sb = new StringBuilder();
            sb.Append("class UpdateEmailSettingsRequest {\n");
            sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
            sb.Append("  Enabled: ").Append(Enabled).Append("\n");
            sb.Append("  VerifyEmailSender: ").Append(VerifyEmailSender).Append("\n");
            sb.Append("  EinvoiceOnly: ").Append(EinvoiceOnly).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract and DataMember attributes. The JSON uses the
            // snake_case names, and null members are dropped because of EmitDefaultValue = false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or any other type gives null from the cast, so the typed overload returns
            // false.
            return Equals(input as UpdateEmailSettingsRequest);
        }

        /// <summary>
        /// Returns true if UpdateEmailSettingsRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateEmailSettingsRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateEmailSettingsRequest input)
        {
            if (input == null)
                return false;

            // Each field matches if both references are the same, which includes both null, or if
            // Equals on the left value says so. Boxed booleans compare by value, so two separate
            // boxed true values match.
            return 
                (
                    CustomerUniqueId == input.CustomerUniqueId ||
                    (CustomerUniqueId != null &&
                    CustomerUniqueId.Equals(input.CustomerUniqueId))
                ) && 
                (
                    Enabled == input.Enabled ||
                    (Enabled != null &&
                    Enabled.Equals(input.Enabled))
                ) && 
                (
                    VerifyEmailSender == input.VerifyEmailSender ||
                    (VerifyEmailSender != null &&
                    VerifyEmailSender.Equals(input.VerifyEmailSender))
                ) && 
                (
                    EinvoiceOnly == input.EinvoiceOnly ||
                    (EinvoiceOnly != null &&
                    EinvoiceOnly.Equals(input.EinvoiceOnly))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Fields that are null add nothing. For example, a request with only CustomerUniqueId
            // set hashes to 41 * 59 + h = 2419 + h, where h is that value's hash. Equal requests
            // still get equal hashes, because equal requests have the same fields null.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;

                // The hash is computed from mutable properties. An instance used as a dictionary
                // key or set member must not be changed while it is stored, or lookups will miss
                // it.
                if (CustomerUniqueId != null)
                    hashCode = hashCode * 59 + CustomerUniqueId.GetHashCode();
                if (Enabled != null)
                    hashCode = hashCode * 59 + Enabled.GetHashCode();
                if (VerifyEmailSender != null)
                    hashCode = hashCode * 59 + VerifyEmailSender.GetHashCode();
                if (EinvoiceOnly != null)
                    hashCode = hashCode * 59 + EinvoiceOnly.GetHashCode();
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
            // This returns no validation results. Validator calls that use IValidatableObject
            // accept any field values.
            yield break;
        }
    }
}
