/*
 * Declares the delegate type for handlers that take a BlueColorEventArgs.
 */
namespace Privolia.UI.Controls
{
    public delegate void BlueColorEventHandler(BlueColorEventArgs e);
}
