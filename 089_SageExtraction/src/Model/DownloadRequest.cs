using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Asks where the original document of an orchestration can be downloaded.
    /// </summary>
    [DataContract]
    public class DownloadRequest
    {
        public DownloadRequest(object customerUniqueId = default(object), object orchestrationId = default(object))
        {
            CustomerUniqueId = customerUniqueId;
            OrchestrationId = orchestrationId;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }
    }
}
