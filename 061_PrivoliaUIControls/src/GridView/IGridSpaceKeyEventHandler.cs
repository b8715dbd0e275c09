using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This runs on the space key; returning true means the key press is handled.
    /// </summary>
    public interface IGridSpaceKeyEventHandler
    {
        // Return true to stop the default key handler from processing the space key press
        bool SpaceKeyPressed(int row);
    }
}
