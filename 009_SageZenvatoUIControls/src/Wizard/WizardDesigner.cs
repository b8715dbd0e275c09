using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for WizardDesigner.
	/// </summary>
	public class WizardDesigner : ParentControlDesigner
	{
        #region Operations
        #region Overridden Functions

		/// <summary>
		/// Determines if the specified point, in client coordinates,
		/// hits a designable region within the control, which allows
		/// clicking the navigation buttons of the wizard at design time.
		/// </summary>
		/// <param name="point">Point in control coordinates.</param>
		/// <returns>True if hit designable region</returns>
		protected override bool GetHitTest(Point point)
		{
			// Only the previous and next buttons are hit targets.
			Wizard wizard = Control as Wizard;
			
			Button btnPrev = null;
			Button btnNext = null;

			// Each layout puts the previous and next buttons in different slots, so the mapping
			// must track the order of the layouts.
			switch(wizard.ButtonLayout)
			{
				case ButtonLayout.HelpBackNext:
					btnPrev = wizard.Button2;
					btnNext = wizard.Button3;
					break;

				case ButtonLayout.HelpCancelBackNext:
					btnPrev = wizard.Button3;
					btnNext = wizard.Button4;
					break;

				case ButtonLayout.PrevNext:
					btnPrev = wizard.Button1;
					btnNext = wizard.Button2;
					break;

				case ButtonLayout.PrevNextCancel:
					btnPrev = wizard.Button1;
					btnNext = wizard.Button2;
					break;

				case ButtonLayout.PrevNextCancelHelp:
					btnPrev = wizard.Button1;
					btnNext = wizard.Button2;
					break;

				// This layout leaves both buttons null, so the check below fails and the designer
				// takes no clicks here.
				case ButtonLayout.OKCancelHelp:
					// There is no way to hit this one...
					break;
				
				// Custom and any other layout fall back to the first two buttons.
				default:
					btnPrev = wizard.Button1;
					btnNext = wizard.Button2;
					break;
			}
			
			if( (btnPrev != null) && (btnNext != null) )
			{
                // The point arrives in screen coordinates, so it is turned into each button's own
                // client space before the test.
                if ((btnPrev.ClientRectangle.Contains(btnPrev.PointToClient(point)) == true) ||
                    (btnNext.ClientRectangle.Contains(btnNext.PointToClient(point)) == true))
				{
					return true;
				}
			}

			// Anywhere else stays with the designer, so the control can still be selected and
			// dragged.
			return false;
		}

		/// <summary>
		/// Adorn the wizard with whatever adornments.
		/// We don't need any adornments, so pass the buck.
		/// </summary>
		/// <param name="pe">PaintEventArgs.</param>
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);
		}
		#endregion
		
		#endregion
	}
}
