using Newtonsoft.Json;

namespace RalteVex.Model
{
    /// <summary>A sub type of a legislation.</summary>
    public class InlineResponse2001
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A legislation (the law a tenant's payroll follows).</summary>
    public class InlineResponse2002
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A relationship type of a sub type.</summary>
    public class InlineResponse2003
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>An address type of a sub type.</summary>
    public class InlineResponse2004
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A company status of a sub type.</summary>
    public class InlineResponse2005
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A trading status of a company status.</summary>
    public class InlineResponse2006
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A registration number type of a sub type.</summary>
    public class InlineResponse2007
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>An e-mail type of a sub type.</summary>
    public class InlineResponse2008
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A phone number type of a sub type.</summary>
    public class InlineResponse2009
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>An address locale.</summary>
    public class InlineResponse20024
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A folder, as listed.</summary>
    public class InlineResponse20030
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>A country.</summary>
    public class InlineResponse20032
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
