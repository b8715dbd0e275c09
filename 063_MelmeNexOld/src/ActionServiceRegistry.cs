using System;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old
{
    /// <summary>
    /// Action service registry.
    /// </summary>
    public class ActionServiceRegistry
    {
        /// <summary>
        /// We make this private in order to force consumers to use the singleton accessor
        /// </summary>
        private ActionServiceRegistry()
        {
            // The singleton's dictionary is unsynchronized, so concurrent Register calls are not
            // guarded.
            ActionServiceFactories = new Dictionary<string, IActionServiceFactory>();
        }

        #region Singleton

        /// <summary>
        /// The factory used to create the singleton instance.
        /// </summary>
        private static readonly ActionServiceRegistry instance = new ActionServiceRegistry();

        /// <summary>
        /// Get the ActionServiceRegistry
        /// </summary>
        public static ActionServiceRegistry Instance
        {
            get { return instance; }
        }

        #endregion

        /// <summary>
        /// Register the action service with given factory
        /// </summary>
        public void Register(string classification, IActionServiceFactory factory)
        {
            // Register builds one throwaway service through the factory only to check its type, so
            // a factory that fails or returns null makes registration fail.
            IActionService testService = factory.Create();

            // Every registered action service has to derive from ActionServiceBase; if it doesn't,
            // this throws before anything is stored.
            if (testService is ActionServiceBase == false)
            {
                var exceptionMessage = string.Format(
                    "The action service, {0}, must derive from the ActionServiceBase class",
                    testService.GetType().Name);

                throw new System.InvalidOperationException(exceptionMessage);
            }

            // The check only skips a pair that is already registered with the same key and the
            // same factory. A different factory under an existing classification still reaches
            // Add, and Add throws ArgumentException.
            if (ActionServiceFactories.Contains(new KeyValuePair<string, IActionServiceFactory>(classification, factory)) == false)
            {
                ActionServiceFactories.Add(classification, factory);
            }
        }

        /// <summary>
        /// Retrieve the factory with the given classification.
        /// </summary>
        public IActionServiceFactory Retrieve(string classification)
        {
            // A missing classification and a null classification (which makes the dictionary throw
            // ArgumentNullException) both come out as the same KeyNotFoundException.
            try
            {
                if (ActionServiceFactories.ContainsKey(classification))
                {
                    return ActionServiceFactories[classification];
                }
                string errorMessage = string.Format("Could not locate a registered service for {0}.  Please make sure the service is properly registered", classification);
                throw new KeyNotFoundException(errorMessage);
            }
            catch (ArgumentNullException)
            {
                string errorMessage = string.Format("Could not locate a registered service for {0}.  Please make sure the service is properly registered", classification);
                throw new KeyNotFoundException(errorMessage);
            }
        }

        /// <summary>
        /// Helper method to determine whether a service is registered or not.
        /// </summary>
        public bool ServiceExists(string classification)
        {
            // A null classification throws ArgumentNullException here instead of returning false.
            return ActionServiceFactories.ContainsKey(classification);
        }

        /// <summary>
        /// All the action services.
        /// </summary>
        private IDictionary<string, IActionServiceFactory> ActionServiceFactories { get; set; }
    }
}
