/*
 * Carries feedback for one processed document as JSON: an orchestration id, a nested extraction
 * object of corrected fields, and a general ledger list that sits beside the extraction rather
 * than inside it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Document Processing Feedback
    /// </summary>
    public class AIDoc_Feedback
    {
        /// <summary>
        /// The Orchestration Id of this document.
        /// </summary>
        [JsonProperty("orchestration_id")]
        [DataMember(Name = "orchestration_id", EmitDefaultValue = false)]
        public System.Guid OrchestrationId { get; set; }

        /// <summary>
        /// Corrections to extracted fields are grouped under the "extraction" key through
        /// AIDoc_FeedbackExtraction.
        /// </summary>
        [JsonProperty("extraction")]
        [DataMember(Name = "extraction", EmitDefaultValue = false)]
        public AIDoc_FeedbackExtraction Extraction { get; set; }

        [JsonProperty("general_ledger")]
        [DataMember(Name = "general_ledger", EmitDefaultValue = false)]
        public List<AIDoc_GeneralLedger> GeneralLedger { get; set; }
    }
}
