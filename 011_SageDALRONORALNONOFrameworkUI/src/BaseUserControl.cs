/*
 * Base user control with an empty, overridable Initialize hook and a static design-time check.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	[ComVisible(false)]
	[ToolboxItem(false)]
	public class BaseUserControl : UserControl, IInitializable
	{
		public virtual void Initialize()
		{
		}

		public static bool IsDesignMode
		{
			get
			{
				// Process-wide check, true only when the running process is named devenv;
				// BaseForm.IsDesignMode relies on it too.
				return Process.GetCurrentProcess().ProcessName == "devenv";
			}
		}
	}
}
