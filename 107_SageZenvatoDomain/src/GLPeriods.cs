namespace Sage.Zenvato.Domain
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class GLPeriods
    /// </summary>
    public class GLPeriods
    {
        #region Private Fields
        /// <summary>
        /// The only instance.
        /// </summary>
        private static GLPeriods s_instance;
        #endregion

        #region Public Members
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static GLPeriods Instance
        {
            get
            {
                // Lazy creation without locking; two threads can each build an instance on first
                // access, which is harmless as the class holds no state.
                if (s_instance == null)
                {
                    s_instance = new GLPeriods();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Gets the period for date.
        /// </summary>
        /// <param name="targetDate">The target date.</param>
        /// <returns>Integer value of period.</returns>
        public uint GetPeriodForDate(DateTime targetDate)
        {
            // Every member forwards to the business-layer periods of whichever company is
            // currently open there.
            return BusinessLogic.GLPeriods.Instance.GetPeriodForDate(targetDate);
        }

        /// <summary>
        /// Gets the period numbers.
        /// </summary>
        /// <value>The period numbers.</value>
        public List<uint> PeriodNumbers
        {
            get
            {
                // Returns the business layer's list itself, so callers that change it change the
                // shared copy.
                return BusinessLogic.GLPeriods.Instance.PeriodNumbers;
            }
        }

        /// <summary>
        /// Gets from date for period.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <returns>The date.</returns>
        public DateTime GetFromDateForPeriod(uint period)
        {
            return BusinessLogic.GLPeriods.Instance.GetFromDateForPeriod(period);
        }

        /// <summary>
        /// Gets to date for period.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <returns>The date.</returns>
        public DateTime GetToDateForPeriod(uint period)
        {
            return BusinessLogic.GLPeriods.Instance.GetToDateForPeriod(period);
        }
        #endregion
    }
}
