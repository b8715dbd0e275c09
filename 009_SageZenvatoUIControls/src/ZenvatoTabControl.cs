namespace Sage.Zenvato.UI.Controls
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The program's tab control: all behaviour comes from SageTabControl.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public partial class ZenvatoTabControl : SageTabControl
    {
    }
}
