namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    /// <summary>
    /// The Windows message numbers the panel's keyboard hook and native-window text reads compare
    /// and send (winuser.h values).
    /// </summary>
    internal static class WindowsMessages
    {
        public const int WM_GETTEXT = 0x000D;
        public const int WM_GETTEXTLENGTH = 0x000E;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_SYSKEYDOWN = 0x0104;
    }
}
