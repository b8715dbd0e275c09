/*
 * Evaluates whether the left sub-expression is greater than or equal to the right, and reports a
 * boolean. A virtual root that is not evaluated as root tests only its temporal constraints.
 * Otherwise both operands are evaluated and compared, and the temporal constraints are checked
 * only when the comparison holds. OnEvaluated receives the final value before it is returned.
 */
using System;

namespace MelmeNex.Rules
{
    [Serializable]
    public class GTEExpression : BinaryExpression
    {
        static GTEExpression()
        {
            ms_valueType = typeof(bool);
        }

        public GTEExpression() : base() { }

        public GTEExpression(Expression left, Expression right)
        {
            this.Left = left;
            this.Right = right;
        }

        #region Expression Overrides

        public override uint Version { get; set; }

        #endregion Expression Overrides

        #region AdvisorExpression Overrides
        internal override System.Type ValueType
        {
            get
            {
                return ms_valueType;
            }
        }

        internal override object Evaluate(BaseRuleEventArg args)
        {
            bool value = false;

            if (!this.IsEvaluatingAsRoot && this.IsVirtualRoot && this.HasTemporalConstraints)
            {
                value = TestTemporalConstraints();
            }
            else
            {
                bool normalConstaintTrue = false;

                object left = Left.Evaluate(args);
                object right = Right.Evaluate(args);

                if (left != null && right != null)
                {
                    // An ArgumentException raised while converting or comparing the operands is
                    // swallowed, and the result stays false.
                    try
                    {
                        // FixUpIntegers receives both operands by reference and may replace either
                        // one before the comparison.
                        FixUpIntegers(ref left, ref right);

                        var LHS = left as IComparable;
                        // A left operand that does not implement IComparable leaves the result
                        // false. Otherwise a CompareValues result of zero or more counts as true.
                        if (LHS != null)
                        {
                            normalConstaintTrue = (CompareValues(LHS, right) >= 0);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // Errors here are ignored because we rely on the underlying language
                        // features "IConvertible" and "IComparable" to handle type differences
                        // and these exceptions can be handled silently.
                    }
                }
                if (this.HasTemporalConstraints)
                {
                    // Usage is logged and the temporal test runs only when the comparison itself
                    // is true.
                    if (normalConstaintTrue)
                    {
                        this.LogUsage();
                        value = TestTemporalConstraints();
                    }
                }
                else
                {
                    value = normalConstaintTrue;
                }
            }

            OnEvaluated(value, args);
            return value;
        }
        #endregion AdvisorExpression Overrides

        private static Type ms_valueType;
    }
}
