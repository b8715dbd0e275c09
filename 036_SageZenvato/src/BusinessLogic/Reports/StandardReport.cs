using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.BusinessLogic.Reports
{
    /// <summary>Where a report was asked for.</summary>
    public enum ReportOrigination
    {
        ToScreen,
    }

    /// <summary>Where a report goes.</summary>
    public enum ReportOutputDestination
    {
        Screen,
    }

    /// <summary>The record fields a report's filter can name.</summary>
    public enum ReportFilterField
    {
        FILTER_EmployeeId_FromNumber,
        FILTER_RecordId_FromNumber,
        FILTER_SalesRep_FromNumber,
    }

    /// <summary>How a filter or option compares.</summary>
    public enum FilterOperators
    {
        EQUAL_TO,
        GREATER_THAN_OR_EQUAL_TO,
        LESS_THAN_OR_EQUAL_TO,
        RANGE,
    }

    /// <summary>
    /// The filters and options a report is run with; its text (ToString) is what goes to the report
    /// engine with the report: one "Filter" or "Option" line for each, in the order set.
    /// </summary>
    public class StandardReportSettings
    {
        private readonly List<string> m_lines = new List<string>();

        public ReportOrigination Origination { get; set; }

        public void SetFilter(ReportFilterField field, FilterOperators op, string value)
        {
            m_lines.Add(string.Format(CultureInfo.InvariantCulture, "Filter {0} {1} {2}", field, op, value));
        }

        /// <summary>A filter on the field with the report's own field number.</summary>
        public void SetFilter(int fieldNumber, FilterOperators op, string value)
        {
            m_lines.Add(string.Format(CultureInfo.InvariantCulture, "Filter {0} {1} {2}", fieldNumber, op, value));
        }

        public void SetOption(ReportOptionKind kind, object value)
        {
            FromToDateData range = value as FromToDateData;
            string text = range != null
                ? range.From.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + range.To.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            m_lines.Add(string.Format(CultureInfo.InvariantCulture, "Option {0} {1}", kind, text));
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (string line in m_lines)
                text.Append(line).Append("\r\n");
            return text.ToString();
        }
    }

    /// <summary>
    /// One of the program's standard reports, run by the report engine of the native application
    /// with the settings given.
    /// </summary>
    public class StandardReport
    {
        public StandardReport(ReportID id)
        {
            ID = id;
            Settings = new StandardReportSettings();
        }

        public ReportID ID { get; private set; }

        public StandardReportSettings Settings { get; private set; }

        public void Print(ReportOutputDestination destination, ReportOrigination origination)
        {
            Settings.Origination = origination;
            ReportInterop.OpenReport((int)ID, ID.ToString(), ReportSelector.Report_Selection_Type.RST_InternalReport,
                ReportSelector.Report_Output_Destination.enScreenWithSettings, ReportSelector.Report_Output_Source.enReport, Settings.ToString());
        }
    }
}
