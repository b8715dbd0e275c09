using System;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Between Expression
    /// b =  10 <= value <= 20 
    /// </summary>
    [Serializable]
    public class BetweenExpression : BinaryExpression
    {
        private const uint SCHEMA_VERSION = 2;

        static BetweenExpression()
        {
            ms_valueType = typeof(bool);
        }

        //Default constructor for serialization
        public BetweenExpression()
            : base()
        {
        }

        public BetweenExpression(Expression left, Expression right) : this()
        {
            Left = left;
            Right = right; 
        }

        #region Properties
        public override uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(SCHEMA_VERSION);
            }
        }

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// The right operand must evaluate to a Pair holding the bounds; the test includes both
        /// ends, so 10 with bounds 10 and 20 is true.
        /// </summary>
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            bool val = false;
            bool result = false;

            // Non-root nodes of virtual expression trees don't evaluate or check
            // time constraints.
            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                result = TestTemporalConstraints();
            }
            else
            {
                object leftValue = Left.Evaluate(args);
                object rightValue = Right.Evaluate(args);

                Pair pair = rightValue as Pair;

                // Null on either side or a null bound gives false.
                if (leftValue != null && rightValue != null && pair.First != null && pair.Second != null)
                {
                    try
                    {
                        IComparable ic = leftValue as IComparable;
                        // Bounds are not reordered, so First above Second never matches.
                        val = (CompareValues(ic, pair.First) >= 0 && CompareValues(ic, pair.Second) <= 0);
                    }
                    catch (ArgumentException)
                    {
                        // Values of incompatible types are not comparable.
                    }
                }

                // Only a value inside the range is logged and counted.
                if (HasTemporalConstraints)
                {
                    // If there are temporal constraints, only check them when val is true
                    // Otherwise, time constraints of scope are not counted, should NOT
                    // be considered in overall count
                    if (val)
                    {
                        LogUsage();
                        result = TestTemporalConstraints();
                    }
                }
                else
                {
                    result = val;
                }
            }

            OnEvaluated(result, args);

            return result;
        }
        #endregion

        private static Type ms_valueType;
    }
}
