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
    /// Same JSON keys as BankStatementHeader, but every member is optional and unchecked. Null
    /// members are omitted from the JSON.
    /// </summary>
    [DataContract]
    public class BankStatementHeaderBaseFeedbackWithCoordinates_ : IEquatable<BankStatementHeaderBaseFeedbackWithCoordinates_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BankStatementHeaderBaseFeedbackWithCoordinates_" /> class.
        /// </summary>
        /// <param name="periodFrom">periodFrom.</param>
        /// <param name="periodTo">periodTo.</param>
        /// <param name="openingBalance">openingBalance.</param>
        /// <param name="closingBalance">closingBalance.</param>
        public BankStatementHeaderBaseFeedbackWithCoordinates_(object periodFrom = default(object), object periodTo = default(object), object openingBalance = default(object), object closingBalance = default(object))
        {
            // No validation is done, so any combination of nulls is accepted.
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
            sb.Append("class BankStatementHeaderBaseFeedbackWithCoordinates_ {\n");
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
            // Keys are period_from, period_to, opening_balance and closing_balance. Null ones are
            // left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The cast fails for a BankStatementHeader or a prediction header with identical
            // values, so they are unequal.
            return this.Equals(input as BankStatementHeaderBaseFeedbackWithCoordinates_);
        }

        /// <summary>
        /// Returns true if BankStatementHeaderBaseFeedbackWithCoordinates_ instances are equal
        /// </summary>
        /// <param name="input">Instance of BankStatementHeaderBaseFeedbackWithCoordinates_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BankStatementHeaderBaseFeedbackWithCoordinates_ input)
        {
            if (input == null)
                return false;

            // Both-null or the same reference counts as equal. Otherwise the member's own Equals
            // decides.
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
            // Properties are mutable. Do not change them while the instance is a key in a
            // hash-based collection.
            unchecked // Overflow is fine, just wrap
            {
                // When all four are null the hash is 41. When only ClosingBalance is set, with
                // hash 2, it is 41*59+2 = 2421.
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
            // Nothing is validated.
            yield break;
        }
    }
}
