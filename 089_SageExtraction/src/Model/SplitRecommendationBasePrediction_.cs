using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.Extraction.Client;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// SplitRecommendationBasePrediction_
    /// </summary>
    [DataContract]
    public class SplitRecommendationBasePrediction_ : IEquatable<SplitRecommendationBasePrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitRecommendationBasePrediction_" /> class.
        /// </summary>
        /// <param name="pageNumber">pageNumber (required).</param>
        /// <param name="logicalDocument">logicalDocument (required).</param>
        /// <param name="logicalPageNumber">logicalPageNumber (required).</param>
        /// <param name="documentType">documentType.</param>
        public SplitRecommendationBasePrediction_(BasePrediction pageNumber = default(BasePrediction), BasePrediction logicalDocument = default(BasePrediction), BasePrediction logicalPageNumber = default(BasePrediction), Object documentType = default(Object))
        {
            // to ensure "pageNumber" is required (not null)
            if (pageNumber == null)
            {
                // The three BasePrediction fields are checked in order, so the first null throws
                // and later ones are never assigned.
                throw new InvalidDataException("pageNumber is a required property for SplitRecommendationBasePrediction_ and cannot be null");
            }
            else
            {
                this.PageNumber = pageNumber;
            }
            // to ensure "logicalDocument" is required (not null)
            if (logicalDocument == null)
            {
                throw new InvalidDataException("logicalDocument is a required property for SplitRecommendationBasePrediction_ and cannot be null");
            }
            else
            {
                this.LogicalDocument = logicalDocument;
            }
            // to ensure "logicalPageNumber" is required (not null)
            if (logicalPageNumber == null)
            {
                throw new InvalidDataException("logicalPageNumber is a required property for SplitRecommendationBasePrediction_ and cannot be null");
            }
            else
            {
                this.LogicalPageNumber = logicalPageNumber;
            }
            // DocumentType is optional and may stay null, unlike the three fields checked above.
            this.DocumentType = documentType;
        }
        
        /// <summary>
        /// Gets or Sets PageNumber
        /// </summary>
        [DataMember(Name="page_number", EmitDefaultValue=false)]
        public BasePrediction PageNumber { get; set; }

        /// <summary>
        /// Gets or Sets LogicalDocument
        /// </summary>
        [DataMember(Name="logical_document", EmitDefaultValue=false)]
        public BasePrediction LogicalDocument { get; set; }

        /// <summary>
        /// Gets or Sets LogicalPageNumber
        /// </summary>
        [DataMember(Name="logical_page_number", EmitDefaultValue=false)]
        public BasePrediction LogicalPageNumber { get; set; }

        /// <summary>
        /// Gets or Sets DocumentType
        /// </summary>
        [DataMember(Name="document_type", EmitDefaultValue=false)]
        public Object DocumentType { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class SplitRecommendationBasePrediction_ {\n");
            // Nested predictions print through their own ToString.
            sb.Append("  PageNumber: ").Append(PageNumber).Append("\n");
            sb.Append("  LogicalDocument: ").Append(LogicalDocument).Append("\n");
            sb.Append("  LogicalPageNumber: ").Append(LogicalPageNumber).Append("\n");
            sb.Append("  DocumentType: ").Append(DocumentType).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Arguments of another type become null through 'as' and compare unequal.
            return this.Equals(input as SplitRecommendationBasePrediction_);
        }

        /// <summary>
        /// Returns true if SplitRecommendationBasePrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitRecommendationBasePrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitRecommendationBasePrediction_ input)
        {
            if (input == null)
            {
                return false;
            }
            // The nested BasePrediction values are compared through their own Equals, so equality
            // here is only as deep as theirs.
            return 
                (
                    this.PageNumber == input.PageNumber ||
                    (this.PageNumber != null &&
                    this.PageNumber.Equals(input.PageNumber))
                ) && 
                (
                    this.LogicalDocument == input.LogicalDocument ||
                    (this.LogicalDocument != null &&
                    this.LogicalDocument.Equals(input.LogicalDocument))
                ) && 
                (
                    this.LogicalPageNumber == input.LogicalPageNumber ||
                    (this.LogicalPageNumber != null &&
                    this.LogicalPageNumber.Equals(input.LogicalPageNumber))
                ) && 
                (
                    this.DocumentType == input.DocumentType ||
                    (this.DocumentType != null &&
                    this.DocumentType.Equals(input.DocumentType))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // The hash combines the nested objects' GetHashCode results, so it stays
                // consistent with Equals only if BasePrediction's two methods agree with each
                // other.
                int hashCode = 41;
                if (this.PageNumber != null)
                    hashCode = hashCode * 59 + this.PageNumber.GetHashCode();
                if (this.LogicalDocument != null)
                    hashCode = hashCode * 59 + this.LogicalDocument.GetHashCode();
                if (this.LogicalPageNumber != null)
                    hashCode = hashCode * 59 + this.LogicalPageNumber.GetHashCode();
                if (this.DocumentType != null)
                    hashCode = hashCode * 59 + this.DocumentType.GetHashCode();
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
            // No checks are made here, including on the required fields.
            yield break;
        }
    }
}
