using System;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
    /// <summary>
    /// A SessionEvaluator evaluates a non-boolean expression (constant or variable) within the Session reset context, comparing it with the current context.
    /// </summary>
    [Serializable]
    public class SessionEvaluator : ValueOfExpression
    {
        #region Constructors

        /// <summary> constructor </summary>
        public SessionEvaluator() : base()
        {
        }

        /// <summary> Evaluate the ValueOfExpression (only), but using the Session context.  The "ComparisonCriteria" link
        /// uses this to perform evaluations on previous contexts. </summary>
        /// <param name="args">Contains the Session context object, which is the basis of evaluation. </param>
        internal override object Evaluate(BaseRuleEventArg args)
        {
            // Evaluates only against the history context carried by SessionEventArgs. Any other
            // args give null and log a warning.
            SessionEventArgs sessArgs = args as SessionEventArgs;
            Object value = null;

            if (sessArgs != null)
            {
                // Replaces this expression's context with the historic one, so base.Evaluate reads
                // that past evaluation's values instead of the current ones.
                this.EvaluationContext = sessArgs.NextContextInHistory;
                value = base.Evaluate(args);

            }
            else
            {
                AdvisorTraceSource.Instance.TraceWarning("SessionEvaluator tried to evaluate outside Session context.");
            }

            return value;
        }

        #endregion
    }


    /// <summary>
    /// Arguments for the session are the same as the descendant's args; this just provides more reliable type-conversion
    /// </summary>
    public class SessionEventArgs : BaseWindowEventArgs
    {
        #region Constructors

        public SessionEventArgs() : base()
        {
        }

        public SessionEventArgs(BaseRuleEventArg args)
        {
            // Copies the window key and value only from window args. Otherwise both stay at their
            // defaults.
            BaseWindowEventArgs wndArgs = args as BaseWindowEventArgs;

            if (wndArgs != null)
            {
                WindowIdKey = wndArgs.WindowIdKey;
                CurrentValue = wndArgs.CurrentValue;
            }
        }
        #endregion

        #region Properties

        public EvaluationContext NextContextInHistory { get; set; }
        #endregion
    }
}
