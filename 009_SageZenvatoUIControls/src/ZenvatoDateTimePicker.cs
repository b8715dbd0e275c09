namespace Sage.Zenvato.UI.Controls
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The program's date picker: all behaviour comes from SageDateTimePicker.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoDateTimePicker : SageDateTimePicker
    {
    }
}
