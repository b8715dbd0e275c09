namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The IActionService interface abstracts the action interface.  An action is taken after a
    /// set of tests have been satisfied.
    /// </summary>
    public interface IActionService : IDataSerializable
    {
        /// <summary>
        /// The PreActionExecution event is fired right before the execution of the action; action
        /// subscribers can get data about the action before the the action is performed.
        /// </summary>
        event ExecuteActionDelegate PreActionExecution;

        /// <summary>
        /// The PostActionExecution event is fired right after the action has been performed;
        /// for example, if an action involved the display of an item, you would pass the 
        /// dependency property of the UIElement.
        /// </summary>
        event ExecuteActionDelegate PostActionExecution;

        /// <summary>
        /// The classification for this action service; interchangeable with ActionKind
        /// </summary>
        string Classification { get; set; }

        /// <summary>
        /// The base class implements the virtual method OnExecuteAction which gives the implementation
        /// the opportunity to execute the actual action as well as fire the pre and post action events as
        /// necessary.  You should always subscribe to this method instead of the PreActionExecution and
        /// PostActionExecution events.
        /// </summary>
        /// <remarks>One should override the OnExecuteAction method when subclassing so that the pre/post
        /// events can be called appropriately.</remarks>
        void ExecuteAction(object sender, ActionDataContainer dataContainer);

        /// <summary>
        /// Called by the engine when it is shutting down; this give the action services the opportinuty
        /// to perform last-minute cleanup
        /// </summary>
        void Shutdown();

        /// <summary>
        /// The factory method used to create the action data for this action service; used to abstract the
        /// actual type of the IActionData type used so that the API surface is consistent; IAction service
        /// instances are managed by the ActionServiceRegistry and it is registered under the system
        /// managed ActionKind.
        /// </summary>
        /// <remarks>The caller can always decide to simply create a new instance of the IActionData instance if it
        /// already knows the IActionData type.</remarks>
        IActionData PrepareActionData(object actionData);
    }
}
