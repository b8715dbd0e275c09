using System;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// OrExpression, represents the logical or expression.
    /// expr = (expr || expr)
    /// </summary>
    [Serializable]
    public class OrExpression : BinaryExpression
    {
        private const uint SCHEMA_VERSION = 2;

        #region ctor
        //Default constructor for serialization
        public OrExpression()
            : base()
        { }

        public OrExpression(Expression left, Expression right)
            : this()
        {
            Left = left;
            Right = right;
        }
        #endregion

        #region Properties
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
        #endregion

        #region Overrides

        /// <summary>
        /// Short-circuit || skips the right side when the left is true; both must yield a boxed
        /// bool or the cast throws.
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
                bool val = (bool)Left.Evaluate(args) || (bool)Right.Evaluate(args);

                // A false disjunction is neither logged nor counted against the time window.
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

        #region Data
        static OrExpression()
        {
            ms_valueType = typeof(bool);
        }

        private static Type ms_valueType;
        #endregion
    }
}
