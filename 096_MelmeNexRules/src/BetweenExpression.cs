using System;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;
    using MelmeNex.Shared.Logging;

    /// <summary>
    /// Tests the value stored in a value pair object. Is true if 
    /// the single test value is between the  high and low values.
    /// </summary>
    [Serializable]
    public class BetweenExpression : BinaryExpression
    {
        static BetweenExpression()
        {
            ms_valueType = typeof(bool);
        }

        /// <summary>
        /// constructor 
        /// </summary>
        public BetweenExpression()
        {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="left">expression to compare</param>
        /// <param name="right">the value pair object</param>
        public BetweenExpression(Expression left, Expression right)
        {
            Left = left;
            Right = right;
        }

        public override uint Version { get; set; }

        internal override Type ValueType
        {
            get
            {
                return ms_valueType;
            }
        }

        internal override object Evaluate(BaseRuleEventArg args)
        {
            bool result = false;
            bool cachedResult = false;

            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                cachedResult = TestTemporalConstraints();
            }
            else
            {
                object left = Left.Evaluate(args);
                object right = Right.Evaluate(args);

                #region Between

                // Right is expected to be a Pair whose First is the low bound and Second the high
                // bound.
                Pair valuePair = right as Pair;

                if (left != null && right != null && valuePair.First != null && valuePair.Second != null)
                {
                    try
                    {
                        IComparable thisValue = left as IComparable;
                        // Both bounds are inclusive: 5 lies between 5 and 10. Only
                        // ArgumentException from mismatched types is caught; a left value that is
                        // not IComparable is not handled here.
                        result = CompareValues(thisValue, valuePair.First) >= 0 && CompareValues(thisValue, valuePair.Second) <= 0;
                    }
                    catch (ArgumentException e)
                    {
                        string message = String.Format("{0} values are not comparable.\r\n {1}",
                                                        GetType().Name,
                                                        e.Message);
                        AdvisorTraceSource.Instance.TraceError(message);
                    }
                }
                #endregion
                if (HasTemporalConstraints)
                {
                    if (result)
                    {
                        LogUsage();
                        // update the time constraint so that it can keep track of the passage of time
                        // we need to test whether the constraint is ready to be won or lost here
                        cachedResult = TestTemporalConstraints();
                    }
                }
                else
                {
                    // Without time limits the plain comparison result is returned.
                    cachedResult = result;
                }
            }

            OnEvaluated(cachedResult, args);
            return cachedResult;
        }
        private static Type ms_valueType;
    }
}
