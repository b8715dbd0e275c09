namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Indicate whether the LG is showing a button or a message
    /// </summary>
    public enum LearningGuideShowingAsState
    {
        /// <summary>
        /// LG not visible
        /// </summary>
        NA,
        /// <summary>
        /// LG showing as a button
        /// </summary>
        ShowingAsAButton,
        /// <summary>
        /// LG showing as a message
        /// </summary>
        ShowingAsAMessage,
        Button = ShowingAsAButton,
        Message = ShowingAsAMessage,
    }

    /// <summary>
    /// LearningGuideUi interface
    /// </summary>
    public interface ILearningGuideUi
    {
        /// <summary>
        /// Get width
        /// </summary>
        int GetWidth();

        /// <summary>
        /// Determines what the LG is showing as
        /// </summary>
        LearningGuideShowingAsState IsShowingAs();

        /// <summary>
        /// Promise to notify that we changed from button to message
        /// </summary>
        event LearningGuideChangedToMessageHandler ChangedToMessageEvent;

        /// <summary>
        /// Promise to notify that we changed from message to button
        /// </summary>
        event LearningGuideChangedToButtonHandler ChangedToButtonEvent;
    }

    /// <summary>
    /// LearningGuideChangedToButtonHandler handles the change to button
    /// </summary>
    public delegate void LearningGuideChangedToButtonHandler(object src);

    /// <summary>
    /// LearningGuideChangedToMessageHandler handles the change to message
    /// </summary>
    public delegate void LearningGuideChangedToMessageHandler(object src);
}
