namespace Sage.Zenvato.InternetProducts
{
    /// <summary>
    /// Whether this machine can reach the internet (the framework's connectivity check), asked before
    /// an online page or a transaction-centre connection is opened.
    /// </summary>
    internal static class InternetConnection
    {
        public static bool CheckForConnection()
        {
            return Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected();
        }
    }
}
