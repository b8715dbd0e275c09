using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// The CryptoAPI functions of Windows (advapi32.dll) that Encryption uses for its RC4 levels.
    /// </summary>
    public static class CryptoApi
    {
        public const uint CRYPT_NEWKEYSET = 8;

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptCreateHash(IntPtr hProv, uint algId, IntPtr hKey, uint dwFlags, ref IntPtr phHash);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDeriveKey(IntPtr hProv, uint algid, IntPtr hBaseData, uint dwFlags, ref IntPtr phKey);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptEncrypt(IntPtr hKey, IntPtr hHash, int final, uint dwFlags, byte[] pbData, ref uint pdwDataLen, uint dwBufLen);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDecrypt(IntPtr hKey, IntPtr hHash, int final, uint dwFlags, byte[] pbData, ref uint pdwDataLen);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyHash(IntPtr hHash);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyKey(IntPtr hKey);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);
    }
}
