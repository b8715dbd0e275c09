// Managed half of the posting image's native stand-in (see posting.c): it only carries the native
// library to the programs that reference it.
namespace PAWPosting.Native.StandIn
{
    static class NativeLibrary
    {
        internal const string Name = "libPAWPosting.Native.so";
    }
}
