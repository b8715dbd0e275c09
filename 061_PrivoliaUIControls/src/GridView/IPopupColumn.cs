// This interface is necessary for two reasons.  The first reason
// is because it needs to popup the popup inside the grid instead of
// the account grid.  The second reason is that some columns might be
// visible only in the top of the grid but not in other windows, this
// is not true for account grid since the foot and header is the same
// grid.
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	public interface IPopupColumn
	{
		/// <summary>
		/// This tells the popup which side of the cell the image is drawn on.
		/// </summary>
		bool ShowImageLeft
		{ get; }
		bool AlwaysPopup
		{ get; }
		/// <summary>
		/// The display index and width are used to position the popup within this grid.
		/// </summary>
		int GetDisplayIndex();
		int GetWidth();
		/// <summary>
		/// Returns true if a popup was shown.
		/// </summary>
		bool Popup();
	}
}
