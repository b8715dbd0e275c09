namespace MelmeNex.Core
{
	public abstract class ActionServiceBase : ServiceBase, IActionService
	{
        #region Events

        public event ExecuteActionDelegate PreActionExecution;
        public event ExecuteActionDelegate PostActionExecution;

        #endregion

		#region Abstract Methods

		/// <summary>
		/// This populates an IServiceData object that is related to 
		/// the action to run. The IServiceData object is intentionally 
		/// vague to allow flexibility in what consumers use as the common data type.
		/// </summary>
		public abstract IServiceData PrepareActionData(object actionData);

		#endregion

		#region Virtual Methods

        /// <summary>
        /// Derived classes should override this method to handle the running of the action.
        /// </summary>
        /// <param name="sender">The component that is calling the ServiceBase.</param>
        /// <param name="dataContainer">The data container that has been initialized with the relevant data container.</param>
        protected abstract void ExecuteActionInternal(object sender, ActionDataContainer dataContainer);

        /// <summary>
        /// Occurs right before the action is ran
        /// </summary>
        protected virtual void OnPreActionExecution(ActionDataContainer adc)
        {
            // Local copy guards against the event becoming null between the check and the call.
            ExecuteActionDelegate handler = PreActionExecution;
            if (handler != null)
                handler(this, adc);
        }

        /// <summary>
        /// Occurs after the action has run.
        /// </summary>
        protected virtual void OnPostActionExecution(ActionDataContainer adc)
        {
            // Same local-copy pattern as the pre-execution event.
            ExecuteActionDelegate handler = PostActionExecution;
            if (handler != null)
                handler(this, adc);
        }

        /// <summary>
        /// Calls ExecuteActionInternal.
        /// </summary>
        /// <param name="sender">The component calling the ServiceBase.</param>
        /// <param name="dataContainer">The data container that has been initialized with the relevant data container.</param>
        public virtual void ExecuteAction(object sender, ActionDataContainer dataContainer)
        {
            // Order is fixed: pre-event, the action, post-event, then the container's own
            // notification. If the action throws, neither the post-event nor OnActionExecuted
            // runs.
            OnPreActionExecution(dataContainer);
            ExecuteActionInternal(sender, dataContainer);
            OnPostActionExecution(dataContainer);

            // Raised after both events, so container listeners see the state left by
            // post-execution handlers.
            dataContainer.OnActionExecuted();

        }

		#endregion
		
	}
}
