using System;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    /// <summary>A report-option date control that picks dates.</summary>
    public interface IDateControl_DateView { }

    /// <summary>A report-option date control that picks accounting periods.</summary>
    public interface IDateControl_PeriodView { }

    /// <summary>A report-option date control that picks periods or dates.</summary>
    public interface IDateControl_PeriodDateView { }

    /// <summary>A report-option date control that picks a quarter.</summary>
    public interface IDateControl_QuarterView { }

    /// <summary>A report-option date control that picks a year.</summary>
    public interface IDateControl_YearView { }

    /// <summary>A report-option sort/summarize control.</summary>
    public interface ISortSummControl { }

    public static class SortSummControlTypes
    {
        /// <summary>Which parts of a sort/summarize control are shown.</summary>
        [Flags]
        public enum ControlsAvailable
        {
            NotSet = 0,
            Sortby_Available = 1,
            SortDirection_Available = 2,
            Summarize_Available = 4
        }
    }
}
