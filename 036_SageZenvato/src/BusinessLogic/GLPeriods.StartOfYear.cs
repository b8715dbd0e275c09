using System;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class GLPeriods
    {
        /// <summary>The first day of the fiscal year the period is in; null for a period of no year.</summary>
        public DateTime? GetStartOfYearForPeriod(uint period)
        {
            if (!PeriodNumbers.Contains(period))
                return null;
            return GetFromDateForPeriod((period - 1) / PERIODS_PER_YEAR_SLOT * PERIODS_PER_YEAR_SLOT + 1);
        }
    }
}
