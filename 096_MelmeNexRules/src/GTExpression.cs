using System;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;
    using MelmeNex.Shared.Logging;

    /// <summary>
    /// a greater than expression...compares 1 value to another
    /// </summary>
    [Serializable]
    public class GTExpression : BinaryExpression
    {
        static GTExpression()
        {
            ms_valueType = typeof(bool);
        }

        public GTExpression()
        { }

        public GTExpression(Expression left, Expression right)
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
            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                // temporal constraints are not like normal expressions
                // we should only check their values when evaluating
                // the CallStack, nowhere else
                result = TestTemporalConstraints();
            }
            else
            {
                bool evaluation = false;
                object left = Left.Evaluate(args);
                object right = Right.Evaluate(args);

                #region Greater Than

                // Null on either side makes the comparison false rather than raising.
                if (left != null && right != null)
                {
                    try
                    {
                        IComparable thisValue = left as IComparable;
                        // Values that are not IComparable compare as not greater.
                        if(thisValue != null)
                        {
                            // Other mismatched types throw ArgumentException,
                            // which is logged and leaves the result false.
                            evaluation = CompareValues(thisValue, right) > 0;
                        }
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
                    if (evaluation)
                    {
                        LogUsage();
                        // update the time constraint so that it can keep track of the passage of time
                        // we need to test whether the constraint is ready to be won or lost here
                        result = TestTemporalConstraints();
                    }
                }
                else
                {
                    result = evaluation;
                }
            }

            OnEvaluated(result, args);
            return result;
        }
        private static Type ms_valueType;
    }
}
