using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.UI
{
    /// <summary>COM's class-object interface, through which a client asks the local server for objects.</summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000001-0000-0000-C000-000000000046")]
    public interface IClassFactory
    {
        void CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        void LockServer([MarshalAs(UnmanagedType.Bool)] bool fLock);
    }

    /// <summary>
    /// A class object of the local server: refuses aggregation and leaves the object itself to the
    /// class's factory (virtual_CreateInstance).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ClassFactoryBase : IClassFactory
    {
        private const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);

        public abstract void virtual_CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        public void CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            if (pUnkOuter != IntPtr.Zero)
                throw new COMException("No aggregation", CLASS_E_NOAGGREGATION);
            virtual_CreateInstance(pUnkOuter, ref riid, out ppvObject);
        }

        /// <summary>The server lives as long as the main program runs, so a lock changes nothing.</summary>
        public void LockServer(bool fLock)
        {
        }
    }
}
