/*
 * COM class factory for the login selector, mirroring the login factory except that each accepted
 * request builds a fresh CLogInSelector rather than reusing a shared one.
 */
using System;
using System.Runtime.InteropServices;
using Interop.WelvivioServer;
using Sage.Zenvato.UI;

namespace Welvivio
{
    class LogInSelectorFactory : ClassFactoryBase
    {
        public override void virtual_CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            Console.WriteLine("LogInSelectorClassFactory trigger garbage collection");
            GC.Collect();
            Console.WriteLine("LogInSelectorClassFactory.CreateInstance().");
            Console.WriteLine("Requesting Interface : " + riid.ToString());
                
            // ILoginSelector, IDispatch and IUnknown are accepted; other interface IDs throw a
            // COMException.
            if (riid == Marshal.GenerateGuidForType(typeof(ILoginSelector)) ||
                riid == Program.IID_IDispatch ||
                riid == Program.IID_IUnknown)
            {
                CLogInSelector instLogInSelectorCOM = new CLogInSelector();
                // The pointer returned is always for ILoginSelector, whichever of the three IDs
                // was asked for.
                ppvObject = Marshal.GetComInterfaceForObject(instLogInSelectorCOM, typeof(ILoginSelector));
            }
            else
                throw new COMException("No interface", -2147467262);
        }
    }
}
