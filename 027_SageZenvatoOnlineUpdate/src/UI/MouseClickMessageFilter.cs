/*
 * Application message filter that swallows left and right mouse button down, up and double-click
 * messages; returning true stops them from being dispatched to any control, while all other
 * messages pass on.
 */
using System.Windows.Forms;

namespace Sage.Zenvato.OnlineUpdate.UI
{
	public class MouseClickMessageFilter : IMessageFilter
	{
		const int LButtonDown = 0x0201;
		const int LButtonUp = 0x0202;
		const int LButtonDoubleClick = 0x0203;
		const int RButtonDown = 0x0204;
		const int RButtonUp = 0x0205;
		const int RButtonDoubleClick = 0x0206;
		#region IMessageFilter Members
		public bool PreFilterMessage(ref Message m)
		{
			switch(m.Msg)
			{
				case LButtonDown:
				case LButtonUp:
				case LButtonDoubleClick:
				case RButtonDown:
				case RButtonUp:
				case RButtonDoubleClick:
					return true;
				default:
					return false;
			}
		}
		#endregion
	}
}
