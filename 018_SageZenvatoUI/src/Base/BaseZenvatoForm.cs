using System.Drawing;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The base of the program's own windows (over the framework's BaseForm: Initialize, view state,
    /// about-to-close): the standard background colour and the program's icon.
    /// </summary>
    public class BaseZenvatoForm : BaseForm
    {
        public static readonly Color STANDARD_BACKGROUND_COLOR = Color.FromArgb(239, 239, 239);

        public BaseZenvatoForm()
        {
            BackColor = STANDARD_BACKGROUND_COLOR;
            ShowIcon = false;
        }

        /// <summary>The help map id of the window (what its Help button shows).</summary>
        public int HelpLevel { get; set; }

        /// <summary>Asks the main window to show the help topic of the map id for the given window.</summary>
        protected void ShowOurHelp(int hwnd, int mapId)
        {
            PAWHelp.ShowOurHelp(hwnd, mapId);
        }
    }
}
