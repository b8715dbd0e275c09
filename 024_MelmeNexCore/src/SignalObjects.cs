/*
 * Declares the delegate type for advisor service events, which report success to the caller
 * through an out parameter.
 */
namespace MelmeNex.Core
{
	/// <summary>
	/// Each handler must assign success; with several handlers attached, the caller sees the value
	/// set by the last one.
	/// </summary>
	public delegate void AdvisorServiceEvent(object sender, object arg, out bool success);
	
}
