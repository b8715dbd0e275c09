using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{ 
    /// <summary>
    /// Metadata about one processed file. OrchestrationId and FileUploadTime are required. The
    /// remaining fields are optional, except RequestOrigin, which is always assigned as given.
    /// </summary>
    [DataContract]
    public class AccountsPayableResultMetadata : IEquatable<AccountsPayableResultMetadata>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableResultMetadata" /> class.
        /// </summary>
        /// <param name="orchestrationId">orchestrationId (required).</param>
        /// <param name="fileName">fileName.</param>
        /// <param name="fileUploadTime">fileUploadTime (required).</param>
        /// <param name="requestOrigin">requestOrigin.</param>
        /// <param name="emailMetadata">emailMetadata.</param>
        /// <param name="isEinvoice">isEinvoice.</param>
        public AccountsPayableResultMetadata(object orchestrationId = default(object), object fileName = default(object), object fileUploadTime = default(object), WorkflowRequestOrigin requestOrigin = default(WorkflowRequestOrigin), object emailMetadata = default(object), object isEinvoice = default(object))
        {
            // to ensure "orchestrationId" is required (not null)
            if (orchestrationId == null)
            {
                // OrchestrationId is checked first, so when both required arguments are null, the
                // message names orchestrationId.
                throw new InvalidDataException("orchestrationId is a required property for AccountsPayableResultMetadata and cannot be null");
            }
            else
            {
                this.OrchestrationId = orchestrationId;
            }
            // to ensure "fileUploadTime" is required (not null)
            if (fileUploadTime == null)
            {
                // A null FileUploadTime throws here after OrchestrationId has already been
                // assigned. The instance is still discarded because the constructor never returns.
                throw new InvalidDataException("fileUploadTime is a required property for AccountsPayableResultMetadata and cannot be null");
            }
            else
            {
                this.FileUploadTime = fileUploadTime;
            }
            // The optional fields are assigned only once both required checks have passed.
            this.RequestOrigin = requestOrigin;
            this.FileName = fileName;
            this.EmailMetadata = emailMetadata;
            this.IsEinvoice = isEinvoice;
        }
        
        /// <summary>
        /// Gets or Sets OrchestrationId
        /// </summary>
        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }

        /// <summary>
        /// Gets or Sets FileName
        /// </summary>
        [DataMember(Name="file_name", EmitDefaultValue=false)]
        public object FileName { get; set; }

        /// <summary>
        /// Gets or Sets FileUploadTime
        /// </summary>
        [DataMember(Name="file_upload_time", EmitDefaultValue=false)]
        public object FileUploadTime { get; set; }

        /// <summary>
        /// Gets or Sets RequestOrigin
        /// </summary>
        [DataMember(Name="request_origin", EmitDefaultValue=false)]
        public WorkflowRequestOrigin RequestOrigin { get; set; }

        /// <summary>
        /// Gets or Sets EmailMetadata
        /// </summary>
        [DataMember(Name="email_metadata", EmitDefaultValue=false)]
        public object EmailMetadata { get; set; }

        /// <summary>
        /// Gets or Sets IsEinvoice
        /// </summary>
        [DataMember(Name="is_einvoice", EmitDefaultValue=false)]
        public object IsEinvoice { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableResultMetadata {\n");
            sb.Append("  OrchestrationId: ").Append(OrchestrationId).Append("\n");
            sb.Append("  FileName: ").Append(FileName).Append("\n");
            sb.Append("  FileUploadTime: ").Append(FileUploadTime).Append("\n");
            // RequestOrigin is appended through its own ToString.
            sb.Append("  RequestOrigin: ").Append(RequestOrigin).Append("\n");
            sb.Append("  EmailMetadata: ").Append(EmailMetadata).Append("\n");
            sb.Append("  IsEinvoice: ").Append(IsEinvoice).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The "request_origin" key is written through the serializer's handling of
            // WorkflowRequestOrigin. EmitDefaultValue=false applies to it as well.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableResultMetadata);
        }

        /// <summary>
        /// Returns true if AccountsPayableResultMetadata instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableResultMetadata to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableResultMetadata input)
        {
            if (input == null)
                return false;

            // Uses the same same-reference-or-Equals test per field. RequestOrigin goes through
            // its type's == operator first.
            return 
                (
                    OrchestrationId == input.OrchestrationId ||
                    (OrchestrationId != null &&
                    OrchestrationId.Equals(input.OrchestrationId))
                ) && 
                (
                    FileName == input.FileName ||
                    (FileName != null &&
                    FileName.Equals(input.FileName))
                ) && 
                (
                    FileUploadTime == input.FileUploadTime ||
                    (FileUploadTime != null &&
                    FileUploadTime.Equals(input.FileUploadTime))
                ) && 
                (
                    RequestOrigin == input.RequestOrigin ||
                    (this.RequestOrigin != null &&
                    this.RequestOrigin.Equals(input.RequestOrigin))
                ) && 
                (
                    EmailMetadata == input.EmailMetadata ||
                    (EmailMetadata != null &&
                    EmailMetadata.Equals(input.EmailMetadata))
                ) && 
                (
                    IsEinvoice == input.IsEinvoice ||
                    (IsEinvoice != null &&
                    IsEinvoice.Equals(input.IsEinvoice))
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
                int hashCode = 41;
                if (OrchestrationId != null)
                    hashCode = hashCode * 59 + OrchestrationId.GetHashCode();
                if (FileName != null)
                    hashCode = hashCode * 59 + FileName.GetHashCode();
                if (FileUploadTime != null)
                    hashCode = hashCode * 59 + FileUploadTime.GetHashCode();
                // Unlike the other fields, RequestOrigin is folded in without a null guard, so its
                // hash always contributes to the result.
                hashCode = hashCode * 59 + RequestOrigin.GetHashCode();
                if (EmailMetadata != null)
                    hashCode = hashCode * 59 + EmailMetadata.GetHashCode();
                if (IsEinvoice != null)
                    hashCode = hashCode * 59 + IsEinvoice.GetHashCode();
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
            // No checks run, so a later null FileUploadTime is not reported here.
            yield break;
        }
    }
}
