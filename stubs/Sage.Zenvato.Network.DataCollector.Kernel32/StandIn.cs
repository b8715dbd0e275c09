// Managed half of the SetDllDirectory stand-in (see dlldirectory.c): it only carries the native library
// to 069, the one program that references it.
namespace Sage.Zenvato.Network.DataCollector.Kernel32
{
    static class NativeLibrary
    {
        internal const string Name = "libzenvato_dlldirectory.so";
    }
}
