using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Rtt request
    /// </summary>
    public class AIDoc_Rtt
    {

        /// <summary>
        /// Indicates if the rtt is active.
        /// </summary>
        [JsonProperty("active")]
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool Active { get; set; }

        /// <summary>
        /// The country code of the target vendors in the document.
        /// </summary>
        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is false, DataContract serialization omits a value of 0.0, so
        /// an explicit zero cannot be told apart from one that was never set. The same holds for
        /// Active when it is false.
        /// </summary>
        [JsonProperty("target_accuracy")]
        [DataMember(Name = "target_accuracy", EmitDefaultValue = false)]
        public double TargetAccuracy { get; set; }
    }
}
