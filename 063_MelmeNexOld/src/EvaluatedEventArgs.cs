using System;

using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old
{
    #region EvaluatedEventArgs Class
    /// <summary>
    /// An Event for when a Behaviour is evaluated
    /// </summary>
    public class EvaluatedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of the EvaluatedEventArgs Class
        /// </summary>
        /// <param name="result">result of evaluation</param>
        /// <param name="args">args that fired the Behaviour engine</param>
        public EvaluatedEventArgs(object result, BaseWindowEventArgs args)
        {
            // Both values are stored as given, with no null check; the result stays an untyped
            // object that handlers must cast.
            this.EvaluationResult = result;
            this.FiredEventArgs = args;
        }

        #region Properties

        /// <summary>
        /// Property that returns the args that fired the Behaviour engine
        /// </summary>
        public BaseWindowEventArgs FiredEventArgs { get; private set; }

        /// <summary>
        /// Property that returns the result of the evaluation
        /// </summary>
        public object EvaluationResult { get; private set; }

        #endregion
    }
    #endregion
}
