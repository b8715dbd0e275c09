using System;
using System.Collections.Generic;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Query service registry.
    /// </summary>
    public class QueryServiceRegistry
    {
        /// <summary>
        /// We make this private in order to force consumers to use the singleton accessor
        /// </summary>
        private QueryServiceRegistry()
        {
            // The singleton is created in a static initializer; the dictionary itself has no
            // locking.
            QueryServiceFactories = new Dictionary<string, IQueryServiceFactory>();
        }

        #region Singleton

        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static readonly QueryServiceRegistry instance = new QueryServiceRegistry();

        /// <summary>
        /// Get the QueryServiceRegistry
        /// </summary>
        public static QueryServiceRegistry Instance
        {
            get { return instance; }
        }

        #endregion

        /// <summary>
        /// Register the query service with given factory; replaces an existing registration
        /// </summary>
        public void Register(string classification, IQueryServiceFactory factory)
        {
            // Unlike the action registry, this one replaces an existing factory instead of
            // throwing, so the last registration wins. The factory is never invoked here, so it is
            // not checked.
            if (QueryServiceFactories.ContainsKey(classification) == false)
            {
                QueryServiceFactories.Add(classification, factory);
                return;
            }
            QueryServiceFactories[classification] = factory;
        }

        /// <summary>
        /// Retrieve the factory with the given classification.
        /// </summary>
        public IQueryServiceFactory Retrieve(string classification)
        {
            // A null classification is turned into the same KeyNotFoundException as an unknown
            // one, so callers only need to catch one exception type.
            try
            {
                if (QueryServiceFactories.ContainsKey(classification))
                {
                    return QueryServiceFactories[classification];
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
            return QueryServiceFactories.ContainsKey(classification);
        }

        /// <summary>
        /// All the query services.
        /// </summary>
        private IDictionary<string, IQueryServiceFactory> QueryServiceFactories { get; set; }
    }
}
