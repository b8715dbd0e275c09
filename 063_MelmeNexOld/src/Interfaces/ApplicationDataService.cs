#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using MelmeNex.Old.Utilities;

#endregion

namespace MelmeNex.Old.Interfaces
{
	/// <summary>
	/// Enables a rule to query DevEnterprise for application specific information that is dynamic at runtime, such
	/// as the version of of a product or the data access mode.
	/// </summary>
	public class ApplicationDataService : ServiceBase, IQueryService
	{
		private static readonly ApplicationDataService s_instance = new ApplicationDataService();

		/// <summary>
		/// Initialize is virtual and is called here, so a derived override runs before the derived
		/// constructor's body.
		/// </summary>
		protected ApplicationDataService()
		{
			Classification = "ApplicationDataAction";
			TokenDictionary = new Dictionary<string, object>();
			Initialize();
		}

		public static ApplicationDataService Instance
		{
			get { return s_instance; }
		}

		public Dictionary<string, object> TokenDictionary { get; private set; }

		public string[] Tokens
		{
			get 
			{
				// Holds the token keys in dictionary enumeration order. The array is empty when no
				// tokens were registered.
				string[] retVal = new string[TokenDictionary.Count];
				int i = 0;
				foreach (KeyValuePair<string, object> kvp in TokenDictionary)
				{
					retVal[i] = kvp.Key;
					i++;
				}
				return retVal;
			}
		}

		public string Classification { get; set; }

		#region IQueryService Members

		public virtual IQueryData PrepareQueryData(object queryData)
		{
			ApplicationData ad = null;
			
			if (queryData is string)
			{
				ad = (ApplicationData)DeserializeActionData(queryData as string, typeof(ApplicationData));
			}
			else
			{
				ad = queryData as ApplicationData;
			}

			// A missing object or an empty Token is rejected before any lookup is made.
			if (ad == null || ad.Token == string.Empty)
			{
				string ERROR_MSG = "queryData parameter should be a valid ApplicationData object";
				throw new ArgumentException(ERROR_MSG);
			}
            

			return ad;

		}

		/// <summary>
		/// Evaluates the SystemQueryKeyword and returns a string value.
		/// </summary>
		/// <param name="queryData">Query data whose token corresponds to the data value to retrieve</param>
		/// <returns>string value for the corresponding SystemQueryKeyword</returns>
		public virtual object Evaluate(object queryData, System.Collections.Generic.IList<Parameter> parameters)
		{
			object retVal = null;

			ApplicationData ad = (ApplicationData)PrepareQueryData(queryData);

			// An unknown token leaves retVal null, so Evaluate returns null rather than throwing.
			TokenDictionary.TryGetValue(ad.Token, out retVal);

			return retVal;
		}

		#endregion

		protected virtual void Initialize()
		{
			InitializeDictionary();
		}

		protected virtual void InitializeDictionary()
		{
		}

		protected virtual bool TokenExists(string token)
		{
			return TokenDictionary.ContainsKey(token);
		}

	}
}
