using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Email Fraud detection request
    /// </summary>
    public class AIDoc_EmailFraud
    {
        /// <summary>
        /// Indicates if email fraud detection is active.
        /// </summary>
        [JsonProperty("active")]
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool Active { get; set; }


        /// <summary>
        /// Specify the email address to detect
        /// </summary>
        [JsonProperty("sender")]
        [DataMember(Name = "sender", EmitDefaultValue = false)]
        public string Sender { get; set; }
    }
}
