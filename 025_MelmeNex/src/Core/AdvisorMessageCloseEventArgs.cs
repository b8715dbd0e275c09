using MelmeNex.Shared;
using System.Windows.Forms;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// Carries the tracking id of the element that closed a message. MessageWasShown is not set by
    /// the constructor, so it stays false unless a caller sets it.
    /// </summary>
    public class AdvisorMessageCloseEventArgs : AdvisorEventArgs
    {
        /// <summary>
        /// Creates a new instance of the AdvisorMessageCloseEventArgs class
        /// </summary>
        /// <param name="actionDataContainer">ActionDataContainer containing the message record</param>
        /// <param name="elementCausingCloseTrackId">Tracking id of the element that triggered the close event</param>
        public AdvisorMessageCloseEventArgs(ActionDataContainer actionDataContainer, string elementCausingCloseTrackId ) : base(actionDataContainer)
        {
            ElemCausingCloseTrackingId = elementCausingCloseTrackId;
        }

        /// <summary>
        /// Gets the tracking id of the element that triggered the close event
        /// </summary>
        public string ElemCausingCloseTrackingId { get; set; }

        /// <summary>
        /// Gets whether the window was still displaying, in which case we have user interaction to process
        /// </summary>
        public bool MessageWasShown { get; set; }
    }
}
