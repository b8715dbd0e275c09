// Managed half of the strong-name check stand-in (see strongname.c): it only carries the native library to
// the programs that reference it.
namespace Zenvato.Mscoree.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libmscoree.so";
    }
}
