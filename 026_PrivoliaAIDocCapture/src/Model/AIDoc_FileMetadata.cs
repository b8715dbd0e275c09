using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI file upload request
    /// </summary>
    public class AIDoc_FileMetadata
    {
        /// <summary>
        /// Gets or Sets the name of the file including the file extension.
        /// </summary>
        [JsonProperty("file_name")]
        [DataMember(Name = "file_name", EmitDefaultValue = false)]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or Sets the file extension for the uploaded file.
        /// </summary>
        [JsonProperty("file_extension")]
        [DataMember(Name = "file_extension", EmitDefaultValue = false)]
        public string FileExtension { get; set; }

        /// <summary>
        /// Gets or sets the orchestration id of the file upload.
        /// </summary>
        [JsonProperty("orchestration_id")]
        [DataMember(Name = "orchestration_id", EmitDefaultValue = false)]
        public System.Guid OrchestrationId { get; set; }

        /// <summary>
        /// Gets or Sets the file upload time.
        /// </summary>
        [JsonProperty("file_upload_time")]
        [DataMember(Name = "file_upload_time", EmitDefaultValue = false)]
        public System.DateTime FileUploadTime { get; set; }

        /// <summary>
        /// Gets or Sets the file upload origin.
        /// </summary>
        [JsonProperty("request_origin")]
        [DataMember(Name = "request_origin", EmitDefaultValue = false)]
        public string RequestOrigin { get; set; }

        /// <summary>
        /// Gets or Sets whether the uploaded file is an e-invoice.
        /// </summary>
        [JsonProperty("is_einvoice")]
        [DataMember(Name = "is_einvoice", EmitDefaultValue = false)]
        public bool IsEInvoice { get; set; }

        /// <summary>
        /// Gets or Sets the email header attribute for the uploaded file.
        /// </summary>
        [JsonProperty("email_metadata")]
        [DataMember(Name = "email_metadata", EmitDefaultValue = false)]
        public object EmailMetadata { get; set; }
    }
}
