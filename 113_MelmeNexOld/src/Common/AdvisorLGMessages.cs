namespace MelmeNex.Old.Common
{
    /// <summary>
    /// Names of the window messages that the learning guide and the advisor register to talk to
    /// each other and to the host (RegisterWindowMessage gives every process the same number for
    /// one name). The same names as MelmeNex.Core.AdvisorLGMessages of the newer advisor, which
    /// the old family does not reference.
    /// </summary>
    public struct AdvisorLGMessages
    {
        /// <summary>
        /// Private dispatch message of the advisor hook to the host's windows.
        /// </summary>
        public static string WM_LEARNING_GUIDE_DISPATCHER = "SageLearningSystemLearningGuide_DispatcherWinMessage001#%#%";

        /// <summary>
        /// Asks the host's notification icon window for its rectangle.
        /// </summary>
        public static string WM_GET_NOTIFICATION_ICON = "MelmeNexNofificationIconMessage#%#%";
    }
}
