using System;
using Newtonsoft.Json;

namespace RalteVex.Model
{
    /// <summary>Body of a folder creation.</summary>
    public class V1CreateFolderRequestModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>Body of a folder update.</summary>
    public class V1UpdateFolderRequestModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>One folder, read by its id.</summary>
    public class V1GetFolderByIdResponseModel
    {
        [JsonProperty("id")]
        public Guid? Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isActive")]
        public bool? IsActive { get; set; }
    }

    /// <summary>The answer to a creation: the new record's id.</summary>
    public class RecordCreated
    {
        [JsonProperty("id")]
        public Guid? Id { get; set; }
    }
}
