/*
 * Event data for advisor notifications. It is built around either an action data container or a
 * destination window handle, and each constructor sets only its own property. Handlers can set
 * Cancel or SetFadeVisual to pass an answer back.
 */
namespace MelmeNex.Old
{
    public class AdvisorEventArgs : System.EventArgs
    {
        public AdvisorEventArgs(Interfaces.ActionDataContainer actionDataContainer)
        {
            this.ActionDataContainer = actionDataContainer;  
        }

        public AdvisorEventArgs(System.IntPtr destinationWindowHandle)
        {
            this.DestinationWindowHandle = destinationWindowHandle;
        }

        public System.IntPtr DestinationWindowHandle { get; private set; }
        public Interfaces.ActionDataContainer ActionDataContainer { get; set; }
        public bool Cancel { get; set; }
        public bool SetFadeVisual { get; set; }
    }
}
