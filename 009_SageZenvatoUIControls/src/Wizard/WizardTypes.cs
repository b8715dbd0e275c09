using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Common;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// WizardDesigner picks the previous and next buttons by this value; Custom is 0 and is the
	/// default.
	/// </summary>
	public enum ButtonLayout
	{
        Custom = 0,
		PrevNext,
		PrevNextCancel,
		PrevNextCancelHelp,
		OKCancelHelp,
        HelpBackNext,
        HelpCancelBackNext,
        HelpCancelPrevOK,
        HelpCancelOKPrevNext,
        HelpCancelPrevNextFinish,
        // The names 093's payroll setup wizard uses for the layouts above.
        BackNext = HelpCancelBackNext,
        BackNextFinish = HelpCancelPrevNextFinish,
        NextFinish = HelpCancelPrevNextFinish,
	}
	
	public delegate void PageChangeEventHandler( object sender, PageChangeEventArgs e);

    /// <summary>
    /// None is 0, so an unset value means no button.
    /// </summary>
    public enum WizardButton
	{
        None = 0,
		Back = 1,
		Next = 2, 
		Ok = 3,
		Cancel = 4,
		Help = 5,
		// The member a wizard in 078 (the conversion wizard's button handler) names; its value follows the highest above.
		Instruction = 6,
		// 093's payroll setup wizard's name for the Finish button, the OK button of the finish layouts.
		Finish = Ok,
	}

    public delegate void WizardButtonEventHandler( object sender, WizardButtonEventArgs e);
}
