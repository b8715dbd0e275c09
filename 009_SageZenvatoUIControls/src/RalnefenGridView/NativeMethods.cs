namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>Window messages the grid's text editing control handles in its window procedure.</summary>
    internal static class NativeMethods
    {
        internal enum WmNoToolsApi
        {
            WM_PAINT = 0x000F
        }
    }
}
