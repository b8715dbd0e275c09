/*
 * Evaluates a variable lookup against one recorded history entry: Session's comparison pass puts
 * each entry into SessionEventArgs.NextContextInHistory, and this class points its
 * EvaluationContext there before running the ValueOfExpression lookup.
 */
using System;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    [Serializable()]
    public class SessionEvaluator : ValueOfExpression
    {
        #region Local Defintions
        protected const uint SCHEMA_VERSION = 2;
        #endregion
        
        public SessionEvaluator() { }

        #region Protected Methods 

        internal override object Evaluate(BaseWindowEventArgs args)
        {
            SessionEventArgs sargs = args as SessionEventArgs;
            object result = null;

            if (null != sargs)
            {
                this.EvaluationContext = sargs.NextContextInHistory;
                // base.Evaluate reads from this context and then sets it back to null, so the
                // entry has to be assigned again before every call.
                result = base.Evaluate(args);
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "SessionEvaluator tried to evaluate outside Session context.");
            }

            return result;
        }

        #endregion

    }
}
