namespace Sage.Extraction.Model
{
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>Kind of a business the data sync holds.</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum BusinessType
    {
        [EnumMember(Value = @"vendor")]
        Vendor = 1
    }

    /// <summary>State of an accounts payable orchestration (the texts the capture window compares).</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AccountsPayableStatusType
    {
        [EnumMember(Value = @"processing")]
        Processing = 1,

        [EnumMember(Value = @"completed")]
        Completed = 2,

        [EnumMember(Value = @"error")]
        Error = 3
    }

    /// <summary>File type of an uploaded document (no code names a member).</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SupportedFileType
    {
    }
}
