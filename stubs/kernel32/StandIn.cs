// Managed half of the kernel32 stand-in (the INI reader, profile.c; FreeConsole, console.c): it only
// carries the native library to the programs that reference it.
namespace Zenvato.Kernel32.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libzenvato_kernel32.so";
    }
}
