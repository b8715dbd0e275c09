namespace Sage.DALRONO.RALNONO.Framework.Common
{
    public partial class InternetConnection
    {
        /// <summary>Whether this machine can reach the internet (the framework's connectivity check); 027 asks before an update check.</summary>
        public static bool CheckForConnection()
        {
            return Win32.IsInternetConnected();
        }
    }
}
