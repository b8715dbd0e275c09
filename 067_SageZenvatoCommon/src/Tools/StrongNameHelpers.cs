using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common.Tools
{
    /// <summary>
    /// The strong-name signature check of the .NET Framework runtime (mscoree.dll).
    /// </summary>
    internal static class StrongNameHelpers
    {
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool StrongNameSignatureVerificationEx(string wszFilePath,
            [MarshalAs(UnmanagedType.U1)] bool fForceVerification,
            [MarshalAs(UnmanagedType.U1)] out bool pfWasVerified);
    }
}
