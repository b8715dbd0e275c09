using System;

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// A date range whose start is trimmed to midnight and whose end is stretched to the last tick
    /// of its day.
    /// </summary>
    public class CashFlowPeriod
    {
        protected DateTime m_startDate;  // the first date of the period
        protected DateTime m_endDate;    // the last date of the period
    

        public CashFlowPeriod(DateTime startDate, DateTime endDate)
        {
            // Dropping the time of day makes two periods built on the same dates compare equal.
            m_startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
            
            DateTime localEndDate = new DateTime(endDate.Year, endDate.Month, endDate.Day);
            // Example: an end of 31 March at 10:00 becomes 31 March 23:59:59.9999999, so every
            // time on the last day falls inside the period. An end date of DateTime.MaxValue
            // throws here, because AddDays(1) overflows.
            m_endDate = localEndDate.AddDays(1.0).AddTicks(-1);
        }

          public DateTime StartDate
        {
            get
            {
                return m_startDate;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return m_endDate;
            }
        }

        /// <summary>
        /// Get the number of days in this cashflow period.
        /// </summary>
        public int NumberOfDays
        {
            get
            {
                // The range is a whole number of days less one tick, so Days gives one less than
                // the count and the +1 makes it inclusive. Example: 1 to 31 March gives 30 + 1 =
                // 31.
                return (m_endDate - m_startDate).Days + 1;
            }
        }
    }
}
