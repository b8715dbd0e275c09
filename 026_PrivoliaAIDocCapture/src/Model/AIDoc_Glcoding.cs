using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Model for AI Glcoding request
    /// </summary>
    public class AIDoc_Glcoding
    {
        /// <summary>
        /// Indicates if glcoding is active.
        /// </summary>
        [JsonProperty("active")]
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool Active { get; set; }


        /// <summary>
        /// The glcoding type.
        /// </summary>
        [JsonProperty("glc_type")]
        [DataMember(Name = "glc_type", EmitDefaultValue = false)]
        public string GlcType { get; set; }


        /// <summary>
        /// Product user id of the product that triggers the glcoding.
        /// </summary>
        [JsonProperty("product_user_id")]
        [DataMember(Name = "product_user_id", EmitDefaultValue = false)]
        public string ProductUserId { get; set; }


        /// <summary>
        /// Document type of the glcoding request.
        /// </summary>
        [JsonProperty("request_document_type")]
        [DataMember(Name = "request_document_type", EmitDefaultValue = false)]
        public string RequestDocumentType { get; set; }
    }
}
