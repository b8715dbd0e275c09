namespace Sage.Zenvato.UI.Controls
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The program's button: all behaviour comes from SageButton.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoButton : SageButton
    {
    }
}
