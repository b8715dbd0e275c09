/*
 * Carries one document-upload request as a serializable data object: the constructor rejects a
 * null request id, customer id or file payload, and stores every other value as given. After
 * construction all properties are public and settable, so those three checks hold only at creation
 * time. ToString gives a line-per-field dump, and ToJson serializes through Newtonsoft using the
 * DataMember names. Equals and GetHashCode both walk the same fourteen properties, so two
 * instances compare equal and hash alike when each pair of values does.
 */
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
    /// Newtonsoft honours DataContract, so only properties marked DataMember are serialized, under
    /// their snake_case names; a property added without DataMember is left out of ToJson output.
    /// </summary>
    [DataContract]
    public class APDocumentUploadRequest : IEquatable<APDocumentUploadRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="APDocumentUploadRequest" /> class.
        /// </summary>
        /// <param name="requestUuid">requestUuid (required).</param>
        /// <param name="customerUniqueId">customerUniqueId (required).</param>
        /// <param name="fileType">fileType (required).</param>
        /// <param name="fileBase64">fileBase64 (required).</param>
        /// <param name="correlationId">correlationId.</param>
        /// <param name="settings">settings.</param>
        /// <param name="localization">localization.</param>
        /// <param name="fileName">fileName.</param>
        /// <param name="fileUploadTime">fileUploadTime.</param>
        /// <param name="platform">platform.</param>
        /// <param name="requestDocumentType">requestDocumentType.</param>
        /// <param name="productUserId">productUserId.</param>
        /// <param name="defaults">defaults.</param>
        /// <param name="pipelineConfig">pipelineConfig.</param>
        public APDocumentUploadRequest(object requestUuid = default(object), object customerUniqueId = default(object), SupportedFileType fileType = default(SupportedFileType), object fileBase64 = default(object), object correlationId = default(object), object settings = default(object), object localization=default(object), object fileName = default(object), object fileUploadTime = default(object), object platform = default(object), object requestDocumentType = default(object), object productUserId = default(object), object defaults = default(object), object pipelineConfig = default(object))
        {
            // to ensure "requestUuid" is required (not null)
            if (requestUuid == null)
            {
                // The checks run in parameter order, so when several required values are null the
                // message names requestUuid; the exception aborts construction and no partly built
                // instance escapes.
                throw new InvalidDataException("requestUuid is a required property for APDocumentUploadRequest and cannot be null");
            }
            else
            {
                // Only a null reference is rejected; an empty string or any other object passes,
                // since the property is typed object.
                RequestUuid = requestUuid;
            }
            // to ensure "customerUniqueId" is required (not null)
            if (customerUniqueId == null)
            {
                // Thrown before FileType or any optional value is assigned.
                throw new InvalidDataException("customerUniqueId is a required property for APDocumentUploadRequest and cannot be null");
            }
            else
            {
                // Stored as the same reference that was passed in.
                CustomerUniqueId = customerUniqueId;
            }
            // FileType goes through no check here, so omitting the argument stores
            // default(SupportedFileType).
            this.FileType = fileType;
            // to ensure "fileBase64" is required (not null)
            if (fileBase64 == null)
            {
                // This is the last required check; once it passes, the remaining assignments
                // cannot throw.
                throw new InvalidDataException("fileBase64 is a required property for APDocumentUploadRequest and cannot be null");
            }
            else
            {
                // The payload is kept as given; nothing here decodes or measures it.
                FileBase64 = fileBase64;
            }
            // Every optional argument defaults to null, and under EmitDefaultValue=false a null
            // property is omitted from the JSON rather than written as null.
            this.CorrelationId = correlationId;
            this.Settings = settings;
            this.Localization = localization;
            this.FileName = fileName;
            this.FileUploadTime = fileUploadTime;
            this.Platform = platform;
            this.RequestDocumentType = requestDocumentType;
            this.ProductUserId = productUserId;
            this.Defaults = defaults;
            this.PipelineConfig = pipelineConfig;
        }

        /// <summary>
        /// Gets or Sets RequestUuid
        /// </summary>
        [DataMember(Name="request_uuid", EmitDefaultValue=false)]
        public object RequestUuid { get; set; }

        /// <summary>
        /// Gets or Sets CustomerUniqueId
        /// </summary>
        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        /// <summary>
        /// Gets or Sets FileType
        /// </summary>
        [DataMember(Name="file_type", EmitDefaultValue=false)]
        public SupportedFileType FileType { get; set; }

        /// <summary>
        /// Gets or Sets FileBase64
        /// </summary>
        [DataMember(Name="file_base_64", EmitDefaultValue=false)]
        public object FileBase64 { get; set; }

        /// <summary>
        /// Gets or Sets CorrelationId
        /// </summary>
        [DataMember(Name="correlation_id", EmitDefaultValue=false)]
        public object CorrelationId { get; set; }

        /// <summary>
        /// Gets or Sets Settings
        /// </summary>
        [DataMember(Name="settings", EmitDefaultValue=false)]
        public object Settings { get; set; }

        /// <summary>
        /// Gets or Sets Localization
        /// </summary>
        [DataMember(Name="localization", EmitDefaultValue=false)]
        public object Localization { get; set; }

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
        /// Gets or Sets Platform
        /// </summary>
        [DataMember(Name="platform", EmitDefaultValue=false)]
        public object Platform { get; set; }

        /// <summary>
        /// Gets or Sets RequestDocumentType
        /// </summary>
        [DataMember(Name="request_document_type", EmitDefaultValue=false)]
        public object RequestDocumentType { get; set; }

        /// <summary>
        /// Gets or Sets ProductUserId
        /// </summary>
        [DataMember(Name="product_user_id", EmitDefaultValue=false)]
        public object ProductUserId { get; set; }

        /// <summary>
        /// Gets or Sets Defaults
        /// </summary>
        [DataMember(Name="defaults", EmitDefaultValue=false)]
        public object Defaults { get; set; }

        /// <summary>
        /// Gets or Sets PipelineConfig
        /// </summary>
        [DataMember(Name="pipeline_config", EmitDefaultValue=false)]
        public object PipelineConfig { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // StringBuilder.Append(object) calls the value's own ToString and appends nothing for
            // null, so an unset field prints as its label followed by nothing.
            var sb = new StringBuilder();
            sb.Append("class APDocumentUploadRequest {\n");
            sb.Append("  RequestUuid: ").Append(RequestUuid).Append("\n");
            sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
            sb.Append("  FileType: ").Append(FileType).Append("\n");
            // The whole FileBase64 value is written out, so the result grows with the size of the
            // uploaded file.
            sb.Append("  FileBase64: ").Append(FileBase64).Append("\n");
            sb.Append("  CorrelationId: ").Append(CorrelationId).Append("\n");
            sb.Append("  Settings: ").Append(Settings).Append("\n");
            sb.Append("  Localization: ").Append(Localization).Append("\n");
            sb.Append("  FileName: ").Append(FileName).Append("\n");
            sb.Append("  FileUploadTime: ").Append(FileUploadTime).Append("\n");
            sb.Append("  Platform: ").Append(Platform).Append("\n");
            sb.Append("  RequestDocumentType: ").Append(RequestDocumentType).Append("\n");
            sb.Append("  ProductUserId: ").Append(ProductUserId).Append("\n");
            sb.Append("  Defaults: ").Append(Defaults).Append("\n");
            sb.Append("  PipelineConfig: ").Append(PipelineConfig).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented formatting adds line breaks and spaces, which only affects readability; the
            // field set is governed by the DataMember attributes.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for a null argument or for any other type, so both cases end
            // in the typed overload's null check and return false.
            return this.Equals(input as APDocumentUploadRequest);
        }

        /// <summary>
        /// Returns true if APDocumentUploadRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of APDocumentUploadRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(APDocumentUploadRequest input)
        {
            // A null argument returns false before any property is read.
            if (input == null)
                return false;

            // Each property matches if the references are identical (which covers both being null)
            // or if the left value's Equals accepts the right one; for example two separately
            // boxed ints holding 5 fail the reference test but pass Equals. A null left value with
            // a non-null right value fails both tests and ends the chain.
            return 
                (
                    this.RequestUuid == input.RequestUuid ||
                    (this.RequestUuid != null &&
                    this.RequestUuid.Equals(input.RequestUuid))
                ) && 
                (
                    this.CustomerUniqueId == input.CustomerUniqueId ||
                    (this.CustomerUniqueId != null &&
                    this.CustomerUniqueId.Equals(input.CustomerUniqueId))
                ) && 
                (
                    this.FileType == input.FileType ||
                    (this.FileType != null &&
                    this.FileType.Equals(input.FileType))
                ) && 
                (
                    this.FileBase64 == input.FileBase64 ||
                    (this.FileBase64 != null &&
                    this.FileBase64.Equals(input.FileBase64))
                ) && 
                (
                    this.CorrelationId == input.CorrelationId ||
                    (this.CorrelationId != null &&
                    this.CorrelationId.Equals(input.CorrelationId))
                ) && 
                (
                    this.Settings == input.Settings ||
                    (this.Settings != null &&
                    this.Settings.Equals(input.Settings))
                ) && 
                (
                    this.Localization == input.Localization ||
                    (this.Localization != null &&
                    this.Localization.Equals(input.Localization))
                ) && 
                (
                    this.FileName == input.FileName ||
                    (this.FileName != null &&
                    this.FileName.Equals(input.FileName))
                ) && 
                (
                    this.FileUploadTime == input.FileUploadTime ||
                    (this.FileUploadTime != null &&
                    this.FileUploadTime.Equals(input.FileUploadTime))
                ) && 
                (
                    this.Platform == input.Platform ||
                    (this.Platform != null &&
                    this.Platform.Equals(input.Platform))
                ) && 
                (
                    this.RequestDocumentType == input.RequestDocumentType ||
                    (this.RequestDocumentType != null &&
                    this.RequestDocumentType.Equals(input.RequestDocumentType))
                ) && 
                (
                    this.ProductUserId == input.ProductUserId ||
                    (this.ProductUserId != null &&
                    this.ProductUserId.Equals(input.ProductUserId))
                ) && 
                (
                    this.Defaults == input.Defaults ||
                    (this.Defaults != null &&
                    this.Defaults.Equals(input.Defaults))
                ) && 
                (
                    this.PipelineConfig == input.PipelineConfig ||
                    (this.PipelineConfig != null &&
                    this.PipelineConfig.Equals(input.PipelineConfig))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-and-add wrap around int range instead of
            // throwing when the project builds with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // The seed 41 and multiplier 59 give each property's position a different weight;
                // with only RequestUuid set and hashing to h, the result is 41 * 59 + h = 2419 +
                // h.
                int hashCode = 41;
                // A null property is skipped entirely rather than folded in as zero, so it leaves
                // the running value unchanged.
                if (this.RequestUuid != null)
                    hashCode = hashCode * 59 + this.RequestUuid.GetHashCode();
                // The result depends on mutable properties, so an instance whose values change
                // after it is placed in a hash-based collection will hash differently than when it
                // was inserted.
                if (this.CustomerUniqueId != null)
                    hashCode = hashCode * 59 + this.CustomerUniqueId.GetHashCode();
                if (this.FileType != null)
                    hashCode = hashCode * 59 + this.FileType.GetHashCode();
                // The payload's own GetHashCode is used, so a large string is hashed in full each
                // time this runs.
                if (this.FileBase64 != null)
                    hashCode = hashCode * 59 + this.FileBase64.GetHashCode();
                if (this.CorrelationId != null)
                    hashCode = hashCode * 59 + this.CorrelationId.GetHashCode();
                if (this.Settings != null)
                    hashCode = hashCode * 59 + this.Settings.GetHashCode();
                if (this.Localization != null)
                    hashCode = hashCode * 59 + this.Localization.GetHashCode();
                if (this.FileName != null)
                    hashCode = hashCode * 59 + this.FileName.GetHashCode();
                if (this.FileUploadTime != null)
                    hashCode = hashCode * 59 + this.FileUploadTime.GetHashCode();
                if (this.Platform != null)
                    hashCode = hashCode * 59 + this.Platform.GetHashCode();
                if (this.RequestDocumentType != null)
                    hashCode = hashCode * 59 + this.RequestDocumentType.GetHashCode();
                if (this.ProductUserId != null)
                    hashCode = hashCode * 59 + this.ProductUserId.GetHashCode();
                if (this.Defaults != null)
                    hashCode = hashCode * 59 + this.Defaults.GetHashCode();
                if (this.PipelineConfig != null)
                    hashCode = hashCode * 59 + this.PipelineConfig.GetHashCode();
                // Equal instances get equal codes as long as each property type's Equals and
                // GetHashCode agree with each other.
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
            // No results are ever produced, so the DataAnnotations Validator reports this object
            // as valid whatever its properties hold; the constructor's null checks are the only
            // enforcement.
            yield break;
        }
    }
}
