/*
 * Relays calls to ObjectClicked, reachable through COM, to subscribers of OnWindowObjectClicked,
 * with this instance as the caller.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelmeNex.Old.InProductGuide.Ui
{
    [ComVisibleAttribute(true)]
    public class LGButtonWindowScript
    {
        public event ObjectClickedHandler OnWindowObjectClicked;

        public delegate void ObjectClickedHandler(object caller, string windowObjectName, string param);

        public void ObjectClicked(string objectName, string param)
        {
            WindowObjectClicked(objectName, param);
        }

        protected void WindowObjectClicked(string objName, string param)
        {
            // Copying the event to a local keeps a subscriber leaving between the check and the
            // call from causing a null call; with no subscribers nothing happens.
            ObjectClickedHandler handler = OnWindowObjectClicked;
            if (handler != null)
            {
                handler(this, objName, param);
            }
        }
    }
}
