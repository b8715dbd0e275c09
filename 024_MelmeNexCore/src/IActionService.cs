namespace MelmeNex.Core
{
	/// <summary>
	/// Interface for ActionService.
	/// </summary>
	public interface IActionService : IDataSerializable
	{
		/// <summary>
		/// A unique identifier used to match a service to a action.
		/// </summary>
		string Classification { get; }
		
		/// <summary>
		/// Executes an action based upon the classification.
		/// </summary>
		/// <param name="sender">The component calling the ActionService.</param>
		/// <param name="dataContainer">Supporting data required to execute this action.</param>
		void ExecuteAction(object sender, ActionDataContainer dataContainer);

		/// <summary>
		/// Populates an IServiceData object related to the action to run.
		/// </summary>
		IServiceData PrepareActionData(object actionData);

        /// <summary>
        /// Occurs right before our action is ran
        /// </summary>
        event ExecuteActionDelegate PreActionExecution;

        /// <summary>
        /// Occurs after our action has ran.
        /// </summary>
        event ExecuteActionDelegate PostActionExecution;

    }
}
