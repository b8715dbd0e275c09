/*
 * Defines the enums and native callback signatures used to drive the Windows cabinet compression
 * library from managed code. FciCompression packs a compression type and its tuning values into
 * one flags value. FciError lists that library's error codes. The Cdecl delegates let native code
 * call back into managed file-handling routines.
 */
namespace Mischel.CabDotNet
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The low four bits (MaskType 15) pick the type: None 0, MsZip 1, Quantum 2, Lzx 3. A level
    /// sits at shift 4 (mask 240) and a window or memory size at shift 8 (mask 7936). For example,
    /// an LZX window of 21 is 3 | (21 &lt;&lt; 8) = 5379, which equals LzxWindowHi plus Lzx.
    /// </summary>
    [Flags]
    public enum FciCompression
    {
        Bad = 15,
        LzxWindowHi = 5376,
        LzxWindowLo = 3840,
        MaskLzxWindow = 7936,
        MaskQuantumLevel = 240,
        MaskQuantumMem = 7936,
        MaskReserved = 57344,
        MaskType = 15,
        MsZip = 1,
        None = 0,
        QuantumLevelHi = 112,
        QuantumLevelLo = 16,
        QuantumMemHi = 5376,
        QuantumMemLo = 2560,
        ShiftLzxWindow = 8,
        ShiftQuantumLevel = 4,
        ShiftQuantumMem = 8,
        Lzx = 3,
        Quantum = 2
    }

    public enum FciError
    {
        AllocFail = 3,
        BadCompressionType = 5,
        CabFile = 6,
        MciFail = 8,
        None = 0,
        OpenSrc = 1,
        ReadSrc = 2,
        TempFile = 4,
        UserAbort = 7
    }

    /// <summary>
    /// Each callback reports failure through the ref short err and gets back the userData pointer
    /// it was registered with.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FciFileCloseDelegate(IntPtr hf, ref short err, IntPtr userData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FciFileDeleteDelegate(string fileName, ref short err, IntPtr userData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr FciFileOpenDelegate(string fileName, int oflag, int pmode, ref short err, IntPtr userData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FciFilePlacedDelegate([MarshalAs(UnmanagedType.LPStruct), In, Out] FciCurrentCab ccab, string fileName, int cbFile, bool fContinuation, IntPtr userData);

    /// <summary>
    /// SizeParamIndex=2 makes the marshaller size the buffer from cb.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FciFileReadDelegate(IntPtr hf, [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.U1, SizeParamIndex=2), In, Out] byte[] buffer, int cb, ref short err, IntPtr userData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FciFileSeekDelegate(IntPtr hf, int dist, int seektype, ref short err, IntPtr userData);
}
