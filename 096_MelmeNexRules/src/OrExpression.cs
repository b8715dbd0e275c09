using System;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// the "OR" expression. applies if either the right or left expressions are true.
    /// </summary>
    [Serializable]
    public class OrExpression : BinaryExpression
    {
        static OrExpression()
        {
            ms_valueType = typeof(bool);
        }

        /// <summary>
        /// Constructor for OR expression
        /// </summary>
        public OrExpression()
        { }

        /// <summary>
        /// Constructor for OR expression
        /// </summary>
        /// <param name="left">left child</param>
        /// <param name="right">right child</param>
        public OrExpression(Expression left, Expression right)
        {
            Left = left;
            Right = right;
        }

        public override uint Version { get; set; }

        /// <summary>
        /// used to determine if the expression is evaluating as a root or sub-expression
        /// </summary>
        internal override Type ValueType
        {
            get { return ms_valueType; }
        }
        
        /// <summary>
        /// the core evaluation logic for the expression
        /// </summary>
        /// <param name="args">the event that initiated the rule check</param>
        /// <returns>the result of the expression</returns>
        internal override object Evaluate(BaseRuleEventArg args)
        {
            ThrowIfEvaluationThreadCancelled();

            bool result = false;
            // A virtual root with time limits that is reached as a sub-expression reports only its
            // constraint state, without re-evaluating its children.
            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                // temporal constraints are not like normal expressions
                // we should only check their values when evaluating
                // the CallStack, nowhere else
                result = TestTemporalConstraints();
            }
            else
            {
                // Short-circuits: Right is not evaluated when Left is true. Both sides must yield
                // bools or the cast throws.
                bool evaluation = (bool)Left.Evaluate(args) || (bool)Right.Evaluate(args);
                if (HasTemporalConstraints)
                {
                    // With time limits, a false child result leaves the result false and the
                    // constraint is not tested at all.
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
        /// <summary>
        /// Hides the base static, so assignment in this static constructor affects only this class.
        /// </summary>
        private static Type ms_valueType;
    }
}
