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
    /// SplitRecommendationStr_
    /// </summary>
    [DataContract]
    public class SplitRecommendationStr_ : IEquatable<SplitRecommendationStr_>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitRecommendationStr_" /> class.
        /// </summary>
        /// <param name="pageNumber">pageNumber (required).</param>
        /// <param name="logicalDocument">logicalDocument (required).</param>
        /// <param name="logicalPageNumber">logicalPageNumber (required).</param>
        /// <param name="documentType">documentType.</param>
        public SplitRecommendationStr_(Object pageNumber = default(Object), Object logicalDocument = default(Object), Object logicalPageNumber = default(Object), Object documentType = default(Object))
        {
            // to ensure "pageNumber" is required (not null)
            if (pageNumber == null)
            {
                // The first null among the three required arguments throws, leaving the rest
                // unassigned.
                throw new InvalidDataException("pageNumber is a required property for SplitRecommendationStr_ and cannot be null");
            }
            else
            {
                this.PageNumber = pageNumber;
            }
            // to ensure "logicalDocument" is required (not null)
            if (logicalDocument == null)
            {
                throw new InvalidDataException("logicalDocument is a required property for SplitRecommendationStr_ and cannot be null");
            }
            else
            {
                this.LogicalDocument = logicalDocument;
            }
            // to ensure "logicalPageNumber" is required (not null)
            if (logicalPageNumber == null)
            {
                throw new InvalidDataException("logicalPageNumber is a required property for SplitRecommendationStr_ and cannot be null");
            }
            else
            {
                this.LogicalPageNumber = logicalPageNumber;
            }
            // Only DocumentType may be null at construction.
            this.DocumentType = documentType;
        }
        
        /// <summary>
        /// Gets or Sets PageNumber
        /// </summary>
        [DataMember(Name="page_number", EmitDefaultValue=false)]
        public Object PageNumber { get; set; }

        /// <summary>
        /// Gets or Sets LogicalDocument
        /// </summary>
        [DataMember(Name="logical_document", EmitDefaultValue=false)]
        public Object LogicalDocument { get; set; }

        /// <summary>
        /// Gets or Sets LogicalPageNumber
        /// </summary>
        [DataMember(Name="logical_page_number", EmitDefaultValue=false)]
        public Object LogicalPageNumber { get; set; }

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
            sb.Append("class SplitRecommendationStr_ {\n");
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
            // Other types, or null, compare unequal.
            return this.Equals(input as SplitRecommendationStr_);
        }

        /// <summary>
        /// Returns true if SplitRecommendationStr_ instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitRecommendationStr_ to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitRecommendationStr_ input)
        {
            if (input == null)
            {
                return false;
            }
            // Because the fields are Object, values of different runtime types, such as a string
            // and a number, will generally not compare equal even if they print alike.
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
                // Null fields contribute nothing; each non-null field is folded in as hash*59 +
                // field hash.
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
            // No validation is performed.
            yield break;
        }
    }
}
