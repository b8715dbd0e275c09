using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// The email-in settings of a customer.
    /// </summary>
    [DataContract]
    public class EmailSettingsResponse
    {
        public EmailSettingsResponse(object enabled = default(object))
        {
            Enabled = enabled;
        }

        [DataMember(Name="enabled", EmitDefaultValue=false)]
        public object Enabled { get; set; }
    }
}
