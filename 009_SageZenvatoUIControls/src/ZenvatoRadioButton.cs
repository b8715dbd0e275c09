namespace Sage.Zenvato.UI.Controls
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The program's radio button: all behaviour comes from SageRadioButton.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoRadioButton : SageRadioButton
    {
    }
}
