/*
 * Adds two things to the advisor event data: the tracking id, taken from the element id argument,
 * and a flag for whether the message was shown.
 */
namespace MelmeNex.Old
{
    public class AdvisorMessageCloseEventArgs : AdvisorEventArgs
    {
        public AdvisorMessageCloseEventArgs(Interfaces.ActionDataContainer actionDataContainer, string elementId): 
            base(actionDataContainer)
        {
            this.TrackingId = elementId;
        }

        public string TrackingId { get; set; }
        public bool MessageWasShown { get; set; }
    }
}
