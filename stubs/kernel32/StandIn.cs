// Managed half of the kernel32 INI reader stand-in (see profile.c): it only carries the native library
// to the programs that reference it.
namespace Zenvato.Kernel32.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libzenvato_kernel32.so";
    }
}
