// Stands in for the COM interop of the Windows Script Host object model (wshom.ocx, "IWshRuntimeLibrary"),
// which is made by tlbimp/COMReference on Windows only. It declares what 109 (ErrorReport) calls: a WshShell
// that creates a shortcut, and the shortcut's Arguments, TargetPath and Save; 081 (trial conversion) also sets
// its Description. The interfaces are called
// through IDispatch by member name, so only these members are declared; the Guids are the type library's.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport, Guid("41904400-BE18-11D3-A28B-00104BD35090"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShell3
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut([In, MarshalAs(UnmanagedType.BStr)] string PathLink);
    }

    [ComImport, Guid("41904400-BE18-11D3-A28B-00104BD35090"), CoClass(typeof(WshShellClass))]
    public interface WshShell : IWshShell3
    {
    }

    [ComImport, Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"), ClassInterface(ClassInterfaceType.None)]
    public class WshShellClass : IWshShell3, WshShell
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateShortcut([In, MarshalAs(UnmanagedType.BStr)] string PathLink);
    }

    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        string Arguments { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string TargetPath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string Description { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        void Save();
    }
}
