// ZenvatoMessageBoxWithLink.UseDefaultButton, which 077's Manage Cloud Invoicing dialog sets before it asks to switch
// the payment provider: whether the Yes/OK button is the one Enter presses (the box's behaviour so far, the default).
using System;

namespace Sage.Zenvato.UI
{
    public partial class ZenvatoMessageBoxWithLink
    {
        public bool UseDefaultButton { get; set; } = true;

        protected override void OnLoad(EventArgs e)
        {
            if (!UseDefaultButton)
                AcceptButton = null;
            base.OnLoad(e);
        }
    }
}
