// Managed half of the stand-in for the native application's functions (see basics.c, pchup.c,
// interop.c): it only carries the native library to the programs that reference it.
namespace Zenvato.NativeHost.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libzenvato_nativehost.so";
    }
}
