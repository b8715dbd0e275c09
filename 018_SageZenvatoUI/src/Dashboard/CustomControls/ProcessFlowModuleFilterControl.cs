/*
 * Module filter control whose date-range combo box is filled from a fixed, shared list of twelve
 * ranges instead of the base class defaults.
 */
#region Using directives
using System.ComponentModel;

using Sage.Zenvato.UI.ListView.FilterControl;

#endregion

namespace Sage.Zenvato.UI.Dashboard.CustomControls
{
    /// <summary>
    /// Control which allows view and select all the Module Filter settings at one place.
    /// </summary>
    [ToolboxItem(true)]
    public class ProcessFlowModuleFilterControl : ListViewModuleFilterControl
    {
        #region Private and protected members

        /// <summary>
        /// Static, so every instance of this control and of any subclass shares one array; changing
        /// an element at run time changes the ranges offered by all of them.
        /// </summary>
        protected static ListViewDateRanges[] ms_defaultDateRangeItems = new ListViewDateRanges[]{
                    ListViewDateRanges.AllOpenYears,
                    ListViewDateRanges.Today,
                    ListViewDateRanges.ThisPeriod,
                    ListViewDateRanges.ThisWeek,
                    ListViewDateRanges.ThisMonth,
                    ListViewDateRanges.ThisQuarter,
                    ListViewDateRanges.ThisYear,
                    ListViewDateRanges.ThisWeekToDate,
                    ListViewDateRanges.ThisMonthToDate,
                    ListViewDateRanges.ThisPeriodToDate,
                    ListViewDateRanges.ThisQuarterToDate,
                    ListViewDateRanges.ThisYearToDate
            };
        #endregion

        #region Protected and Public methods

        protected override void FillupDateRangeControlDefaults()
        {
            // Replaces the base defaults by loading cbDate from ms_defaultDateRangeItems through
            // the base helper, with the enum type given explicitly as ListViewDateRanges.
            FillinComboWithEnumCollection<ListViewDateRanges>(cbDate, ms_defaultDateRangeItems, true);
        }

        #endregion
    }
}
