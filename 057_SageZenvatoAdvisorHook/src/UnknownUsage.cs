using System;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Fallback pattern for windows with no usable type: it ignores every message and has no value
    /// to report.
    /// </summary>
    internal class UnknownUsage : UsagePattern
    {
        internal override void PreWndMessage(System.Windows.Forms.Message m)
        {
            
        }

        internal override void PostWndMessage(System.Windows.Forms.Message m)
        {
            
        }

        public override Object GetControlValue()
        {
            // There is no kind of value we can return for this.
            return null;
        }
    }
}
