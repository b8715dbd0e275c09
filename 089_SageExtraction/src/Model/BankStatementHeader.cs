using System;
using System.Linq;
using System.IO;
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
    /// All four members are required here, unlike the prediction and feedback header shapes, which
    /// share these JSON keys but leave every member optional.
    /// </summary>
    [DataContract]
    public class BankStatementHeader : IEquatable<BankStatementHeader>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BankStatementHeader" /> class.
        /// </summary>
        /// <param name="periodFrom">periodFrom (required).</param>
        /// <param name="periodTo">periodTo (required).</param>
        /// <param name="openingBalance">openingBalance (required).</param>
        /// <param name="closingBalance">closingBalance (required).</param>
        public BankStatementHeader(object periodFrom = default(object), object periodTo = default(object), object openingBalance = default(object), object closingBalance = default(object))
        {
            // to ensure "periodFrom" is required (not null)
            if (periodFrom == null)
            {
                throw new InvalidDataException("periodFrom is a required property for BankStatementHeader and cannot be null");
            }
            else
            {
                PeriodFrom = periodFrom;
            }
            // to ensure "periodTo" is required (not null)
            if (periodTo == null)
            {
                throw new InvalidDataException("periodTo is a required property for BankStatementHeader and cannot be null");
            }
            else
            {
                PeriodTo = periodTo;
            }
            // to ensure "openingBalance" is required (not null)
            if (openingBalance == null)
            {
                throw new InvalidDataException("openingBalance is a required property for BankStatementHeader and cannot be null");
            }
            else
            {
                OpeningBalance = openingBalance;
            }
            // to ensure "closingBalance" is required (not null)
            if (closingBalance == null)
            {
                throw new InvalidDataException("closingBalance is a required property for BankStatementHeader and cannot be null");
            }
            else
            {
                ClosingBalance = closingBalance;
            }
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
            sb.Append("class BankStatementHeader {\n");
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
            // A required member nulled through its setter is omitted here, not emitted as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A foreign type, including the other header classes with the same keys, compares
            // unequal, because the cast fails.
            return this.Equals(input as BankStatementHeader);
        }

        /// <summary>
        /// Returns true if BankStatementHeader instances are equal
        /// </summary>
        /// <param name="input">Instance of BankStatementHeader to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BankStatementHeader input)
        {
            if (input == null)
                return false;

            // Members are object-typed. Equal balances held as separate boxes match only through
            // Equals, since == compares references.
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
            // Fields are hashed in declaration order. Swapping PeriodFrom and PeriodTo values
            // usually changes the hash, because 59 weights the earlier fields more.
            unchecked // Overflow is fine, just wrap
            {
                // With hashes 1, 2, 3 and 4 the result is (((41*59+1)*59+2)*59+3)*59+4 =
                // 496812182.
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
            // Always valid. The required rule lives only in the constructor.
            yield break;
        }
    }
}
