/*
 * COM-visible login-selector object whose GetCurrentLoginObject defers unchanged to the inherited
 * implementation; unlike CLogIn it has no shared instance, so each construction is a separate
 * object, and the constructor and finalizer only write console messages.
 */
using System;
using System.Runtime.InteropServices;
using Interop.WelvivioServer;
using Sage.Zenvato.UI;

namespace Welvivio
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("49073E6E-C47A-41DD-BF5A-01184439577C")]
    [ProgId("ZenvatoAccounting.LoginSelector")]
    public class CLogInSelector : LoginSelectorPClass, ILoginSelector
    {
        public CLogInSelector()
        {
            Console.WriteLine("LogInSelectorCOMObject constructor.");
        }

        ~CLogInSelector()
        {
            Console.WriteLine("LogInSelectorCOMObject destructor.");
		}

        public override object GetCurrentLoginObject()
        {
            return base.GetCurrentLoginObject();
        }
    }
}
