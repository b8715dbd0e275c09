/*
 * Carries an action's result to ActionExecuted subscribers; the result is fixed at construction.
 */
using System;

namespace MelmeNex.Old.Interfaces
{
    public class ActionExecutedEventArgs : EventArgs
    {
        public ActionExecutedEventArgs(ActionResult result)
        {
            Result = result;
        }

        public ActionResult Result { get; private set; }
    }
}
