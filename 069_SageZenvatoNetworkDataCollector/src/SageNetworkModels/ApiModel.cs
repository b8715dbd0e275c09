/*
 * JSON models for the server's sync report, plus fixed upload limits. An IncludedData item holds
 * Attributes, which hold a Report. Each Report property carries the insert, update, delete, skip
 * and error counts and messages for one data type. GetAllReportSections collects those sections by
 * reflection, so a newly added ReportSection property is included without changing the method.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Reflection;

namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    public static class Limits
    {
        public const int MaxErpRecords = 19999;
        /// <summary>
        /// This value of 12 appears in the DecimalLengthOverflowException message.
        /// </summary>
        public const ushort MaxDecimalLength = 12;
        public static readonly Decimal MaxZipSizeMB = 1024;
    }

    public class IncludedData
    {
        [JsonProperty("attributes")]
        public Attributes Attributes { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class Attributes
    {
        [JsonProperty("report")]
        public Report Report { get; set; }
    }

    public class Report
    {
        public IEnumerable<ReportSection> GetAllReportSections()
        {
            // Only public instance properties are read. Reflection does not guarantee their order,
            // so callers should not depend on the order of the sections.
            PropertyInfo[] propertyInfos = typeof(Report).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // The exact type comparison skips any property whose declared type is not
                // ReportSection itself.
                if (propertyInfo.PropertyType == typeof(ReportSection))
                {
                    // Sections missing from the JSON stay null and are not yielded.
                    if (propertyInfo.GetValue(this) is ReportSection value)
                    {
                        yield return value;
                    }
                }
            }
        }

        [JsonProperty("Attachment")]
        public ReportSection Attachment { get; set; }

        [JsonProperty("BaseCurrency")]
        public ReportSection BaseCurrency { get; set; }

        [JsonProperty("Company")]
        public ReportSection Company { get; set; }

        [JsonProperty("Contact")]
        public ReportSection Contact { get; set; }

        [JsonProperty("CreditMemoApplied")]
        public ReportSection CreditMemoApplied { get; set; }

        [JsonProperty("FinancialAccount")]
        public ReportSection FinancialAccount { get; set; }

        [JsonProperty("FinancialYearSetting")]
        public ReportSection FinancialYearSetting { get; set; }

        [JsonProperty("Invoice")]
        public ReportSection Invoice { get; set; }

        [JsonProperty("InvoiceAddress")]
        public ReportSection InvoiceAddress { get; set; }

        [JsonProperty("InvoiceLine")]
        public ReportSection InvoiceLine { get; set; }

        [JsonProperty("Payment")]
        public ReportSection Payment { get; set; }

        [JsonProperty("PaymentApplied")]
        public ReportSection PaymentApplied { get; set; }

        [JsonProperty("SyncError")]
        public ReportSection SyncError { get; set; }
    }

    public class ReportSection
    {
        [JsonProperty("insertCount")]
        public int InsertCount { get; set; }

        [JsonProperty("updateCount")]
        public int UpdateCount { get; set; }

        [JsonProperty("deleteCount")]
        public int DeleteCount { get; set; }

        [JsonProperty("skipCount")]
        public int SkipCount { get; set; }

        [JsonProperty("errorCount")]
        public int ErrorCount { get; set; }

        /// <summary>
        /// Errors and Skips map a key to a list of messages. They are null when the JSON omits
        /// them.
        /// </summary>
        [JsonProperty("errors")]
        public Dictionary<string, List<string>> Errors { get; set; }

        [JsonProperty("skips")]
        public Dictionary<string, List<string>> Skips { get; set; }
    }
}
