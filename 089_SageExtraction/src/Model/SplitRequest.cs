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
    /// SplitRequest
    /// </summary>
    [DataContract]
    public class SplitRequest : IEquatable<SplitRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitRequest" /> class.
        /// </summary>
        /// <param name="fileUuid">fileUuid.</param>
        /// <param name="fileType">fileType (required).</param>
        /// <param name="networkId">networkId (required).</param>
        /// <param name="base64FileContent">base64FileContent (required).</param>
        /// <param name="isDataDump">isDataDump (default to false).</param>
        /// <param name="splitSettings">splitSettings.</param>
        public SplitRequest(Object fileUuid = default(Object), Object fileType = default(Object), Object networkId = default(Object), Object base64FileContent = default(Object), bool? isDataDump = false, Object splitSettings = default(Object))
        {
            // to ensure "fileType" is required (not null)
            if (fileType == null)
            {
                // fileType, networkId and base64FileContent are checked in that order, and the
                // first null throws.
                throw new InvalidDataException("fileType is a required property for SplitRequest and cannot be null");
            }
            else
            {
                this.FileType = fileType;
            }
            // to ensure "networkId" is required (not null)
            if (networkId == null)
            {
                throw new InvalidDataException("networkId is a required property for SplitRequest and cannot be null");
            }
            else
            {
                this.NetworkId = networkId;
            }
            // to ensure "base64FileContent" is required (not null)
            if (base64FileContent == null)
            {
                throw new InvalidDataException("base64FileContent is a required property for SplitRequest and cannot be null");
            }
            else
            {
                this.Base64FileContent = base64FileContent;
            }
            // FileUuid is optional and is assigned only after the required checks pass.
            this.FileUuid = fileUuid;
            // use default value if no "isDataDump" provided
            if (isDataDump == null)
            {
                // An explicit null for isDataDump is replaced with false, so after construction
                // this field is never null.
                this.IsDataDump = false;
            }
            else
            {
                // The bool is stored boxed in an Object property. Since the default for Object is
                // null, a boxed false is still written to JSON despite EmitDefaultValue=false.
                this.IsDataDump = isDataDump;
            }
            // SplitSettings is optional and may stay null.
            this.SplitSettings = splitSettings;
        }
        
        /// <summary>
        /// Gets or Sets FileUuid
        /// </summary>
        [DataMember(Name="file_uuid", EmitDefaultValue=false)]
        public Object FileUuid { get; set; }

        /// <summary>
        /// Gets or Sets FileType
        /// </summary>
        [DataMember(Name="file_type", EmitDefaultValue=false)]
        public Object FileType { get; set; }

        /// <summary>
        /// Gets or Sets NetworkId
        /// </summary>
        [DataMember(Name="network_id", EmitDefaultValue=false)]
        public Object NetworkId { get; set; }

        /// <summary>
        /// Gets or Sets Base64FileContent
        /// </summary>
        [DataMember(Name="base64_file_content", EmitDefaultValue=false)]
        public Object Base64FileContent { get; set; }

        /// <summary>
        /// Gets or Sets IsDataDump
        /// </summary>
        [DataMember(Name="is_data_dump", EmitDefaultValue=false)]
        public Object IsDataDump { get; set; }

        /// <summary>
        /// Gets or Sets SplitSettings
        /// </summary>
        [DataMember(Name="split_settings", EmitDefaultValue=false)]
        public Object SplitSettings { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class SplitRequest {\n");
            sb.Append("  FileUuid: ").Append(FileUuid).Append("\n");
            sb.Append("  FileType: ").Append(FileType).Append("\n");
            sb.Append("  NetworkId: ").Append(NetworkId).Append("\n");
            // The entire Base64FileContent is appended, so the string grows with the file size.
            sb.Append("  Base64FileContent: ").Append(Base64FileContent).Append("\n");
            sb.Append("  IsDataDump: ").Append(IsDataDump).Append("\n");
            sb.Append("  SplitSettings: ").Append(SplitSettings).Append("\n");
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
            // Non-SplitRequest arguments compare unequal.
            return this.Equals(input as SplitRequest);
        }

        /// <summary>
        /// Returns true if SplitRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of SplitRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SplitRequest input)
        {
            if (input == null)
            {
                return false;
            }
            // Base64FileContent compares through its runtime type's Equals, so two requests differ
            // if their file content differs.
            return 
                (
                    this.FileUuid == input.FileUuid ||
                    (this.FileUuid != null &&
                    this.FileUuid.Equals(input.FileUuid))
                ) && 
                (
                    this.FileType == input.FileType ||
                    (this.FileType != null &&
                    this.FileType.Equals(input.FileType))
                ) && 
                (
                    this.NetworkId == input.NetworkId ||
                    (this.NetworkId != null &&
                    this.NetworkId.Equals(input.NetworkId))
                ) && 
                (
                    this.Base64FileContent == input.Base64FileContent ||
                    (this.Base64FileContent != null &&
                    this.Base64FileContent.Equals(input.Base64FileContent))
                ) && 
                (
                    this.IsDataDump == input.IsDataDump ||
                    (this.IsDataDump != null &&
                    this.IsDataDump.Equals(input.IsDataDump))
                ) && 
                (
                    this.SplitSettings == input.SplitSettings ||
                    (this.SplitSettings != null &&
                    this.SplitSettings.Equals(input.SplitSettings))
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
                // Each non-null field is folded in as hash*59 + field hash. Base64FileContent is
                // hashed in full, so hashing costs time in proportion to the content's length.
                int hashCode = 41;
                if (this.FileUuid != null)
                    hashCode = hashCode * 59 + this.FileUuid.GetHashCode();
                if (this.FileType != null)
                    hashCode = hashCode * 59 + this.FileType.GetHashCode();
                if (this.NetworkId != null)
                    hashCode = hashCode * 59 + this.NetworkId.GetHashCode();
                if (this.Base64FileContent != null)
                    hashCode = hashCode * 59 + this.Base64FileContent.GetHashCode();
                if (this.IsDataDump != null)
                    hashCode = hashCode * 59 + this.IsDataDump.GetHashCode();
                if (this.SplitSettings != null)
                    hashCode = hashCode * 59 + this.SplitSettings.GetHashCode();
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
            // No validation runs, so required fields set to null after construction are not
            // caught.
            yield break;
        }
    }
}
