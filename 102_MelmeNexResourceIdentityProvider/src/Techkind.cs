/*
 * Names the UI technology of a window; Unknown is the zero default.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public enum Techkind
    {
        Unknown = 0,
        Win32 = 1,
        Wpf = 2
    }
}
