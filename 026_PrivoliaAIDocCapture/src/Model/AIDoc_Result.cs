using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Document Processing Result
    /// </summary>
    public class AIDoc_Result
    {
        /// <summary>
        /// Held under the JSON key "metadata", so the property name does not match the wire name.
        /// </summary>
        [JsonProperty("metadata")]
        [DataMember(Name = "metadata", EmitDefaultValue = false)]
        public AIDoc_FileMetadata FileMetadata { get; set; }

        /// <summary>
        /// Gets or Sets the extraction results of a document
        /// </summary>
        [JsonProperty("extraction")]
        [DataMember(Name = "extraction", EmitDefaultValue = false)]
        public AIDoc_Extraction Extraction { get; set; }
    }
}
