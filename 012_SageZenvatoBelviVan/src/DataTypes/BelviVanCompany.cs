using System;
using Newtonsoft.Json;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>The service's business (company) the signed-in user works in.</summary>
    public class BelviVanCompany
    {
        [JsonProperty(BelviVanResourceTokens.KEYGUID)]
        public Guid GUID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
