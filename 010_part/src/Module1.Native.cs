/// <summary>
/// The rest of the image's globals: the library name of its own native code.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The native half of the MFC/WinForms bridge image (its MFC windows, ATL/CRT and the host
	/// functions it links). Every import that had no library of its own names this one.
	/// </summary>
	internal const string NativeImage = "MFCNet.Native";
}
