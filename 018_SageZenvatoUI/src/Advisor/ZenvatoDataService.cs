/*
 * Resolves named runtime tokens through the shared token dictionary of
 * AppDataServiceSharedComponents, as a single shared instance. Evaluate turns query data into
 * ApplicationData, merges caller parameters into it and passes its token and parameters to
 * GetTokenValue. GetTokenValue decides per token whether to reuse a stored value, compute and
 * store it once, or compute it on every call.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.UI.GenericAdvisor;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// This service should complement ApplicationData's predefined tokens with all the Zenvato 
    /// specific runtime data tokens defined for a given product
    /// </summary>
    public class ZenvatoDataService : MelmeNex.Old.Interfaces.ApplicationDataService
    {
        private static readonly ZenvatoDataService s_instance = new ZenvatoDataService();
        private ZenvatoDataService()
            : base()
        {
        }
        public static ZenvatoDataService Instance
        {
            get
            {
                return s_instance;
            }
        }
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// The dictionary entry picks the path: null means compute via CallTokenMethod and store
        /// the result, the DYNAMIC_RESULTS_ONLY marker means compute on each call without storing,
        /// and any other value is returned without calling the method.
        /// </summary>
        public object GetTokenValue(string token, object parameters)
        {
            object result = null;
            if (!AppDataServiceSharedComponents.Instance.SharedTokenDictionary.ContainsKey(token))
            {
                string msg = "No token exists for the the name of: " + token;
                throw new System.ArgumentException(msg);
            }
            else
            {
                if (AppDataServiceSharedComponents.Instance.SharedTokenDictionary[token] == null
                || AppDataServiceSharedComponents.Instance.SharedTokenDictionary[token] ==
                AppDataServiceSharedComponents.DYNAMIC_RESULTS_ONLY)
                {
                    result = AppDataServiceSharedComponents.Instance.CallTokenMethod(token, parameters);
                    // Only an empty entry is filled; if the method returns null the entry stays
                    // null, so the next call computes again.
                    if (AppDataServiceSharedComponents.Instance.SharedTokenDictionary[token] == null)
                    {
                        AppDataServiceSharedComponents.Instance.SharedTokenDictionary[token] = result;
                    }
                    
                }
                // For cached tokens the value is read back from the dictionary, so a freshly
                // stored result and an earlier one come back the same way; dynamic tokens keep the
                // computed result.
                if (AppDataServiceSharedComponents.Instance.SharedTokenDictionary[token] !=
                    AppDataServiceSharedComponents.DYNAMIC_RESULTS_ONLY)
                {
                    AppDataServiceSharedComponents.Instance.
                        SharedTokenDictionary.TryGetValue(token, out result);
                }
            }
            return result;
        }
        public object GetTokenValue(string token)
		{
			return GetTokenValue(token, null);
        }

        /// <summary>
        /// This delegates to the ApplicationData evaluate method 
        /// </summary>
        /// <param name="queryData">The data to retrieve the value for</param>
        /// <param name="parameters">The data is not required for the ApplicationDataService</param>
        /// <returns></returns>
        public override object Evaluate(object queryData, IList<MelmeNex.Old.Interfaces.Parameter> parameters)
        {
            MelmeNex.Old.Interfaces.ApplicationData ad = (MelmeNex.Old.Interfaces.ApplicationData)PrepareQueryData(queryData); // may thow ArgumentException
            if (parameters != null)
            {
                foreach (MelmeNex.Old.Interfaces.Parameter p in parameters)
                {
                    // Names already in the application data keep their values; a supplied
                    // parameter is only added under a new name, with name and value turned into
                    // strings.
                    if (!ad.Parameters.ContainsKey(p.Name.ToString()))
                    {
                        //if the data was provided allow it to override
                        ad.Parameters.Add(p.Name.ToString(), p.Value.ToString());
                    }
                }               
            }
            return GetTokenValue(ad.Token, ad.Parameters);
        }
    }
}
