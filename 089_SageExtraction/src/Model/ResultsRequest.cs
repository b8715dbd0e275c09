using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Asks for the extraction results of some orchestrations of a customer.
    /// </summary>
    [DataContract]
    public class ResultsRequest
    {
        public ResultsRequest(object customerUniqueId = default(object), object orchestrationIds = default(object))
        {
            CustomerUniqueId = customerUniqueId;
            OrchestrationIds = orchestrationIds;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        [DataMember(Name="orchestration_ids", EmitDefaultValue=false)]
        public object OrchestrationIds { get; set; }
    }
}
