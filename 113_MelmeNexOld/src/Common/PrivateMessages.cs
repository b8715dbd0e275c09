namespace MelmeNex.Old.Common
{
    /// <summary>
    /// Private messages to send to the main application window.
    /// </summary>
    public enum PrivateMessages : int
    {
        /// <summary>
        /// Zero value indicates no value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Values are matched by number on the receiving side, so existing numbers must not change.
        /// </summary>
        DestroySubclass = 1,

        MultiUseWindowInfo = 2,

        HandlesAdvisorCOMInterface = 3,

        AdvisorCOMInterface = 4
    }
}
