using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.ClearScript.V8;


namespace VelriNix
{
	/// <summary>
	/// Shared handler set for the process; the rule script is compiled once, on first use of
	/// Instance, and kept for the program's life.
	/// </summary>
	public class UiStateManager
	{
        static UiStateManager m_uiStateManager;
        public static UiStateManager Instance
        {
            get
            {
                if (m_uiStateManager == null)
                {
                    // MonikerFormName and RunAsYear are read only here, so they must be set before
                    // Instance is first touched; later changes do not reload the rules.
                    m_uiStateManager = new UiStateManager(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "uistatefunctions", MonikerFormName, RunAsYear));
                }
                return m_uiStateManager;
            }
        }

        public static string MonikerFormName { get; set; }

        public static int RunAsYear { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public UiStateManager(ResourceOrigin uiStateHandlerResource)
		{
			Logger.Log("Loading UI state handlers...");
            string jsCode = JsParserBase<UiState>.ReadJsFileResource(uiStateHandlerResource);
            var parseResult = new UiStateConfigParser().ProcessJsFile(jsCode);
            m_uiStateHandlers = new JsHandlerCreator<UiStateHandler>().GenerateHandlers(jsCode, parseResult.FunctionInfos, (engine, functionName, jsInteropDecls) =>
            {
                // Each script function names its state through a "ForState" declaration. A
                // function whose state matches no parsed config is given null here, and more than
                // one matching config makes SingleOrDefault throw.
                var handlerConfig = parseResult.Configs.Where(s => s.StateName == jsInteropDecls["ForState"]).SingleOrDefault();
                if (handlerConfig == null)
                {
                    return null;
                }
                Logger.Log("Found state handler for state \"{0}\"...", handlerConfig.StateName);
                return new UiStateHandler(handlerConfig, new JsPluggableMethod(functionName, engine));
            });
            Logger.Log("UI state handlers loaded.");
		}
    
		/// <summary>
		/// Update an entity's UI state, by evaluating the all handlers against its current values.
		/// This method should be called once after a new entity is loaded, and then every time
		/// it's values are modified.
		/// </summary>
		/// <param name="entity"></param>
		public void CalculateEntityStates(Entity entity)
		{
			// Every handler for this entity name runs, whatever its trigger properties, so a
			// freshly loaded record gets all its states set at once. A true result adds the state
			// and a false one removes it, so the states always mirror the latest run.
			foreach (var handler in m_uiStateHandlers.Where(h => h.UiState.TriggerEntity == entity.EntityName).ToList())
			{
				var run = handler.Run(entity);
				if (run)
				{
                    entity.AddState(handler.UiState.StateName);
				}
				else
				{
                    entity.RemoveState(handler.UiState.StateName);
				}
			}
		}

        /// <summary>
        /// After calling this, the entity will automatically have its handlers re-evaluated
        /// any time one of its properties is changed by the client.
        /// </summary>
        /// <param name="entity"></param>
        public void SubscribeToEvents(Entity entity)
        {
            // Entities with no handlers for their name are never subscribed, so their property
            // changes cost nothing here.
            if (m_uiStateHandlers.Where(l => l.UiState.TriggerEntity == entity.EntityName).ToList().Count == 0)
            {
                return;
            }
            entity.PropertyChanged += propertyChanged;
        }

        /// <summary>
        /// In case your application uses multiple Central Data files, you need to unsubscribe
        /// all but one.
        /// </summary>
        /// <param name="entity"></param>
        public void UnsubcribeFromEvents(Entity entity)
        {
            try
            {
                // Removing a handler that was never attached is a no-op for a normal event; the
                // empty catch also swallows anything a custom remove accessor throws.
                entity.PropertyChanged -= propertyChanged;
            }
            catch{}
        }


        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void propertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only handlers for the sender's entity name that list the changed property as a
			// trigger run. A change to any other property leaves all states as they were.
			var handlers = m_uiStateHandlers.Where(h => h.UiState.TriggerEntity == ((dynamic)sender).EntityName).ToList().Where(l => l.UiState.TriggerProperties.Contains(e.PropertyName)).ToList();
			foreach (var handler in handlers)
			{
				if (handler.Run((dynamic)sender))
				{
					((dynamic)sender).AddState(handler.UiState.StateName);
				}
				else
				{
					((dynamic)sender).RemoveState(handler.UiState.StateName);
				}
			}
		}

        private List<UiStateHandler> m_uiStateHandlers;
    }
}
