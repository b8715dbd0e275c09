using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The rest of the image's globals: the library name of its own native code and the native function
/// that Module1 calls but does not declare.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The native half of the host image (the native application's own code). Every import that had
	/// no library of its own names this one.
	/// </summary>
	internal const string NativeImage = "PAWLegacy.Native";

	/// <summary>Assigns length bytes at text to the host string output.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void AssignStdString(COWStr* output, sbyte* text, uint length);
}
