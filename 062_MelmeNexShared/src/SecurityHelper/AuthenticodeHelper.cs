using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace MelmeNex.Shared.SecurityHelper
{
    /// <summary>
    /// Checks that an assembly file is Authenticode-signed with a given certificate.
    /// </summary>
    public static class AuthenticodeHelper
    {
        /// <summary>
        /// True when the assembly's file carries an Authenticode signature whose signer is the
        /// given certificate; false when no certificate is given or the file is not signed.
        /// </summary>
        public static bool VerifyAuthenticodeSigning(X509Certificate expected, Assembly assembly)
        {
            if (expected == null || assembly == null)
                return false;
            try
            {
                X509Certificate signer = X509Certificate.CreateFromSignedFile(assembly.Location);
                return signer != null && signer.Equals(expected);
            }
            catch (CryptographicException)
            {
                return false;
            }
        }
    }
}
