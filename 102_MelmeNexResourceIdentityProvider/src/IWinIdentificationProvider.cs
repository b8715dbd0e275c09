namespace MelmeNex.ResourceIdentityProvider
{
    /// <summary>
    /// Identifies a Win32 window: the role and id of a top window, and the roles and ids of a
    /// field (control) window and the windows above it.
    /// </summary>
    public interface IWinIdentificationProvider
    {
        WinEntityRole GetTopWindowIdentification(WinEntity32 w32entity);

        WinEntityRole[] GetFieldWindowIdentification(WinEntity32 w32entity);
    }
}
