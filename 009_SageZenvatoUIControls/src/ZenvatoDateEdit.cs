namespace Sage.Zenvato.UI.Controls
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The program's date edit box: all behaviour comes from SageDateEdit.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoDateEdit : SageDateEdit
    {
    }
}
