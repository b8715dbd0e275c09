// Managed half of the engine DTI stand-in (see w3dbav90.c): it only carries the native library to the
// programs that reference it.
namespace Zenvato.W3dbav90.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libw3dbav90.so";
    }
}
