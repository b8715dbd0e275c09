namespace MelmeNex.Core
{
	/// <summary>
	/// Implemented by all ActionService factories. Provides a common mechanism for creating actions.
	/// </summary>
	public interface IActionServiceFactory
	{
		/// <summary>
		/// Creates an implementation of IAction.
		/// </summary>
		/// <returns>A concrete implementation of IAction.</returns>
		IActionService Create();
	}
}
