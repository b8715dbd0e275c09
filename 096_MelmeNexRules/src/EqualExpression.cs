/*
 * Tests two sub-expressions for equality by comparing their string forms, and reports a boolean
 * that temporal constraints may further gate. Evaluate takes one of two paths. A virtual root that
 * is not being evaluated as root goes straight to the temporal test. Otherwise it evaluates Left
 * and then Right, compares them, and only when they match logs usage and tests the temporal
 * constraints. The result is passed to OnEvaluated before it is returned.
 */
using System;

namespace MelmeNex.Rules
{
    [Serializable]
    public class EqualExpression : BinaryExpression
    {
        static EqualExpression()
        {
            // Every instance reports bool as its ValueType, because this static field is shared by
            // the class.
            ms_valueType = typeof(bool);
        }

        public EqualExpression() : base() { }

        public EqualExpression(Expression left, Expression right)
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
                bool normalConstraintTrue = false;

                object left = Left.Evaluate(args);

                object right = Right.Evaluate(args);

                if (left != null && right != null)
                {
                    // Comparing ToString results makes an int 5 and a string "5" equal. A null on
                    // either side leaves the result false.
                    normalConstraintTrue = (left.ToString() == right.ToString());
                }

                if (this.HasTemporalConstraints)
                {
                    // Usage is logged only when the plain comparison holds. A false comparison
                    // never reaches the temporal test.
                    if (normalConstraintTrue)
                    {
                        this.LogUsage();
                        value = TestTemporalConstraints();
                    }
                }
                else
                {
                    value = normalConstraintTrue;
                }
            }

            this.OnEvaluated(value, args);
            return value;
        }

        #endregion AdvisorExpression Overrides

        private static Type ms_valueType;
    }
}
