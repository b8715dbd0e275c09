using System.Drawing;
using Sage.DALRONO.RALNONO.Framework.UI;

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
    }
}
