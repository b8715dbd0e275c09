namespace Sage.Zenvato.UI.Controls
{
    /// <summary>Opens web pages for the controls' links.</summary>
    public static class WebUtility
    {
        /// <summary>Opens the address in the user's default browser.</summary>
        public static void LaunchURL(string url)
        {
            System.Diagnostics.Process.Start(url);
        }
    }
}
