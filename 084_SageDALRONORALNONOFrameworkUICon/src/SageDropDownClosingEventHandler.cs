/*
 * Declares the delegate signature for handlers of a drop-down closing event.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public delegate void SageDropDownClosingEventHandler(object sender, SageDropDownClosingEventArgs e);
}
