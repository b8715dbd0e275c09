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
    /// CarbonItem
    /// </summary>
    [DataContract]
    public class CarbonItem :  IEquatable<CarbonItem>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CarbonItem" /> class.
        /// </summary>
        /// <param name="internalId">internalId (required).</param>
        /// <param name="externalId">externalId (required).</param>
        /// <param name="spendDate">spendDate (required).</param>
        /// <param name="amount">amount (required).</param>
        /// <param name="description">description (required).</param>
        /// <param name="currency">currency (required).</param>
        /// <param name="vendorName">vendorName (required).</param>
        /// <param name="nominalCodeName">nominalCodeName (required).</param>
        /// <param name="nominalCodeDescription">nominalCodeDescription (required).</param>
        public CarbonItem(object internalId = default(object), object externalId = default(object), object spendDate = default(object), object amount = default(object), object description = default(object), object currency = default(object), object vendorName = default(object), object nominalCodeName = default(object), object nominalCodeDescription = default(object))
        {
             // to ensure "internalId" is required (not null)
            if (internalId == null)
            {
                // Every parameter defaults to null, so calling this constructor with no arguments
                // always throws here; the checks run in parameter order, so the first null one
                // decides the message.
                throw new InvalidDataException("internalId is a required property for CarbonItem and cannot be null");
            }
            else
            {
                // Properties are typed object, so any value is accepted once non-null; no type or
                // format check is made on an id, date or amount.
                this.InternalId = internalId;
            }
             // to ensure "externalId" is required (not null)
            if (externalId == null)
            {
                throw new InvalidDataException("externalId is a required property for CarbonItem and cannot be null");
            }
            else
            {
                // The null checks only guard construction; the public setters still allow null to
                // be assigned afterwards.
                this.ExternalId = externalId;
            }
             // to ensure "spendDate" is required (not null)
            if (spendDate == null)
            {
                throw new InvalidDataException("spendDate is a required property for CarbonItem and cannot be null");
            }
            else
            {
                // SpendDate is kept as whatever object was passed, so a date given as text and one
                // given as a DateTime are not equal under Equals.
                this.SpendDate = spendDate;
            }
             // to ensure "amount" is required (not null)
            if (amount == null)
            {
                throw new InvalidDataException("amount is a required property for CarbonItem and cannot be null");
            }
            else
            {
                // Amount is an object, so equality uses the boxed type's Equals: a boxed int 10
                // and a boxed decimal 10 compare unequal.
                this.Amount = amount;
            }
             // to ensure "description" is required (not null)
            if (description == null)
            {
                throw new InvalidDataException("description is a required property for CarbonItem and cannot be null");
            }
            else
            {
                this.Description = description;
            }
             // to ensure "currency" is required (not null)
            if (currency == null)
            {
                throw new InvalidDataException("currency is a required property for CarbonItem and cannot be null");
            }
            else
            {
                this.Currency = currency;
            }
             // to ensure "vendorName" is required (not null)
            if (vendorName == null)
            {
                throw new InvalidDataException("vendorName is a required property for CarbonItem and cannot be null");
            }
            else
            {
                this.VendorName = vendorName;
            }
             // to ensure "nominalCodeName" is required (not null)
            if (nominalCodeName == null)
            {
                throw new InvalidDataException("nominalCodeName is a required property for CarbonItem and cannot be null");
            }
            else
            {
                this.NominalCodeName = nominalCodeName;
            }
             // to ensure "nominalCodeDescription" is required (not null)
            if (nominalCodeDescription == null)
            {
                throw new InvalidDataException("nominalCodeDescription is a required property for CarbonItem and cannot be null");
            }
            else
            {
                // This is the last required check; an object is only fully built after all nine
                // fields pass.
                this.NominalCodeDescription = nominalCodeDescription;
            }
        }
        
        /// <summary>
        /// Gets or Sets InternalId
        /// </summary>
        [DataMember(Name="internal_id", EmitDefaultValue=false)]
        public object InternalId { get; set; }

        /// <summary>
        /// Gets or Sets ExternalId
        /// </summary>
        [DataMember(Name="external_id", EmitDefaultValue=false)]
        public object ExternalId { get; set; }

        /// <summary>
        /// Gets or Sets SpendDate
        /// </summary>
        [DataMember(Name="spend_date", EmitDefaultValue=false)]
        public object SpendDate { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [DataMember(Name="amount", EmitDefaultValue=false)]
        public object Amount { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public object Description { get; set; }

        /// <summary>
        /// Gets or Sets Currency
        /// </summary>
        [DataMember(Name="currency", EmitDefaultValue=false)]
        public object Currency { get; set; }

        /// <summary>
        /// Gets or Sets VendorName
        /// </summary>
        [DataMember(Name="vendor_name", EmitDefaultValue=false)]
        public object VendorName { get; set; }

        /// <summary>
        /// Gets or Sets NominalCodeName
        /// </summary>
        [DataMember(Name="nominal_code_name", EmitDefaultValue=false)]
        public object NominalCodeName { get; set; }

        /// <summary>
        /// Gets or Sets NominalCodeDescription
        /// </summary>
        [DataMember(Name="nominal_code_description", EmitDefaultValue=false)]
        public object NominalCodeDescription { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CarbonItem {\n");
            // A null property appends nothing, so it shows as an empty value after the label
            // rather than the word null.
            sb.Append("  InternalId: ").Append(InternalId).Append("\n");
            sb.Append("  ExternalId: ").Append(ExternalId).Append("\n");
            sb.Append("  SpendDate: ").Append(SpendDate).Append("\n");
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Currency: ").Append(Currency).Append("\n");
            sb.Append("  VendorName: ").Append(VendorName).Append("\n");
            sb.Append("  NominalCodeName: ").Append(NominalCodeName).Append("\n");
            sb.Append("  NominalCodeDescription: ").Append(NominalCodeDescription).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialization goes through Newtonsoft.Json, and EmitDefaultValue=false on every
            // member means null properties are left out of the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for any other type, so comparing with a non-CarbonItem
            // returns false instead of throwing.
            return this.Equals(input as CarbonItem);
        }

        /// <summary>
        /// Returns true if CarbonItem instances are equal
        /// </summary>
        /// <param name="input">Instance of CarbonItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CarbonItem input)
        {
            // A null argument is never equal; two references to the same instance still pass every
            // field test below.
            if (input == null)
                return false;

            // Each field matches when both are the same reference, including both null, or when
            // this side's Equals accepts the other side.
            return 
                (
                    this.InternalId == input.InternalId ||
                    (this.InternalId != null &&
                    this.InternalId.Equals(input.InternalId))
                ) && 
                (
                    this.ExternalId == input.ExternalId ||
                    (this.ExternalId != null &&
                    this.ExternalId.Equals(input.ExternalId))
                ) && 
                (
                    this.SpendDate == input.SpendDate ||
                    (this.SpendDate != null &&
                    this.SpendDate.Equals(input.SpendDate))
                ) && 
                (
                    this.Amount == input.Amount ||
                    (this.Amount != null &&
                    this.Amount.Equals(input.Amount))
                ) && 
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                ) && 
                (
                    this.Currency == input.Currency ||
                    (this.Currency != null &&
                    this.Currency.Equals(input.Currency))
                ) && 
                (
                    this.VendorName == input.VendorName ||
                    (this.VendorName != null &&
                    this.VendorName.Equals(input.VendorName))
                ) && 
                (
                    this.NominalCodeName == input.NominalCodeName ||
                    (this.NominalCodeName != null &&
                    this.NominalCodeName.Equals(input.NominalCodeName))
                ) && 
                (
                    this.NominalCodeDescription == input.NominalCodeDescription ||
                    (this.NominalCodeDescription != null &&
                    this.NominalCodeDescription.Equals(input.NominalCodeDescription))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrapping on overflow is intended; unchecked keeps the multiply from throwing when
            // the project builds with overflow checks.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41 and factor 59 fold fields in a fixed order; e.g. one field with hash 7
                // gives 41 * 59 + 7 = 2426.
                int hashCode = 41;
                // Null fields are skipped rather than hashed as zero, matching Equals, where two
                // nulls count as equal.
                if (this.InternalId != null)
                    hashCode = hashCode * 59 + this.InternalId.GetHashCode();
                if (this.ExternalId != null)
                    hashCode = hashCode * 59 + this.ExternalId.GetHashCode();
                if (this.SpendDate != null)
                    hashCode = hashCode * 59 + this.SpendDate.GetHashCode();
                if (this.Amount != null)
                    hashCode = hashCode * 59 + this.Amount.GetHashCode();
                if (this.Description != null)
                    hashCode = hashCode * 59 + this.Description.GetHashCode();
                if (this.Currency != null)
                    hashCode = hashCode * 59 + this.Currency.GetHashCode();
                if (this.VendorName != null)
                    hashCode = hashCode * 59 + this.VendorName.GetHashCode();
                if (this.NominalCodeName != null)
                    hashCode = hashCode * 59 + this.NominalCodeName.GetHashCode();
                if (this.NominalCodeDescription != null)
                    hashCode = hashCode * 59 + this.NominalCodeDescription.GetHashCode();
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
            // No rules are checked, so validation of this model always succeeds with no results.
            yield break;
        }
    }
}
