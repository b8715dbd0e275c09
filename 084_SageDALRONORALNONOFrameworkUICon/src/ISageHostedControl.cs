using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Interface applied to drop down containers of ISageTextBoxControl's.
	/// </summary>
	public interface ISageHostedControl
	{
        // Indicates whether the control is hosted in a Win32 window
        bool IsWin32Hosted { get;  }

        // Indicates whether the window control is a modal contol or not
        bool IsHostModal { get; set; }

        // The handle of the wrapping control
        IntPtr WrapperControlHandle{ get; set; }

        // The handle of the parent control.. if it's available
        IntPtr ParentControlHandle{ get; set; }

        // The bounding rectangle on the screen.
        System.Drawing.Rectangle BoundsOnScreen { get; }
    }
	
}
