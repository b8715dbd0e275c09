using System;

namespace MelmeNex.Core
{
    /// <summary>
    /// Provides data for the <see cref="ActionDataContainer.ActionExecuted"/> event.
    /// </summary>
    public class ActionExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActionExecutedEventArgs(ActionResult result)
        {
            // The result is fixed at construction, so handlers see the value the container held
            // when the event was raised.
            Result = result;
        }

        /// <summary>
        /// Returns the <see cref="ActionResult"/> of the execution.
        /// </summary>
        public ActionResult Result { get; private set; }
    }
}
