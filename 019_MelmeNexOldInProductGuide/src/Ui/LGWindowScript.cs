/*
 * Gives script in a hosted browser page a COM-visible object whose ObjectClicked call raises
 * OnWindowObjectClicked, passing this instance, the object name and the parameter unchanged.
 */
using System.Runtime.InteropServices;

namespace MelmeNex.Old.InProductGuide.Ui
{
	[ComVisible(true)]
	public class LGWindowScript
	{
        public delegate void ObjectClickedHandler(object caller, string windowObjectName, string param);
        public event ObjectClickedHandler OnWindowObjectClicked;
		
		public void ObjectClicked(string objectName, string param)
		{
            WindowObjectClicked(objectName, param);
		}
		protected void WindowObjectClicked(string objName, string param)
		{
            ObjectClickedHandler handler = OnWindowObjectClicked;
			// With no subscribers the call does nothing.
			if(null != handler)
			{
                handler(this, objName, param);
			}
		}
	}
}
