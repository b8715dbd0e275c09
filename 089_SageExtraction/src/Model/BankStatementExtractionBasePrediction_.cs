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
    /// statement_items is required and header is optional. Null members are left out of the JSON.
    /// </summary>
    [DataContract]
    public class BankStatementExtractionBasePrediction_ : IEquatable<BankStatementExtractionBasePrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BankStatementExtractionBasePrediction_" /> class.
        /// </summary>
        /// <param name="header">header.</param>
        /// <param name="statementItems">statementItems (required).</param>
        public BankStatementExtractionBasePrediction_(object header = default(object), object statementItems = default(object))
        {
            // to ensure "statementItems" is required (not null)
            if (statementItems == null)
            {
                throw new InvalidDataException("statementItems is a required property for BankStatementExtractionBasePrediction_ and cannot be null");
            }
            else
            {
                StatementItems = statementItems;
            }
            // Header may be null. It is then omitted from the serialized prediction.
            this.Header = header;
        }

        /// <summary>
        /// Gets or Sets Header
        /// </summary>
        [DataMember(Name="header", EmitDefaultValue=false)]
        public object Header { get; set; }

        /// <summary>
        /// Gets or Sets StatementItems
        /// </summary>
        [DataMember(Name="statement_items", EmitDefaultValue=false)]
        public object StatementItems { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BankStatementExtractionBasePrediction_ {\n");
            sb.Append("  Header: ").Append(Header).Append("\n");
            sb.Append("  StatementItems: ").Append(StatementItems).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output uses the DataMember keys header and statement_items.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or foreign-typed argument gives false.
            return this.Equals(input as BankStatementExtractionBasePrediction_);
        }

        /// <summary>
        /// Returns true if BankStatementExtractionBasePrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of BankStatementExtractionBasePrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BankStatementExtractionBasePrediction_ input)
        {
            if (input == null)
                return false;

            // Both members compare by reference first, then by their own Equals. Whether two item
            // collections count as equal depends on the collection's Equals.
            return 
                (
                    this.Header == input.Header ||
                    (this.Header != null &&
                    this.Header.Equals(input.Header))
                ) && 
                (
                    this.StatementItems == input.StatementItems ||
                    (this.StatementItems != null &&
                    this.StatementItems.Equals(input.StatementItems))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Hashing calls StatementItems.GetHashCode, so the result follows whatever that
            // object's hash does. Mutating either member after hashing breaks lookups.
            unchecked // Overflow is fine, just wrap
            {
                // With only StatementItems set, hash 5, the result is 41*59+5 = 2424.
                int hashCode = 41;
                if (this.Header != null)
                    hashCode = hashCode * 59 + this.Header.GetHashCode();
                if (this.StatementItems != null)
                    hashCode = hashCode * 59 + this.StatementItems.GetHashCode();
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
            // No checks are made beyond the constructor's null test.
            yield break;
        }
    }
}
