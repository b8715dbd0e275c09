namespace SHDocVw
{
    using System.Runtime.InteropServices;

    // The parts of the WebBrowser control's event interop (SHDocVw type library) that the embedded-interop
    // declaration beside this file names: the DWebBrowserEvents2 source dispinterface, with the one event
    // the code handles, and that event's delegate.
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2")]
    public interface DWebBrowserEvents2
    {
        [DispId(250)]
        void BeforeNavigate2([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL, [In] ref object Flags,
            [In] ref object TargetFrameName, [In] ref object PostData, [In] ref object Headers, [In, Out] ref bool Cancel);
    }

    [ComVisible(false)]
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL,
        [In] ref object Flags, [In] ref object TargetFrameName, [In] ref object PostData, [In] ref object Headers, [In, Out] ref bool Cancel);
}
