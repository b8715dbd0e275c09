/*
 * Replaces the standard tooltip popup with one TooltipWindow in hint mode, shared by every
 * controller. Each popup is cancelled and the hint text is shown in the shared window instead;
 * empty text hides it. The window is also hidden when a tip is cleared or the pointer leaves a
 * hotspot.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SageACSUI= Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for ToolTipController.
    /// TEAM: UIDEV
    /// LAYER: Presentation - Custom Control
    /// 
	/// </summary>
    [DesignTimeVisible(true)]
    public class ZenvatoToolTipController : SageACSUI.Controls.SageToolTipController
	{
        /// <summary>
        /// Static, so all controllers show hints in the same window; it is created on the first
        /// popup.
        /// </summary>
        private static TooltipWindow s_Tip = null;

		public ZenvatoToolTipController()
		{
            // Delay values are in milliseconds: a hint appears after half a second and stays for
            // five.
            base.AutomaticDelay = 5000;
            base.AutoPopDelay = 5000;
            base.InitialDelay = 500;
            base.ReshowDelay = 100;
            this.Popup += new System.Windows.Forms.PopupEventHandler(ZenvatoToolTipController_Popup);
		}

        private void ZenvatoToolTipController_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
        {
            // Cancelling stops the default popup, so only the shared window ever shows the text.
            e.Cancel = true;

            if (s_Tip == null)
            {
                s_Tip = new TooltipWindow(TooltipWindow.TooltipMode.Hint);
			}

            if (!String.IsNullOrEmpty(base.GetToolTip(e.AssociatedControl)))
            {
                s_Tip.ShowHint(base.GetToolTip(e.AssociatedControl));
            }
            else
            {
                // Hiding on empty text keeps a hint from an earlier control from staying on
                // screen.
                s_Tip.Hide();
            }
        }

        /// <summary>
        /// Chains to the default constructor so the delays and the Popup handler are set before
        /// Parent is assigned.
        /// </summary>
        public ZenvatoToolTipController(Control parent) : this()
        {
            base.Parent = parent;
        }

        public override void ToolTipChanged(Control control, string newTip)
        {
            // Hide the tip window is somebody makes the tooltip empty
            if (String.IsNullOrEmpty(newTip))
            {
                if (s_Tip != null)
                {
                    s_Tip.Hide();
                }
            }
        }

        public override void LeftHotspot(object sender)
        {
            // Hide the tip window when the user move the mouse pointer
            // away from the hotspot area
            if (s_Tip != null)
            {
                s_Tip.Hide();
            }
            base.LeftHotspot(sender);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Parent is cleared before the base dispose runs.
                base.Parent = null;
            }
            base.Dispose (disposing);
        }
	}
}
