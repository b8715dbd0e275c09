using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// The accounts payable results asked for (a list of result objects).
    /// </summary>
    [DataContract]
    public class BaseResultsResponseAccountsPayableResult_
    {
        public BaseResultsResponseAccountsPayableResult_(object results = default(object))
        {
            Results = results;
        }

        [DataMember(Name="results", EmitDefaultValue=false)]
        public object Results { get; set; }
    }
}
