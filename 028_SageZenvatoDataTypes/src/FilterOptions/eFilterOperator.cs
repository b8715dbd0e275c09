using System;
using System.ComponentModel;
using System.Linq;

namespace Sage.Zenvato.DataTypes.FilterOptions
{
    /// <summary>
    /// These are the operator choices that flow from the drop-down list
    /// in the row list.
    /// </summary>
    public enum eFilterOperator
    {
        /// <summary>
        /// Description text is read by name; values without it have no such text. Members run in
        /// order from 0 and enEndFilterOperators closes the list.
        /// </summary>
        [Description("All")]
        enAll,
        enRange,
        enEqualTo,
        enNotEqualTo,
        enMask,
        [Description("ThisPeriod")]
        enThisPeriod,
        [Description("Today")]
        enToday,
        [Description("ThisWeekToDate")]
        enThisWeekToDate,
        [Description("ThisMonthToDate")]
        enThisMonthToDate,
        [Description("ThisPeriodToDate")]
        enThisPeriodToDate,
        [Description("ThisQtrToDate")]
        enThisQuarterToDate,
        [Description("ThisYearToDate")]
        enThisYearToDate,
        [Description("ThisQtr")]
        enThisQuarter,
        [Description("ThisYear")]
        enThisYear,
        enGreaterThan,
        enLessThan,
        enInclude,
        enSinceLastStatement,
        enAllOpenItems,
        [Description("ThisMonth")]
        enThisMonth,
        enThisFiscalYear,
        enThisFiscalYearToDate,
        // "All Jobs" and "All Users" are obtained by using
        // enAll filter operator.

        // For Account Segment types (ex. 01-1100), the filter operator is enAccountSegment1
        // and the solid value is "1100".  For mask filters any segment can be included in
        // a mask, but the segment filter operator and solid value must be included because
        // the option panel for both mask and segment filters is the same (although acts
        // differently based on the selected filter operator).
        //
        // Also, these operators can be used for Range filters, and use the starting solid value
        // and go to the ending one.
        enAccountSegment1 = 23,
        /// <summary>
        /// Segment operators follow enAccountSegment1 at 23, so enAccountSegment5 is 27; inserting
        /// before 23 would collide with these fixed numbers.
        /// </summary>
        enAccountSegment2,
        enAccountSegment3,
        enAccountSegment4,
        enAccountSegment5,
        /// <summary>
        /// Values after enAccountSegment5 continue from 28 onward, so adding members anywhere above
        /// shifts every later stored number.
        /// </summary>
        enFallsIn,
        // Used as the first operator in filter types that are integers - "PID Type".
        enNotApplicable,
        enCustID,
        enVendID,
        enEmpID,
        // enCalcRange used for the report as a whole to switche between start date
        // and end date for calculation concatenated dates.
        enCalcRange,
        enCalcPeriodRange,
        enCalcPeriodEndRange,
        enCurrent3Periods,
        enLastYear,
        [Description("ThisWeek")]
        enThisWeek,
        [Description("SpecificPeriodAlt")]
        enSpecificPeriod,
        /// <summary>
        /// Keep this last so it stays one past the highest real operator.
        /// </summary>
        enEndFilterOperators,
        // Members the callers in 009 use; their values follow the highest above.
        All = 41,
        AllRange = 42,
        CFLT_ALL = 43,
        CFLT_MULTIPLE = 44,
        CFLT_RANGE = 45,
        CustomerID = 46,
        EmployeeID = 47,
        EqualTo = 48,
        Find = 49,
        GreaterThan = 50,
        InclusiveRange = 51,
        LessThan = 52,
        Like = 53,
        LookupItem = 54,
        LookupItemList = 55,
        LookupItemListBreak = 56,
        LookupItemListOrder = 57,
        LookupItemOrder = 58,
        Multiple = 59,
        NotEqualTo = 60,
        Range = 61,
        RecordAll = 62,
        RecordRange = 63,
        VendorID = 64,
        Wildcard = 65,
        eFilterOperator_All = 66,
        eFilterOperator_EqualTo = 67,
    }
}
