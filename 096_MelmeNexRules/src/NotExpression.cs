/*
 * Negates one boolean operand, with optional temporal constraints. When the expression is a
 * virtual root with constraints and is not being evaluated as root, the operand is skipped and
 * only the constraints are tested. Otherwise the operand's boolean result is negated; with
 * constraints, a true negation logs usage and is then gated by the constraint test. Evaluated
 * listeners receive the final value.
 */
using System;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Logical "NOT"
    /// </summary>
    [Serializable]
    public class NotExpression : UnaryExpression
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NotExpression() 
        {
        }
        #endregion

        #region Expression Overrides

        internal override object Evaluate(BaseRuleEventArg args)
        {
            Boolean value = false;

            // All three conditions must hold for this branch; it never evaluates the operand.
            if (!this.IsEvaluatingAsRoot && this.IsVirtualRoot && this.HasTemporalConstraints)
            {
                value = this.TestTemporalConstraints();
            }
            else
            {
                if (this.Operand == null)
                {
                    AdvisorTraceSource.Instance.TraceWarning("Could not evaluate NotExpression without Child expression.");
                    // Returns before OnEvaluated, so no Evaluated event is raised in this case.
                    return false;
                }

                Object operandResult = this.Operand.Evaluate(args);
                Boolean isEvalNot = false;
                // A null or non-boolean operand result is logged and treated as NOT being false.
                if (operandResult != null && operandResult.GetType() == Expression.ms_boolType)
                {
                    // The type must match the boolean type exactly: an operand result of false
                    // gives true, and true gives false.
                    isEvalNot = !(Boolean)operandResult;
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceWarning("NotExpression could not evaluate, child expression is not boolean.");
                }

                // With constraints, a false negation leaves value false without logging usage or
                // testing the constraints.
                if (this.HasTemporalConstraints)
                {
                    if (isEvalNot)
                    {
                        this.LogUsage();
                        value = this.TestTemporalConstraints();
                    }
                }
                else 
                {
                    value = isEvalNot;
                }
            }

            OnEvaluated(value, args);
            return value;
        }


        /// <summary>
        /// Version
        /// </summary>
        public override uint Version { get; set; }

        /// <summary>
        /// Shared by all instances, so ValueType always reports boolean.
        /// </summary>
        private static Type ms_valueType = Expression.ms_boolType;

        /// <summary>
        /// The value type of this expression.
        /// This class is required to evaluate to a boolean expression.
        /// </summary>
        internal override Type ValueType
        {
            get { return ms_valueType; }
        }
        #endregion
    }
}
