using System;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Reports
{
    /// <summary>The program's reports.</summary>
    public enum ReportID
    {
        ShipmentRegister,
        CurrentEarnings,
        EmployeeCompensation,
        PayrollCheckRegister,
        PayrollJournal,
        PayrollRegister,
        PayrollTimesheet,
        ReimbursableEmployeeExpense,
        SalesRepReports,
        VacationSickTimeReport,
    }

    /// <summary>The options a report's settings may offer.</summary>
    public enum ReportOptionKind
    {
        SortByID_Short,
        AsOfDate_Short,
        DateRange_FromToDate,
        DateRange,
        PayPeriodoption,
    }

    /// <summary>Names the report a settings class is for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ReportAttribute : Attribute
    {
        public ReportAttribute(ReportID id)
        {
            ID = id;
        }

        public ReportID ID { get; private set; }
    }

    /// <summary>Names the report view a settings class is for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ReportViewAttribute : Attribute
    {
        public ReportViewAttribute(ReportViewId id)
        {
            ID = id;
        }

        public ReportViewId ID { get; private set; }
    }

    /// <summary>
    /// The settings of one report view: which of the report options it offers (each settings class
    /// registers its own).
    /// </summary>
    public abstract class ReportSettings
    {
        private readonly HashSet<ReportOptionKind> m_supportedOptions = new HashSet<ReportOptionKind>();

        protected void AddSupportForOption(ReportOptionKind kind)
        {
            m_supportedOptions.Add(kind);
        }
    }
}
