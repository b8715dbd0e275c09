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
    /// Optional-member header with the same JSON keys as BankStatementHeader. Nulls are left out of
    /// the JSON.
    /// </summary>
    [DataContract]
    public class BankStatementHeaderBasePrediction_ : IEquatable<BankStatementHeaderBasePrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BankStatementHeaderBasePrediction_" /> class.
        /// </summary>
        /// <param name="periodFrom">periodFrom.</param>
        /// <param name="periodTo">periodTo.</param>
        /// <param name="openingBalance">openingBalance.</param>
        /// <param name="closingBalance">closingBalance.</param>
        public BankStatementHeaderBasePrediction_(object periodFrom = default(object), object periodTo = default(object), object openingBalance = default(object), object closingBalance = default(object))
        {
            // Stored without checks, so every member may be null.
            this.PeriodFrom = periodFrom;
            this.PeriodTo = periodTo;
            this.OpeningBalance = openingBalance;
            this.ClosingBalance = closingBalance;
        }

        /// <summary>
        /// Gets or Sets PeriodFrom
        /// </summary>
        [DataMember(Name="period_from", EmitDefaultValue=false)]
        public object PeriodFrom { get; set; }

        /// <summary>
        /// Gets or Sets PeriodTo
        /// </summary>
        [DataMember(Name="period_to", EmitDefaultValue=false)]
        public object PeriodTo { get; set; }

        /// <summary>
        /// Gets or Sets OpeningBalance
        /// </summary>
        [DataMember(Name="opening_balance", EmitDefaultValue=false)]
        public object OpeningBalance { get; set; }

        /// <summary>
        /// Gets or Sets ClosingBalance
        /// </summary>
        [DataMember(Name="closing_balance", EmitDefaultValue=false)]
        public object ClosingBalance { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BankStatementHeaderBasePrediction_ {\n");
            sb.Append("  PeriodFrom: ").Append(PeriodFrom).Append("\n");
            sb.Append("  PeriodTo: ").Append(PeriodTo).Append("\n");
            sb.Append("  OpeningBalance: ").Append(OpeningBalance).Append("\n");
            sb.Append("  ClosingBalance: ").Append(ClosingBalance).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Uses the DataMember snake_case keys. Null members are not written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Other types, including the other header classes with the same values, are unequal.
            return this.Equals(input as BankStatementHeaderBasePrediction_);
        }

        /// <summary>
        /// Returns true if BankStatementHeaderBasePrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of BankStatementHeaderBasePrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BankStatementHeaderBasePrediction_ input)
        {
            if (input == null)
                return false;

            // == on object is reference equality. Boxed values match through the Equals branch
            // when this side is non-null.
            return 
                (
                    this.PeriodFrom == input.PeriodFrom ||
                    (this.PeriodFrom != null &&
                    this.PeriodFrom.Equals(input.PeriodFrom))
                ) && 
                (
                    this.PeriodTo == input.PeriodTo ||
                    (this.PeriodTo != null &&
                    this.PeriodTo.Equals(input.PeriodTo))
                ) && 
                (
                    this.OpeningBalance == input.OpeningBalance ||
                    (this.OpeningBalance != null &&
                    this.OpeningBalance.Equals(input.OpeningBalance))
                ) && 
                (
                    this.ClosingBalance == input.ClosingBalance ||
                    (this.ClosingBalance != null &&
                    this.ClosingBalance.Equals(input.ClosingBalance))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Same scheme as the other headers: members are mutable and skipped when null. For
            // equal instances, the hash stays consistent with Equals.
            unchecked // Overflow is fine, just wrap
            {
                // With only PeriodFrom set, hash 9, the result is 41*59+9 = 2428.
                int hashCode = 41;
                if (this.PeriodFrom != null)
                    hashCode = hashCode * 59 + this.PeriodFrom.GetHashCode();
                if (this.PeriodTo != null)
                    hashCode = hashCode * 59 + this.PeriodTo.GetHashCode();
                if (this.OpeningBalance != null)
                    hashCode = hashCode * 59 + this.OpeningBalance.GetHashCode();
                if (this.ClosingBalance != null)
                    hashCode = hashCode * 59 + this.ClosingBalance.GetHashCode();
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
            // Always valid. No rules are checked.
            yield break;
        }
    }
}
