using System.Runtime.InteropServices;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The object the services page hands its web page for the page's scripts to call back into (through the
    /// browser's host object, by name). The obsolescence page's callback adds what its scripts ask of the
    /// host; the plain services pages' scripts call nothing the program holds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ServicesScriptCallback
    {
    }
}
