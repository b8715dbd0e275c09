namespace MelmeNex.Core
{
    /// <summary>
    /// This class holds the payload of a message to be window messaged between Learning Guide
    /// dll and Advisor Agent
    /// </summary>
    public struct AdvisorLGMessages
    {
        /// <summary>
        /// Holds string to window register to capture window message from Advisor Agent
        /// </summary>
        public static string WM_LEARNING_GUIDE_DISPATCHER = "SageLearningSystemLearningGuide_DispatcherWinMessage001#%#%";

        /// <summary>
        /// Holds string to window register to capture window message from Advisor Learning Guide
        /// </summary>
        public static string WM_GET_NOTIFICATION_ICON = "MelmeNexNofificationIconMessage#%#%";        
    }

}
