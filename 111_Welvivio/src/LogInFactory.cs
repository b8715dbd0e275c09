/*
 * COM class factory that hands every accepted request the shared CLogIn.Instance, after forcing a
 * garbage collection.
 */
using System;
using System.Runtime.InteropServices;
using Interop.WelvivioServer;
using Sage.Zenvato.UI;

namespace Welvivio
{
    class LogInFactory : ClassFactoryBase
    {
        public override void virtual_CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            Console.WriteLine("LogInClassFactory trigger garbage collection");
            GC.Collect();
            Console.WriteLine("LogInClassFactory.CreateInstance().");
            Console.WriteLine("Requesting Interface : " + riid.ToString());
                
            // Only ILogin, IDispatch and IUnknown are accepted; any other interface ID throws a
            // COMException.
            if (riid == Marshal.GenerateGuidForType(typeof(ILogin)) ||
                riid == Program.IID_IDispatch ||
                riid == Program.IID_IUnknown)
            {
                // Even for IDispatch or IUnknown requests, the pointer returned is for ILogin on
                // the one shared object.
                CLogIn instLogInCOM = CLogIn.Instance;
                ppvObject = Marshal.GetComInterfaceForObject(instLogInCOM, typeof(ILogin));
            }
            else
                throw new COMException("No interface", -2147467262);
        }
    }
}
