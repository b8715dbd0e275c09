// Stands in for the COM interop assembly Interop.WelvivioServer, generated from the type library of the
// product's automation server (its SDK object model), which is not in this repository: only the two
// login coclasses and their interfaces that 111's COM local server derives from. The SDK application
// object that a login hands out is not part of this build, so asking for it fails with E_NOTIMPL.
using System.Runtime.InteropServices;

namespace Interop.WelvivioServer
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILogin
    {
        object GetApplication(string sName, string sPassword);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILoginSelector
    {
        object GetCurrentLoginObject();
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LoginPClass : ILogin
    {
        public virtual object GetApplication(string sName, string sPassword)
        {
            throw new COMException("The SDK application object is not part of this build.", unchecked((int)0x80004001));
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LoginSelectorPClass : ILoginSelector
    {
        public virtual object GetCurrentLoginObject()
        {
            throw new COMException("The SDK login object is not part of this build.", unchecked((int)0x80004001));
        }
    }
}
