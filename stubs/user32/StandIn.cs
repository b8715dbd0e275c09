// Managed half of the user32 stand-in (see user32.c): it only carries the native library to the
// programs that reference it.
namespace Zenvato.User32.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libzenvato_user32.so";
    }
}
