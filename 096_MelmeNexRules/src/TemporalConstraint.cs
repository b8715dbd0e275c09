using System;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    /// <summary>
    /// A complex object describing a rule expression's threshold constraints
    /// for firing (metering the raising of the event) a rule's expression.
    /// </summary>
    [Serializable]
    public class TemporalConstraint
    {
        /// <summary>
        /// ctor for TemporalConstraint
        /// </summary>
        public TemporalConstraint()
        {
            // EraseHistory defaults to true, but the parameterized constructor sets every value
            // explicitly.
            ThresholdOperator = ThresholdOperator.Equal;
            EraseHistory = true;
        }

        /// <summary>
        /// Alternate constructor that allows totals to be set up.
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="timeWindowSize"></param>
        /// <param name="timeWindowUnit"></param>
        /// <param name="eraseHistory"></param>
        /// <param name="op"></param>
        public TemporalConstraint(
            uint threshold, uint timeWindowSize,
            TimeWindowUnit timeWindowUnit,
            bool eraseHistory,
            ThresholdOperator op)
        {
            Threshold = threshold;
            TimeWindowSize = timeWindowSize;
            TimeWindowUnit = timeWindowUnit;
            EraseHistory = eraseHistory;
            ThresholdOperator = op;
        }

        /// <summary>
        /// the corresponding version of this constraint definition
        /// </summary>
        public uint Version { get; set; }

        /// <summary>
        /// The trigger point for raising the event.  If the count of F reaches this threshold and the operator
        /// criterion is met, F will be raised.
        /// </summary>
        public uint Threshold { get; set; }

        /// <summary>
        /// The operator used to test the threshold.
        /// </summary>
        public ThresholdOperator ThresholdOperator { get; set; }

        /// <summary>
        /// The number of <see cref="TimeWindowUnit"/> to resolve a block of time.  If the block of time is set to zero,
        /// the threshold tester will only consider the present in its comparison.
        /// </summary>
        public uint TimeWindowSize { get; set; }

        /// <summary>
        /// The unit of time that when combined with the factor <see cref="TimeWindowSize"/> defines the time
        /// window to compare an expression for threshold raise.
        /// </summary>
        public TimeWindowUnit TimeWindowUnit { get; set; }

        /// <summary>
        /// True if, upon raising of a threshold event, all expression event history is removed, false if
        /// the history resolved as the sliding lower boundary for next threshold window test slides past
        /// the fired event.
        /// </summary>
        public bool EraseHistory { get; set; }

        /// <summary>
        /// True if the constraint has no units of time to be resolved into a unit of time representing
        /// now, or a minimum date.
        /// </summary>
        [XmlIgnore]
        internal bool IsBeginTimeUndefined
        {
            // A size of zero makes the window start at DateTime.MinValue, so all history is
            // counted.
            get { return TimeWindowSize == 0; }
        }

        /// <summary>
        /// The lower time boundary for examining a window for windowing condition raising of an expression (F).
        /// </summary>
        [XmlIgnore]
        internal DateTime BeginTime { get; set; }

        /// <summary>
        /// The upper time boundary for examining a window for windowing condition raising of an expression (F).
        /// </summary>
        [XmlIgnore]
        internal DateTime EndTime { get; set; }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public static bool operator !=(TemporalConstraint a, TemporalConstraint b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equality operator for this instance, compares two instances of temporal constraints.  The equality
        /// started here is qualified on meeting with all fields of this class except where equality comparers
        /// return null values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public static bool operator ==(TemporalConstraint a, TemporalConstraint b)
        {
            // Null-safe: two nulls are equal, and a null is never equal to an instance.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        /// <summary>
        /// Equals virtual overload
        /// </summary>
        /// <param name="objThat"></param>
        /// <returns></returns>
        public override bool Equals(object objThat)
        {
            // do a reference hash compare first.
            bool eval = ReferenceEquals(this, objThat);

            if (!(eval || objThat == null) && objThat is TemporalConstraint)
            {
                var inst = objThat as TemporalConstraint;

                // Version and EraseHistory are left out of equality and of the hash code, so
                // constraints that differ only in those compare equal.
                eval =
                    Threshold == inst.Threshold &&
                    ThresholdOperator == inst.ThresholdOperator &&
                    TimeWindowSize == inst.TimeWindowSize &&
                        TimeWindowUnit == inst.TimeWindowUnit;
            }

            return eval;
        }

        /// <summary>
        /// Overrides hash code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The four hash codes are added in unchecked int arithmetic, consistent with the
            // fields Equals compares.
            int hashCode = Threshold.GetHashCode() +
                            ThresholdOperator.GetHashCode() +
                            TimeWindowSize.GetHashCode() +
                            TimeWindowUnit.GetHashCode();

            return hashCode;
        }

        /// <summary>
        /// Eval the history items with respect to the windowize constraint and event time, updates the
        /// eval to be not designated, a new window test.
        /// </summary>
        /// <param name="endTime"></param>
        internal void UpdateTimeWindow(DateTime endTime)
        {
            // update the end time of the evalutation
            EndTime = endTime;

            // compute the window start time
            SetTimeWindowBeginDateTime(endTime);
        }

        /// <summary>
        /// test if the event count raises a trigger
        /// </summary>
        /// <param name="eventCount"></param>
        /// <returns></returns>
        internal bool IsThresholdMet(uint eventCount)
        {
            // The operator compares the count against Threshold; for example, with
            // GreaterThanOrEqual and Threshold 3, counts of 3 or more meet it.
            switch (ThresholdOperator)
            {
                case ThresholdOperator.Equal:
                    return (eventCount == Threshold);
                case ThresholdOperator.GreaterThan:
                    return (eventCount > Threshold);
                case ThresholdOperator.GreaterThanOrEqual:
                    return (eventCount >= Threshold);
                case ThresholdOperator.LessThan:
                    return (eventCount < Threshold);
                case ThresholdOperator.LessThanOrEqual:
                    return (eventCount <= Threshold);
                default:
                    return false;
            }
        }

        /// <summary>
        /// compute the windowed begin time
        /// </summary>
        /// <param name="endTime"></param>
        protected void SetTimeWindowBeginDateTime(DateTime endTime)
        {
            DateTime begin = endTime;

            // center back around now time for the time window
            if (TimeWindowSize == 0)
            {
                begin = DateTime.MinValue;
            }
            else
            {
                switch (TimeWindowUnit)
                {
                    case TimeWindowUnit.Second:
                        // The uint is converted to double before negation, so a large size does
                        // not wrap around.
                        begin = begin.AddSeconds(-TimeWindowSize);
                        break;
                    case TimeWindowUnit.Minute:
                        begin = begin.AddMinutes(-TimeWindowSize);
                        break;
                    case TimeWindowUnit.Hour:
                        begin = begin.AddHours(-TimeWindowSize);
                        break;
                    case TimeWindowUnit.Day:
                        begin = begin.AddDays(-TimeWindowSize);
                        break;

                    // span weeks...
                    case TimeWindowUnit.Week:
                        // Week and month windows start at midnight; for example, 2 weeks back from
                        // a Wednesday at 15:00 starts 14 days earlier at 00:00.
                        var tbegin = begin.Date;
                        // -TimeWindowSize*7 is computed as uint and wraps around; the AddDays
                        // conversion to double then gives a huge positive offset, not a negative
                        // one.
                        begin = tbegin.AddDays(-TimeWindowSize*7);
                        break;

                    case TimeWindowUnit.Month:
                        // The int cast turns the uint into a negative month count; AddMonths
                        // clamps the day, so 31 March minus one month gives 28 or 29 February.
                        begin = begin.Date.AddMonths((int) -TimeWindowSize);
                        break;
                    default:
                        // An unknown unit leaves the begin time equal to the end time, a window of
                        // zero length.
                        break;
                }
            }

            BeginTime = begin;
        }

    }
}
