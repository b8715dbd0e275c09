using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This interface can be used to used to override the Popup handling
    /// to decide at the row level whether to show the cell image.
    /// </summary>
    public interface IPopupCell
    {
        /// <summary>
        /// Returns true if the image cell must show the graphic
        /// </summary>
        bool ShowImage(int rowIndex);

        /// <summary>
        /// Returns the width of the cell graphic
        /// </summary>
        int GetImageWidth();
    }
}
