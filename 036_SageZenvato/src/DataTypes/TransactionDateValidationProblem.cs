/*
 * Records a validation problem raised by a transaction date, together with the flag set that
 * describes where that date falls. GetDateCondition builds the flag set by comparing the date with
 * general-ledger period boundaries and ORing flags together. ContainsCondition then lets callers
 * test that flag set for one or more flags.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// A validation problem caused by a transaction date.
    /// </summary>
    public class TransactionDateValidationProblem : ZenvatoValidationProblem
    {
        public TransactionDateValidationProblem(ValidationResult resultType,
            ValidatingComponent target, string propertyName,
            string msg, TransactionDateCondition dateCondition) :
            base(resultType, target, propertyName, msg)
        {
            DateCondition = dateCondition;
        }

        /// <summary>
        /// The date condition that caused this validation problem.
        /// </summary>
        public TransactionDateCondition DateCondition { get; set; }

        /// <summary>
        /// If the date condition was set due to an exception, then this is the exception that was thrown.
        /// </summary>
        public Exception InnerException { get; set; }

        #region Static Members

        /// <summary>
        /// Combines flags from three independent checks. The first is containment in the current
        /// year and period, the second is position before or after the current period, and the
        /// third is exactly one year-band flag from the else-if chain. Every range is inclusive at
        /// both ends.
        /// </summary>
        public static TransactionDateCondition GetDateCondition(DateTime testDateTime)
        {
            TransactionDateCondition dateCondition = TransactionDateCondition.None;

            // current period times
            uint currentPeriod = GLPeriods.Instance.CurrentPeriod;
            DateTime periodStart = GLPeriods.Instance.GetFromDateForPeriod(currentPeriod);
            DateTime periodEnd = GLPeriods.Instance.GetToDateForPeriod(currentPeriod);

            // current year times
            DateTime yearStart = GLPeriods.Instance.GetFromDateForPeriod(
                GLPeriods.Instance.StartPeriodThisYear);
            DateTime yearEnd = GLPeriods.Instance.GetToDateForPeriod(
                GLPeriods.Instance.EndPeriodThisYear);

            // last year
            DateTime lastYearStart = GLPeriods.Instance.GetFromDateForPeriod(1u);
            // Period 1 is taken as the start of last year, and the end comes from the last closed
            // year's final period.
            DateTime lastYearEnd = GLPeriods.Instance.GetToDateForPeriod(
                GLPeriods.Instance.EndPeriodLastClosedYear);

            //first open year, which is yet to be closed
            DateTime firstOpenYearStart = GLPeriods.Instance.GetFromDateForPeriod(15u);
            DateTime firstOpenYearEnd = GLPeriods.Instance.GetToDateForPeriod(GLPeriods.Instance.EndPeriodFirstOpenYear);


            //second open year
            DateTime secondOpenYearStart = GLPeriods.Instance.GetFromDateForPeriod(29u);
            // Unlike the other bounds, this end date comes from a property rather than from a
            // period lookup.
            DateTime secondOpenYearEnd = GLPeriods.Instance.EndDateNextOpenYear;

            // date within current year and period
            if (yearStart <= testDateTime && yearEnd >= testDateTime)
            {
                dateCondition |= TransactionDateCondition.InCurrentYear;
                // This flag is tested only inside the year check, so a date outside the current
                // year never receives InCurrentPeriod.
                if (periodStart <= testDateTime && periodEnd >= testDateTime)
                {
                    dateCondition |= TransactionDateCondition.InCurrentPeriod;
                }
            }

            // The comparisons are strict, so a date equal to periodStart or periodEnd gets
            // InCurrentPeriod and neither Before nor After.
            if (periodStart > testDateTime)
            {
                dateCondition |= TransactionDateCondition.BeforeCurrentPeriod;
            }

            if (periodEnd < testDateTime)
            {
                dateCondition |= TransactionDateCondition.AfterCurrentPeriod;
            }

            // The ranges are tested in order and the first match wins. A date in a gap between
            // ranges, or past the end of the second open year, falls through to
            // AfterSecondOpenYear.
            if (lastYearStart > testDateTime)
            {
                dateCondition |= TransactionDateCondition.BeforeLastYear;
            }
            else if (lastYearStart <= testDateTime && lastYearEnd >= testDateTime)
            {
                dateCondition |= TransactionDateCondition.InLastYear;
            }
            else if (firstOpenYearStart <= testDateTime && firstOpenYearEnd >= testDateTime)
            {
                dateCondition |= TransactionDateCondition.InFirstOpenYear;
            } else if (secondOpenYearStart <= testDateTime && secondOpenYearEnd >= testDateTime)
            {
                dateCondition |= TransactionDateCondition.InSecondOpenYear;
            }
            else
            {
                dateCondition |= TransactionDateCondition.AfterSecondOpenYear;
            }

            return dateCondition;
        }


        public static bool ContainsCondition(TransactionDateCondition fullCondition,
                                             TransactionDateCondition contained)
        {
            // The test passes only if every bit of contained is present. For example, if full is
            // InCurrentYear|InCurrentPeriod, asking for InCurrentYear gives true. Asking for
            // InCurrentYear|BeforeCurrentPeriod masks to InCurrentYear, which is not equal to
            // contained, so it gives false.
            return ((fullCondition & contained) == contained);
        }

        #endregion
    }
}
