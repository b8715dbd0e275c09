using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{ 
    /// <summary>
    /// Metadata regarding the file being extracted.
    /// </summary>
    [DataContract]
    public class AccountsPayableRunMetadata : IEquatable<AccountsPayableRunMetadata>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableRunMetadata" /> class.
        /// </summary>
        /// <param name="fileName">fileName.</param>
        /// <param name="fileUploadTime">fileUploadTime.</param>
        /// <param name="fileExtension">fileExtension.</param>
        public AccountsPayableRunMetadata(object fileName = default(object), object fileUploadTime = default(object), object fileExtension = default(object))
        {
            // Every field is optional and no null checks are made, so an all-null instance is
            // valid and serializes to an empty JSON object "{}".
            FileName = fileName;
            FileUploadTime = fileUploadTime;
            FileExtension = fileExtension;
        }
        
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
        /// Gets or Sets FileExtension
        /// </summary>
        [DataMember(Name="file_extension", EmitDefaultValue=false)]
        public object FileExtension { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableRunMetadata {\n");
            // Null fields print as empty text after their labels.
            sb.Append("  FileName: ").Append(FileName).Append("\n");
            sb.Append("  FileUploadTime: ").Append(FileUploadTime).Append("\n");
            sb.Append("  FileExtension: ").Append(FileExtension).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys are "file_name", "file_upload_time" and "file_extension". Null fields are
            // omitted.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableRunMetadata);
        }

        /// <summary>
        /// Returns true if AccountsPayableRunMetadata instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableRunMetadata to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableRunMetadata input)
        {
            if (input == null)
                return false;

            // Two all-null instances are equal, because each null pair passes the reference test.
            return 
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
                    FileExtension == input.FileExtension ||
                    (FileExtension != null &&
                    FileExtension.Equals(input.FileExtension))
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
                // With every field null the hash stays at the seed, 41. One field with hash 3
                // gives 41*59+3 = 2422.
                int hashCode = 41;
                if (FileName != null)
                    hashCode = hashCode * 59 + FileName.GetHashCode();
                if (FileUploadTime != null)
                    hashCode = hashCode * 59 + FileUploadTime.GetHashCode();
                if (FileExtension != null)
                    hashCode = hashCode * 59 + FileExtension.GetHashCode();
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
            // There are no validation rules for this model.
            yield break;
        }
    }
}
