using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Class that houses the usage record.
    /// </summary>
    public class UsageRecord
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UsageRecord(Guid ruleGuid, Guid exprGuid, string value, int count, DateTime? ts) : this(0, ruleGuid, exprGuid, value, count, ts)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public UsageRecord(int recordNumber, Guid ruleGuid, Guid exprGuid, string value, int count, DateTime? ts)
        {
            // The shorter constructor passes RecordNumber 0 for records that have not been
            // numbered yet.
            RecordNumber = recordNumber;
            RuleGuid = ruleGuid;
            ExpressionGuid = exprGuid;
            Value = value;
            Count = count;
            // A null timestamp is allowed and kept as is.
            Timestamp = ts;
            // Window and WindowEvent start as the shared empty identifier and an empty string,
            // never null, so equality checks on them are safe.
            Window = WindowIdentifier.Empty;
            WindowEvent = string.Empty;
        }

        /// <summary>
        /// The record number
        /// </summary>
        public int RecordNumber { get; set; }

        /// <summary>
        /// The rule guid
        /// </summary>
        public Guid RuleGuid { get; set; }

        /// <summary>
        /// The expression guid
        /// </summary>
        public Guid ExpressionGuid { get; set; }

        /// <summary>
        /// The window identifier
        /// </summary>
        public WindowIdentifier Window { get; set; }

        /// <summary>
        /// The window event name
        /// </summary>
        public string WindowEvent { get; set; }

        /// <summary>
        /// The value of the record
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The number of times the rule has been engaged
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// The timestamp representing the usage record creation.
        /// </summary>
        public DateTime? Timestamp { get; set; }
    }
}
