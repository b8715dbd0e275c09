using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// How much a customer used the service: documents run and documents with feedback (the credits used).
    /// </summary>
    [DataContract]
    public class ConsumptionMetricsResponse
    {
        public ConsumptionMetricsResponse(int runCount = default(int), int feedbackCount = default(int))
        {
            RunCount = runCount;
            FeedbackCount = feedbackCount;
        }

        [DataMember(Name="run_count", EmitDefaultValue=false)]
        public int RunCount { get; set; }

        [DataMember(Name="feedback_count", EmitDefaultValue=false)]
        public int FeedbackCount { get; set; }
    }
}
