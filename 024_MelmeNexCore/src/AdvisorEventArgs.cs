using System;

namespace MelmeNex.Core
{
    /// <summary>
    /// EventArgs to pass into the AdvisorManger services
    /// </summary>
    public class AdvisorEventArgs : EventArgs
    {
        /// <summary>
        /// event constructor
        /// </summary>
        /// <param name="actionDataContainer"></param>
        public AdvisorEventArgs(ActionDataContainer actionDataContainer)
        {
            this.ActionDataContainer = actionDataContainer;
        }

        /// <summary>
        /// This overload leaves ActionDataContainer null, and the other overload leaves
        /// DestinationWindowHandle as IntPtr.Zero; consumers must check whichever one they rely on.
        /// </summary>
        public AdvisorEventArgs(IntPtr destinationWindowHandle)
        {
            DestinationWindowHandle = destinationWindowHandle;
        }

        /// <summary>
        /// the windowhandle of the Privolia0 application where the message will be sent
        /// </summary>
        public  IntPtr DestinationWindowHandle { get; private set; }

        /// <summary>
        /// the data that will be used to execute the action
        /// </summary>
        public ActionDataContainer ActionDataContainer { get; set; }

        /// <summary>
        /// Set to true when the action is to be cancelled.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Flag to set fade to window on
        /// </summary>
        public bool SetFadeVisual { get; set; }
    }

}
