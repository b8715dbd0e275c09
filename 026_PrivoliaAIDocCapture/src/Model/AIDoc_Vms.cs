using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Vms request
    /// </summary>
    public class AIDoc_Vms
    {
        /// <summary>
        /// Indicates if vms is active.
        /// </summary>
        [JsonProperty("active")]
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool Active { get; set; }
    }
}
