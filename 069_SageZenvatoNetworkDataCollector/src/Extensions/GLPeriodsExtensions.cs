/*
 * Describes the fiscal year for extraction and orders open GL periods for multi-year extraction.
 * ExtractData returns a single-row list giving the number of periods in the year and its start and
 * end as month and day. GetPrioritizedPeriodNumbers narrows the open periods to a configured
 * window around the current period and sorts them nearest first, the order ExtractAccountingData
 * walks them in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using CompanyContext = Sage.Zenvato.BusinessLogic.CompanyContext;


namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    internal static class GLPeriodsExtensions
    {
        public static readonly string[] Columns =
        {
            "yearType",
            "totalPeriods",
            "startDate",
            "endDate"
        };


        /// <summary>
        /// Returns a list with exactly one record, keyed ThisYear. Start and end are written as
        /// MM-dd, so the year itself is not in the row.
        /// </summary>
        public static List<ExtractedRecord> ExtractData(this GLPeriods periods)
        {
            var results = new List<ExtractedRecord>();

            var line = new CsvLineBuilder(Columns.Length);

            var start = periods.GetFromDateForPeriod(15u);
            var end   = periods.GetToDateForPeriod(periods.EndPeriodFirstOpenYear);

            line.AppendField("Fiscal", 8);                                      // yearType
            line.AppendField(periods.NumberOfPeriodsInYear);                    // totalPeriods
            line.AppendField(start, "MM-dd");                                   // startDate
            line.AppendField(end, "MM-dd");                                     // endDate

            results.Add(new ExtractedRecord
            {
                CsvLine = line.ToString(),
                ErpKey = "ThisYear",
                Revision = periods.Revision.ToInt(),
                Key = periods.Guid
            });

            return results;
        }

        public static List<uint> GetPrioritizedPeriodNumbers(this GLPeriods periods)
        {
            //
            // Figure out the num periods to include in case of multi-year periods
            //
            uint? numPeriodsBefore  = ConfigHelper.PeriodRangeBefore;
            uint? numPeriodsAfter   = ConfigHelper.PeriodRangeAfter;
            var periodNumbers       = periods.OpenPeriodNumbers;

            // Position of the current period among the open periods; the window bounds below are
            // index offsets from it.
            var currentPeriodIndex  = periodNumbers.FindIndex(n => n == GLPeriods.Instance.CurrentPeriod);

            // A null setting leaves that side unbounded: the first index becomes 0, or the last
            // index becomes Count - 1.
            var firstPeriodIndex    = numPeriodsBefore != null ? currentPeriodIndex - (int)numPeriodsBefore.Value : 0;
            var lastPeriodIndex     = numPeriodsAfter != null ? currentPeriodIndex + (int)numPeriodsAfter.Value : periodNumbers.Count - 1;

            //
            // don't allow ranges to go over the edge of the open periods list
            //
            if (firstPeriodIndex < 0)                       { firstPeriodIndex  = 0; }
            // Clamping keeps both indices inside the list, and the filter then keeps periods whose
            // numbers lie between those at the two indices. Example: with open periods 1 to 12,
            // current 5, before 2 and after 3, the indices are 2 and 7, giving periods 3 through
            // 8.
            if (lastPeriodIndex  > periodNumbers.Count - 1) { lastPeriodIndex   = periodNumbers.Count - 1; }

            //
            // remove periods that are outside of the considered period ranges
            //
            var result = periodNumbers.Where(n => n >= periodNumbers[firstPeriodIndex]
                                           && n <= periodNumbers[lastPeriodIndex])
                                      .ToList();

            //
            // Sort the periods based on closeness to the current period
            //
            result.Sort((a, b) =>
            {
                // Sorting by absolute distance turns periods 3 to 8 around current 5 into 5, then
                // 4 and 6, then 3 and 7, then 8. Equal distances compare as 0, and List.Sort keeps
                // no fixed order between them.
                var distanceA = Math.Abs((int)a - (int)GLPeriods.Instance.CurrentPeriod);
                var distanceB = Math.Abs((int)b - (int)GLPeriods.Instance.CurrentPeriod);

                if (distanceA > distanceB)
                {
                    return 1;
                }
                else if (distanceA == distanceB)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            });

            return result;
        }
    }
}
