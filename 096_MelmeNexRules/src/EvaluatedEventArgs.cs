using System;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// Event args that are used when a rule is evaluated
    /// </summary>
    public class EvaluatedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs the evaluated event args
        /// </summary>
        /// <param name="result">the result of the evaluation</param>
        /// <param name="args">the args that started the evaluation</param>
        public EvaluatedEventArgs(Object result, BaseRuleEventArg args)
        {
            // The result and triggering args are fixed at construction; both properties are
            // read-only outside this class.
            EvaluationResult = result;
            FiredEventArgs = args;
        }

        /// <summary>
        /// The event that caused the evaluation
        /// </summary>
        public BaseRuleEventArg FiredEventArgs
        {
            get;
            private set;
        }

        /// <summary>
        /// The result of the evaluation
        /// </summary>
        public Object EvaluationResult
        {
            get;
            private set;
        }
    }
}
