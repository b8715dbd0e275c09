using System;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// NotExpression, represents the logical not expression.
    /// expr = (!expr)
    /// </summary>
    [Serializable]
    public class NotExpression : UnaryExpression
    {
        private const uint SCHEMA_VERSION = 2;

        public NotExpression() : base()
        { }

        #region Overrides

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
                if (Operand == null)
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Warning, "Could not evaluate NotExpression without Child expression.");

                    // Returns before OnEvaluated, so listeners are not told about this evaluation.
                    return false;
                }

                object operandResult = Operand.Evaluate(args);
                bool isEvalNot = false;

                // A non-boolean or null operand result is logged and treated as false.
                if (operandResult != null && operandResult.GetType() == Expression.ms_boolType)
                {
                    isEvalNot = !(bool)operandResult;
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Warning, "NotExpression could not evaluate, child expression is not boolean.");
                }

                // Usage is logged only when the negated value is true.
                if (HasTemporalConstraints)
                {
                    // If there are temporal constraints, only check them when isEvalNot is true
                    // Otherwise, time constraints of scope are not counted, should NOT
                    // be considered in overall count
                    if (isEvalNot)
                    {
                        LogUsage();
                        result = TestTemporalConstraints();
                    }
                }
                else
                {
                    result = isEvalNot;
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

        private static Type ms_valueType = Expression.ms_boolType;

        #endregion
    }
}
