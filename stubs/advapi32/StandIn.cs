// Managed half of the CryptoAPI stand-in (see cryptoapi.c): it only carries the native library to the
// programs that reference it.
namespace Zenvato.Advapi32.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libadvapi32.so";
    }
}
