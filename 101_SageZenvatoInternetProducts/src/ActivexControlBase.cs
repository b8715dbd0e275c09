/*
 * Gives hidden UserControl-based ActiveX controls a base class plus a helper that finds the
 * protocol and host name of the page hosting the control. The helper walks from the control's OLE
 * client site to its container, then reads the container's location through late-bound calls on
 * two types looked up by CLSID. Either output stays an empty string when any step yields nothing.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;
using System.ComponentModel;

namespace Sage.Zenvato.InternetProducts
{
    [ToolboxItem(false)]
    [ComVisible(false)]
    public class ActiveXControlBase : UserControl
    {
        public ActiveXControlBase()
            : base()
        {
            // A zero size and Visible = false keep the control from taking space or showing on the
            // hosting page.
            Size = new System.Drawing.Size(0, 0);
            Visible = false;
            // Reading Handle forces the window handle to be created now, in the constructor,
            // rather than later on first use.
            IntPtr dummy = this.Handle;
        }

        [ComVisible(false)]
        protected void GetOwningDocumentLocation(out string Protocol, out string HostName)
        {
            // Both outputs start empty, so a caller always gets non-null strings even when the
            // container has no location.
            Protocol = String.Empty;
            HostName = String.Empty;

            IOleContainer containerobject = null;
            // The interface is found by name, ignoring case, on the control's runtime type, and
            // GetClientSite is called on it by reflection.
            Type oleObjectType = this.GetType().GetInterface("IOleObject", true);
            Object oIOleObject = oleObjectType.InvokeMember("GetClientSite", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, this, null);
            IOleClientSite oleClientSite = oIOleObject as IOleClientSite;
            oleClientSite.GetContainer(out containerobject);

            Type htmldoc3Type = Type.GetTypeFromCLSID(new Guid("{332C4425-26CB-11D0-B483-00C04FD90119}"));
            Type urlobjType = Type.GetTypeFromCLSID(new Guid("{163BB1E0-6E00-11CF-837A-48DC04C10000}"));
            Object containerobject2 = null;
            // Only a container that is an instance of the type from the first CLSID is read; any
            // other container leaves both outputs empty.
            if (htmldoc3Type.IsInstanceOfType(containerobject))
            {
                containerobject2 = containerobject;
            }
            if (containerobject2 != null)
            {
                Object location = htmldoc3Type.InvokeMember("location", System.Reflection.BindingFlags.GetProperty, null, containerobject2, null);
                if (location != null)
                {
                    // Protocol and hostname are read from the location object through the type
                    // from the second CLSID, and each is kept only when non-null.
                    Object oProtocol = urlobjType.InvokeMember("protocol", System.Reflection.BindingFlags.GetProperty, null, location, null);
                    if (oProtocol != null)
                    {
                        Protocol = oProtocol.ToString();
                    }

                    Object oHostName = urlobjType.InvokeMember("hostname", System.Reflection.BindingFlags.GetProperty, null, location, null);
                    if (oHostName != null)
                    {
                        HostName = oHostName.ToString();
                    }
                }
            }

        }
    }
}
