namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Logout event delegate
    /// </summary>
    public delegate void LogoutEventHandler(object sender, LogoutEventArgs e);
}
