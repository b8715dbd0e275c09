using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace MelmeNex.Core
{
    ///<summary>
    /// Class that handles queries concerning the Application Data - Query String Values
    ///</summary>
    public class ApplicationDataService : ServiceBase, IQueryService, IDataSerializable
    {
        public const string CLASSIFICATION = "ApplicationDataAction";

        /// <summary>
        /// Initialize runs from the constructor, so an overridden InitializeDictionary runs before
        /// the derived constructor body.
        /// </summary>
        protected ApplicationDataService()
        {
            Classification = CLASSIFICATION;
            TokenDictionary = new ConcurrentDictionary<string, object>();
            Initialize();
        }

        #region Singleton
        /// <summary>
        /// Created when the type is first touched, which also fills the dictionary.
        /// </summary>
        private static readonly ApplicationDataService s_instance = new ApplicationDataService();
        
        /// <summary>
        /// Gets the singleton instance of Application Data Service.
        /// </summary>
        public static ApplicationDataService Instance
        {
            get
            {
                // Instance is created in its static initializer.      
                return s_instance;
            }
        }
        #endregion

        public ConcurrentDictionary<string, object> TokenDictionary { get; private set; }
        /// <summary>
        /// Returns a copy of the keys. If another thread adds an entry between the Count read and
        /// the loop, the array index overflows.
        /// </summary>
        public string[] Tokens
        {
            get
            {
                string[] keys = new string[TokenDictionary.Count];
                int index = 0;
                foreach (KeyValuePair<string, object> kv in TokenDictionary)
                {
                    keys[index] = kv.Key;
                    index++;
                }
                return keys;

            }
        }

        #region IQueryService Members

        //Verify the existence of the token which is a data member of an ApplicationData object
        // Param queryData can contain the xml string of the object or a reference to the 
        // object.
        public virtual IServiceData PrepareQueryData(Object queryData)
        {
            ApplicationData actionData = null;

            if (queryData is string)
            {
                actionData = (ApplicationData)DeserializeActionData(queryData as string, typeof(ApplicationData));
            }
            else
            {
                actionData = queryData as ApplicationData;
            }

            // A null token passes this check; only an empty string is rejected.
            if (actionData == null || actionData.Token == String.Empty)
            {
                string errmsg = "queryData parameter should be a valid ApplicationData object";
                throw new ArgumentException(errmsg);
            }

            return actionData;
        }

        //Evaluates the value of a given token
        public virtual Object Evaluate(Object queryData, IList<Parameter> parameters)
        {
            object returnValue = null;
            ApplicationData actionData = (ApplicationData)PrepareQueryData(queryData);
            // A token that is not found returns null, not an error.
            TokenDictionary.TryGetValue(actionData.Token, out returnValue);
            return returnValue;
        }

        #endregion

        #region FieldAccessorOverrides
        /// <summary>
        /// Initialize Service
        /// </summary>
        protected virtual void Initialize()
        {
            InitializeDictionary();
        }

        /// <summary>
        /// Initializes the dictionary.
        /// Note: Override this to add a key and value.
        /// </summary>
        protected virtual void InitializeDictionary()
        {
        }

        /// <summary>
        /// Verifies the Token exists.
        /// </summary>
        /// <param name="token">Field name to verify</param>
        protected virtual bool TokenExists(string token)
        {
            return TokenDictionary.ContainsKey(token);
        }
        #endregion

        // Not used in derived Services. Only used if other assemblies
        // need to provide processes for this service.
        protected override System.IO.FileInfo[] GetAssemblyExtensions()
        {
            return null;
        }

        // Not used if GetAssemblyExtensions isn't implemented
        protected override void PostComposeExtensions()
        {
        }
    }
}
