/*
 * Defines three enums that Newtonsoft.Json writes as strings, not numbers, using each member's
 * EnumMember text: payment term rules, VAT period lengths, and how a workflow request arrived.
 */
namespace Sage.Extraction.Model
{
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Wire strings equal the member names, while the numbers 1 to 7 remain for code that casts to
    /// int.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TermType: int
    {
        [EnumMember(Value = "NumberDaysAfterInvoice")]
        NumberDaysAfterInvoice = 1,

        [EnumMember(Value = "NumberOfDaysAfterInvoiceMonth")]
        NumberOfDaysAfterInvoiceMonth = 2,

        [EnumMember(Value = "DayFollowingMonth")]
        DayFollowingMonth = 3,

        [EnumMember(Value = "SameDateNextMonth")]
        SameDateNextMonth = 4,

        [EnumMember(Value = "DayCurrentMonth")]
        DayCurrentMonth = 5,

        [EnumMember(Value = "NumberOfDaysBeforeEndNextMonth")]
        NumberOfDaysBeforeEndNextMonth = 6,

        [EnumMember(Value = "NumberOfDaysFromMonthAfterInvoiceDate")]
        NumberOfDaysFromMonthAfterInvoiceDate = 7
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum VatPeriodFrequency
    {
        /// <summary>
        /// Lowercase on the wire, so Monthly serializes as "monthly".
        /// </summary>
        [EnumMember(Value = @"monthly")]
        Monthly = 1,

        [EnumMember(Value = @"quarterly")]
        Quarterly = 2,

        [EnumMember(Value = @"yearly")]
        Yearly = 3
    }

    /// <summary>Request payload origin</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum WorkflowRequestOrigin
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 has no named member.
        /// </summary>
        [EnumMember(Value = @"API")]
        API = 1,

        [EnumMember(Value = @"email")]
        Email = 2
    }
}
