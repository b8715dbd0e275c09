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
        Logout = 2
    };
}
