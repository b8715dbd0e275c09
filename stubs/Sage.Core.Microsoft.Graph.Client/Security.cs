// Stand-in for SecureStringHelper of the company's core security library (Sage.Core.Security), not in the repository and served by no registry.
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Sage.Core.Security
{
    public static class SecureStringHelper
    {
        public static string convertToUnSecureString(SecureString secure)
        {
            if (secure == null)
                return null;
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}

