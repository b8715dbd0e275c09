using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Document Processing Status
    /// </summary>
    public class AIDoc_Status
    {
        /// <summary>
        /// The Orchestration Id of this document.
        /// </summary>
        [JsonProperty("orchestration_id")]
        [DataMember(Name = "orchestration_id", EmitDefaultValue = false)]
        public System.Guid OrchestrationId { get; set; }


        /// <summary>
        /// Indicates if the document has feedback.
        /// </summary>
        [JsonProperty("has_feedback")]
        [DataMember(Name = "has_feedback", EmitDefaultValue = false)]
        public bool HasFeedback { get; set; }


        /// <summary>
        /// The processing status of the document.
        /// </summary>
        [JsonProperty("status")]
        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }
    }
}
