using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Asks how much a customer used the service between two dates.
    /// </summary>
    [DataContract]
    public class ConsumptionMetricsRequest
    {
        public ConsumptionMetricsRequest(object customerUniqueId = default(object), object startDate = default(object), object endDate = default(object), object includeRelatedCompanies = default(object))
        {
            CustomerUniqueId = customerUniqueId;
            StartDate = startDate;
            EndDate = endDate;
            IncludeRelatedCompanies = includeRelatedCompanies;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        [DataMember(Name="start_date", EmitDefaultValue=false)]
        public object StartDate { get; set; }

        [DataMember(Name="end_date", EmitDefaultValue=false)]
        public object EndDate { get; set; }

        [DataMember(Name="include_related_companies", EmitDefaultValue=false)]
        public object IncludeRelatedCompanies { get; set; }
    }
}
