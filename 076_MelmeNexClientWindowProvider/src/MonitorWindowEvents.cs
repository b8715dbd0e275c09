/*
 * Gives this assembly internal entry points that pass move and destroy notifications to the
 * WindowEventCallbacks base handlers.
 */
using MelmeNex.Core;

namespace MelmeNex.ClientWindowProvider
{
    public class MonitorWindowEvents : WindowEventCallbacks
    {
        internal void OnPositionChgEvent(string key, GeneralEventArgs args)
        {
            OnMovedEvent(key, args);
        }

        internal void OnWinDestroyEvent(string key)
        {
            base.OnDestroyEvent(key);
        }
    }
}
