/*
 * Recursively applies the metro style to every descendant that implements IMetroUI, suspending
 * layout around each control and resuming it in finally blocks even when a style call throws.
 */
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
	public static class MetroUIExtensions
	{
		public static void ApplyMetroStyleToChildren( this Control parent )
		{
			try
			{
				parent.SuspendLayout();

				foreach( Control control in parent.Controls )
				{
					try
					{
						control.SuspendLayout();

						IMetroUI ui = control as IMetroUI;
						if( ui != null )
							ui.ApplyMetroStyle();
					
						ApplyMetroStyleToChildren( control );
					}
					finally
					{
						control.ResumeLayout();
					}
				}
			}
			finally
			{
				parent.ResumeLayout();
			}
		}
	}
}
