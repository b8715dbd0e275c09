/*
 * Event args that carry one history entry, NextContextInHistory, along with the window element and
 * current value copied from the triggering event.
 */
using MelmeNex.Old.Engine.Expression;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.Engine.Expression
{
    public class SessionEventArgs : BaseWindowEventArgs
    {
        public SessionEventArgs() { }
        public SessionEventArgs(BaseWindowEventArgs args)
        {
            this.WindowElement = args.WindowElement;
            this.CurrentValue  = args.CurrentValue;
        }
        public EvaluationContext NextContextInHistory { get; set; }
    }
}
