using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Deletes one extraction of a customer.
    /// </summary>
    [DataContract]
    public class MercuryServiceServersEntitiesBaseDeleteExtractionRequest
    {
        public MercuryServiceServersEntitiesBaseDeleteExtractionRequest(object orchestrationId = default(object), object customerUniqueId = default(object))
        {
            OrchestrationId = orchestrationId;
            CustomerUniqueId = customerUniqueId;
        }

        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }
    }
}
