/*
 * Separate text colors for negative and positive values of a numeric editor.
 */
using System.Drawing;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public interface ISageSignedNumericEdit
    {
        System.Drawing.Color NegativeColor { get; set; }
        Color PositiveColor { get; set; }
    }
}
