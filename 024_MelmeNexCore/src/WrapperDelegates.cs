namespace MelmeNex.Core
{
	/// <summary>
	/// delegate type needed for ActionExecuted event.
	/// </summary>
	public delegate void ActionExecutedHandler (object sender, ActionExecutedEventArgs args);
	
	/// <summary>
	/// Delegate for the action execution events
	/// </summary>
	public delegate void ExecuteActionDelegate(object sender, ActionDataContainer dataContainer);

	/// <summary>
	/// Broadcast delegate
	/// </summary>
	public delegate void BroadcastActionHandler(object sender);

	/// <summary>
	/// Raised when the engine is not ready
	/// </summary>
	public delegate void EngineNotReadyHandler(object sender, EngineEventArgs e);

	/// <summary>
	/// Raised when the engine is ready
	/// </summary>
	public delegate void EngineReadyHandler(object sender, EngineEventArgs e);
}
