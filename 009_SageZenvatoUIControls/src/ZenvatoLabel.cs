namespace Sage.Zenvato.UI.Controls
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The program's label (hot spots, status string): all behaviour comes from SageLabel.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoLabel : SageLabel
    {
    }
}
