using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Enum defining the possible action results statuses
    /// </summary>
    public enum ActionResult
    {
        /// <summary>
        /// NotSet is -1 so that Failed can be 0. An uninitialized ActionResult field therefore
        /// reads as Failed, not NotSet.
        /// </summary>
        NotSet = -1,
        Failed = 0,
        Passed = 1,
        DidNotRun = 2,
        NotExecuted = 3,
        ConditionNotMet = 4,
        Seen = 5,
        NotSeen = 6,
        PassedOnException = 7,
        Success = Passed
    }
}
