using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>
    /// The key of one service record as a list download gives it: its id, display name, the
    /// local record's GUID it was uploaded from (source_guid), when it last changed and, for
    /// contacts, the ids of its addresses and main contact person.
    /// </summary>
    public class BelviVanKeyInfo
    {
        [JsonProperty(BelviVanResourceTokens.KEYGUID)]
        public Guid GUID { get; set; }

        [JsonProperty(BelviVanResourceTokens.KEYNAME)]
        public string Name { get; set; }

        [JsonProperty(BelviVanResourceTokens.SOURCE_GUID)]
        public Guid? SourceGuid { get; set; }

        [JsonProperty(BelviVanResourceTokens.UPDATED_AT)]
        public DateTime? LastUpdated { get; set; }

        [JsonIgnore]
        public Guid? MainAddressId { get; set; }

        [JsonIgnore]
        public Guid? DeliveryAddressId { get; set; }

        [JsonIgnore]
        public Guid? ContactPersonId { get; set; }

        [JsonProperty("main_address")]
        private JToken MainAddress { set { MainAddressId = IdOf(value); } }

        [JsonProperty("delivery_address")]
        private JToken DeliveryAddress { set { DeliveryAddressId = IdOf(value); } }

        [JsonProperty("main_contact_person")]
        private JToken MainContactPerson { set { ContactPersonId = IdOf(value); } }

        private static Guid? IdOf(JToken nested)
        {
            Guid id;
            JToken idToken = (nested as JObject)?[BelviVanResourceTokens.KEYGUID];
            return (idToken != null && Guid.TryParse(idToken.ToString(), out id)) ? id : (Guid?)null;
        }
    }
}
