using System;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// AndExpression, represents the logical and expression.
    /// expr = (expr && expr)
    /// </summary>
    [Serializable]
    public class AndExpression : BinaryExpression
    {
        #region ctor
        //Default constructor for serialization
        private const uint SCHEMA_VERSION = 2;
        
        public AndExpression()
            : base()
        {
        }

        public AndExpression(Expression left, Expression right) : this()
        {
            Left = left;
            Right = right;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Operands are evaluated with short-circuit &amp;&amp;, so the right side is skipped when
        /// the left is false; both must return a boxed bool or the cast throws.
        /// </summary>
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            bool result = false;

            // Non-root nodes of virtual expression trees don't evaluate or check
            // time constraints.
            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                result = TestTemporalConstraints();
            }
            else
            {
                bool evaluationResult = (bool)Left.Evaluate(args) && (bool)Right.Evaluate(args);

                // A false conjunction is neither logged nor counted against the time window.
                if (HasTemporalConstraints)
                {
                    // If there are temporal constraints, only check them when evaluationResult is true
                    // Otherwise, time constraints of scope are not counted, should NOT
                    // be considered in overall count
                    if (evaluationResult)
                    {
                        LogUsage();
                        result = TestTemporalConstraints();
                    }
                }
                else
                {
                    result = evaluationResult;
                }
            }

            OnEvaluated(result, args);

            return result;
        }

        public override uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(Version);
            }
        }

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }

        private static Type ms_valueType = typeof(bool);


        #endregion
    }
}
