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
    /// SplitRecommendationPrediction_
    /// </summary>
    [DataContract]
    public class SplitRecommendationPrediction_ : IEquatable<SplitRecommendationPrediction_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitRecommendationPrediction_" /> class.
        /// </summary>
        /// <param name="pageNumber">pageNumber (required).</param>
        /// <param name="logicalDocument">logicalDocument (required).</param>
        /// <param name="logicalPageNumber">logicalPageNumber (required).</param>
        /// <param name="documentType">documentType.</param>
        public SplitRecommendationPrediction_(Prediction pageNumber = default(Prediction), Prediction logicalDocument = default(Prediction), Prediction logicalPageNumber = default(Prediction), Object documentType = default(Object))
        {
            // to ensure "pageNumber" is required (not null)
            if (pageNumber == null)
            {
                // Checks run in parameter order, so a null pageNumber throws before
                // logicalDocument is examined.
                throw new InvalidDataException("pageNumber is a required property for SplitRecommendationPrediction_ and cannot be null");
            }
            else
            {
                this.PageNumber = pageNumber;
            }
            // to ensure "logicalDocument" is required (not null)
            if (logicalDocument == null)
            {
                throw new InvalidDataException("logicalDocument is a required property for SplitRecommendationPrediction_ and cannot be null");
            }
            else
            {
                this.LogicalDocument = logicalDocument;
            }
            // to ensure "logicalPageNumber" is required (not null)
            if (logicalPageNumber == null)
            {
                throw new InvalidDataException("logicalPageNumber is a required property for SplitRecommendationPrediction_ and cannot be null");
            }
            else
            {
                this.LogicalPageNumber = logicalPageNumber;
            }
            // DocumentType is optional and accepts null.
            this.DocumentType = documentType;
        }
        
        /// <summary>
        /// Gets or Sets PageNumber
        /// </summary>
        [DataMember(Name="page_number", EmitDefaultValue=false)]
        public Prediction PageNumber { get; set; }

        /// <summary>
        /// Gets or Sets LogicalDocument
        /// </summary>
        [DataMember(Name="logical_document", EmitDefaultValue=false)]
        public Prediction LogicalDocument { get; set; }

        /// <summary>
        /// Gets or Sets LogicalPageNumber
        /// </summary>
        [DataMember(Name="logical_page_number", EmitDefaultValue=false)]
        public Prediction LogicalPageNumber { get; set; }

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
            sb.Append("class SplitRecommendationPrediction_ {\n");
            // Nested Prediction values print through their own ToString.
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
            // Anything that is not this type compares unequal.
            return this.Equals(input as SplitRecommendationPrediction_);
        }

        /// <summary>
        /// Returns true if SplitRecommendationPrediction_ instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitRecommendationPrediction_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitRecommendationPrediction_ input)
        {
            if (input == null)
            {
                return false;
            }
            // Nested Prediction fields compare with Prediction.Equals after a reference check that
            // also treats two nulls as equal.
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
                // Seed 41, multiplier 59, null fields skipped. For example, with only DocumentType
                // set and hashing to 5, the result is 41*59+5 = 2424.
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
            // Always returns no validation errors.
            yield break;
        }
    }
}
