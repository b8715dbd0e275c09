namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The registration provider abstracts the process of registering with the top application for notification about
    /// events that are of interest.
    /// </summary>
    public interface IRegistrationProvider
    {
        /// <summary>
        /// The event fired when a new window has been created.
        /// </summary>
        event NewWindowHandler NewWindow;

        /// <summary>
        /// This event is raised when a new field for a host window is created.
        /// This base class has no idea what a field is, so this is a no-op for 
        /// the base class.
        /// </summary>
        event NewFieldHandler NewField;

        /// <summary>
        /// Event raised when the engine is about to shut down.
        /// </summary>
        event EngineShutdownHandler EngineShutdown;

        /// <summary>
        /// Access to the learning guide
        /// </summary>
        GetLearningGuideCall LearningGuideAccess { set; }
    }
}
