using System;
 
namespace MelmeNex.Core
{
	/// <summary>
	/// Allows a rule or action to signal that the Application Manager should stop the rule executor once
	/// that rule or action returns. Useful in situations where a rule or action will spawn a dialog 
	/// (e.g. action wizard) and we want our rule executor to stop so that we don't wind up having several 
	/// action wizards in play at the same time.
	/// </summary>
	[Flags]
	public enum RuleExecutionState
	{
		/// <summary>
		/// Sets state as Not set, no further action expected
		/// </summary>
		NotSet = 0x0,

		/// <summary>
		/// Indicates that the rule executor should stop
		/// </summary>
		Ok = 0x01,

		/// <summary>
		/// Indicates that the rule executor should stop and retry the rule executor when/if needed (AFTER current operations are done).
		/// This is needed because if we immediately try to restart the rule executor it will find some matching 
		/// windows, determine that none of those are new since the last evaluation of the ruleexecution and 
		/// therefore won't let that ruleexecution succeed.
		/// </summary>
		Retry = 0x02,

		Executed = 0x04,

		EvaluationFailure = 0x08,

		EvaluationCancelled = 0x10,

		ResponseAborted = 0x20,

		Stopped = 0x40,

		Failure = 0x80
	}

    /// <summary>
    /// NotSet is zero, so a default or uninitialized value reads as no signal.
    /// </summary>
    public enum SignalActionTypes
    {
        /// <summary>
        /// Sets state as Not set, no further action expected
        /// </summary>
        NotSet = 0x0,
        /// <summary>
        /// Passed and failed are separate bits, but no combination is defined here.
        /// </summary>
        ActionPassed = 0x1,
        ActionFailed = 0x2,
        Success = 0x3,
        Failure = 0x4
    }



}
