namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the signal action types
    /// </summary>
    public enum SignalActionTypes
    {
        /// <summary>
        /// NotSet (0) is the default, so an uninitialized field reads as "no signal".
        /// </summary>
        NotSet = 0,
        ActionPassed = 1,
        ActionFailed = 2
    }
}
