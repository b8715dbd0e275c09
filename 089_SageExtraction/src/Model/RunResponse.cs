using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// The orchestration started for an uploaded document.
    /// </summary>
    [DataContract]
    public class RunResponse
    {
        public RunResponse(object orchestrationId = default(object))
        {
            OrchestrationId = orchestrationId;
        }

        [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
        public object OrchestrationId { get; set; }
    }
}
