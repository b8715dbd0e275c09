using System;
using System.Xml.Serialization;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Describes temporal constraint settings.
    /// </summary>
    [Serializable]
    public class TemporalConstraint
    {
        /// <summary>
        /// Event counts can have time constraints which are tracked by the IPA and managed over time.  TemporalConstraints
        /// will be applied to those types of expressions.
        /// </summary>
        private const uint SCHEMA_VERSION = 2;

        /// <summary>
        /// Default constructor for serialization.
        /// </summary>
        public TemporalConstraint()
        {
            // Serialization defaults: the threshold must be met exactly, and the history is
            // erased.
            ThresholdOperator = ThresholdOperator.Equal;
            EraseHistory = true;
        }

        /// <summary>
        /// Optional Constructor.
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="timeWindowSize"></param>
        /// <param name="timeWindowUnit"></param>
        /// <param name="eraseHistory"></param>
        /// <param name="op"></param>
        public TemporalConstraint(uint threshold, uint timeWindowSize, TimeWindowUnit timeWindowUnit, bool eraseHistory, ThresholdOperator op)
        {
            Threshold = threshold;
            TimeWindowSize = timeWindowSize;
            TimeWindowUnit = timeWindowUnit;
            EraseHistory = eraseHistory;
            ThresholdOperator = op;
        }
        
        #region Properties
        public uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(Version);
            }
        }

        /// <summary>
        /// Constraint Threshold to the specified value.
        /// </summary>
        public uint Threshold{ get; set; }

        /// <summary>
        /// Constraint operator to be used to compare events.
        /// </summary>
        public ThresholdOperator ThresholdOperator { get; set; }

        /// <summary>
        /// Constraint time window size.
        /// </summary>
        public uint TimeWindowSize { get; set; }

        /// <summary>
        /// Constraint time window unit of measurement.
        /// </summary>
        public TimeWindowUnit TimeWindowUnit { get; set; }

        /// <summary>
        /// Erase the history recorded to the eventLog upon completion.
        /// </summary>
        public bool EraseHistory { get; set; }

        [XmlIgnore]
        internal bool IsBeginTimeUndefined
        {
            // A window size of zero means no lower bound; BeginTime then becomes
            // DateTime.MinValue.
            get { return TimeWindowSize == 0; }
        }

        [XmlIgnore]
        internal DateTime BeginTime { get; set; }

        [XmlIgnore]
        internal DateTime EndTime { get; set; }

        #endregion

        #region Operators

        public static bool operator !=(TemporalConstraint a, TemporalConstraint b)
        {
            return !(a == b);
        }

        public static bool operator ==(TemporalConstraint a, TemporalConstraint b)
        {
            // Null on either side is handled, so comparing against null never throws, and two
            // nulls are equal.
            if (!object.ReferenceEquals(a, null))
                return (a.Equals(b));
            else
                return ((object.ReferenceEquals(b, null)) ? true : b.Equals(a));
        }

        #endregion

        public override bool Equals(object objThat)
        {
            bool match = object.ReferenceEquals(this, objThat);

            if (!match && objThat != null && objThat is TemporalConstraint)
            {
                TemporalConstraint that = objThat as TemporalConstraint;
                // EraseHistory is left out of equality and hashing, so constraints differing only
                // in it compare equal.
                match = (this.Threshold == that.Threshold) && (this.ThresholdOperator == that.ThresholdOperator);
                match = match && (this.TimeWindowSize == that.TimeWindowSize) && (this.TimeWindowUnit == that.TimeWindowUnit);
            }

            return match;
        }

        public override int GetHashCode()
        {
            // Summing the four hashes keeps equal constraints at equal hashes, which is what
            // hashing requires.
            int result = Threshold.GetHashCode() + ThresholdOperator.GetHashCode() +
                TimeWindowSize.GetHashCode() + TimeWindowUnit.GetHashCode();
            return result;
        }

        #region Internal

        /// <summary>
        /// Call only on API root expression Evaluation state changes are NOT automatically saved.  To preserve any state, you should
        /// serialize this expression.
        /// </summary>
        /// <param name="endTime"></param>
        internal void UpdateTimeWindow(DateTime endTime)
        {
            // EndTime is stored first and BeginTime is derived from it, so both always describe
            // the same window.
            EndTime = endTime;
            SetTimeWindowBeginDateTime(endTime);
        }

        /// <summary>
        /// Compares the count with Threshold; for example a count of 3 against a threshold of 3
        /// with GreaterThan gives false, and with GreaterThanOrEqual gives true.
        /// </summary>
        internal bool IsThresholdMet(uint eventCount)
        {
            bool result = false;

            switch (ThresholdOperator)
            {
                case ThresholdOperator.Equal:
                    result = (eventCount == Threshold);
                    break;

                case ThresholdOperator.GreaterThan:
                    result = (eventCount > Threshold);
                    break;

                case ThresholdOperator.GreaterThanOrEqual:
                    result = (eventCount >= Threshold);
                    break;

                case ThresholdOperator.LessThan:
                    result = (eventCount < Threshold);
                    break;

                case ThresholdOperator.LessThanOrEqual:
                    result = (eventCount <= Threshold);
                    break;

                // An operator value outside the listed ones always gives false.
                default:
                    // ThisThresholdType set wrong
                    break;
            }

            return result;
        }

        protected void SetTimeWindowBeginDateTime(DateTime endTime)
        {
            DateTime beginTime = endTime;

            if (TimeWindowSize == 0)
            {
                // no time window set, as far back as history goes
                beginTime = DateTime.MinValue;
            }
            else
            {
                switch (TimeWindowUnit)
                {
                    case TimeWindowUnit.Second:
                        // For example an end of 12:00:30 with a size of 30 seconds starts the
                        // window at 12:00:00.
                        beginTime = beginTime.AddSeconds(-TimeWindowSize);
                        break;

                    case TimeWindowUnit.Minute:
                        beginTime = beginTime.AddMinutes(-TimeWindowSize);
                        break;

                    case TimeWindowUnit.Hour:
                        beginTime = beginTime.AddHours(-TimeWindowSize);
                        break;

                    case TimeWindowUnit.Day:
                        beginTime = beginTime.AddDays(-TimeWindowSize);
                        break;

                    case TimeWindowUnit.Week:
                        // Week and month windows start at midnight; for example a 2-week window
                        // ending on a Wednesday afternoon starts at midnight 14 days earlier.
                        beginTime = beginTime.Date.AddDays(-TimeWindowSize * 7);
                        break;

                    case TimeWindowUnit.Month:
                        // The size is cast to int before negation, so sizes above int.MaxValue
                        // would wrap to a different value.
                        beginTime = beginTime.Date.AddMonths((int)-TimeWindowSize);
                        break;
                }
            }

            BeginTime = beginTime;
        }

        #endregion
    }
}
