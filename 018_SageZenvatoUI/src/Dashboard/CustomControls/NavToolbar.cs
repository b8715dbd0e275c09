namespace Sage.Zenvato.UI.Dashboard.CustomControls
{
    /// <summary>
    /// The dashboard's toolbar: the buttons a page may offer above its content (what the host's Refresh, Print
    /// and Customize commands reach through NavMgr).
    /// </summary>
    public static class NavToolbar
    {
        public enum NavToolbarButtons
        {
            Refresh,
            Print,
            Customize,
        }
    }
}
