/*
 * Holds move and destroy events for windows, raised by subclasses through the protected On
 * methods; raising with no subscribers does nothing.
 */
namespace MelmeNex.Core
{
    public class WindowEventCallbacks
    {
        public event WindowDestroyHandler    WindowDestroyEvent;
        public event WindowMovedHandler WindowMovedEvent;

        public delegate void    WindowDestroyHandler(object sender, string Key);
        public delegate void    WindowMovedHandler(string Key, GeneralEventArgs args);


        protected virtual void OnMovedEvent(string key, GeneralEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // after the null check cannot leave a null call.
            WindowMovedHandler handler = WindowMovedEvent;
            if (handler != null)
            {
                handler(key, args);
            }
        }

        protected virtual void OnDestroyEvent(string key)
        {
            WindowDestroyHandler handler = WindowDestroyEvent;
            if (handler != null)
            {
                handler(this, key);
            }
        }
    }
}
