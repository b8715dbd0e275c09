namespace Sage.Zenvato.DataTypes
{
    public enum UserLogoutAction
    {
        /// <summary>
        /// Undefined is -1, so the 0 default means DoNothing rather than Undefined.
        /// </summary>
        Undefined = -1,
        DoNothing = 0,
        DisplayLogoutMessage = 1,
        Logout = 2,
        // Members the callers in 018, 036, 107 use; their values follow the highest above.
        LogoutNow = 3,
        None = 4,
        PendingLogout = 5,
        ShowMessage = 6,
    };
}
