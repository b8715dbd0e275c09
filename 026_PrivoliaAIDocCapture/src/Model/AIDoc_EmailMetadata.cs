using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for email metadata of the AI file upload request
    /// </summary>
    public class AIDoc_EmailMetadata
    {
        /// <summary>
        /// Gets or Sets the email's message id
        /// </summary>
        [JsonProperty("message_id")]
        [DataMember(Name = "message_id", EmitDefaultValue = false)]
        public string MessageId { get; set; }

        /// <summary>
        /// Gets or Sets the sender's email address
        /// </summary>
        [JsonProperty("sender")]
        [DataMember(Name = "sender", EmitDefaultValue = false)]
        public string SenderEmail { get; set; }

        /// <summary>
        /// Gets or Sets the recipient's email address
        /// </summary>
        [JsonProperty("recipients")]
        [DataMember(Name = "recipients", EmitDefaultValue = false)]
        public string ReceipientEmail { get; set; }

        /// <summary>
        /// Gets or Sets the email's subject.
        /// </summary>
        [JsonProperty("subject")]
        [DataMember(Name = "subject", EmitDefaultValue = false)]
        public string Subject { get; set; }

        /// <summary>
        /// Gets or Sets the name of the file including the file extension.
        /// </summary>
        [JsonProperty("filename")]
        [DataMember(Name = "filename", EmitDefaultValue = false)]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or Sets the email received time.
        /// </summary>
        [JsonProperty("timestamp")]
        [DataMember(Name = "timestamp", EmitDefaultValue = false)]
        public System.DateTime TimeStamp { get; set; }
    }
}
