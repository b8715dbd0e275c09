/*
 * Resolves cloud endpoints and identifiers at runtime from the app settings. GetCloudServiceEnv
 * turns the CloudServiceEnv setting into a table index, and the URL properties use that index to
 * pick from the arrays in the other half of the class. ProductID and ProviderHeader prefer a
 * non-empty setting and fall back to the constants. Any failure while reading configuration is
 * swallowed, so each property always returns a value.
 */
using System.Configuration;

namespace Sage.Zenvato.CloudServices
{
	/// <summary>
	/// Defines constants used by common cloud framework config
	/// </summary>
	public partial class CommonCloudConfig
	{
		public static string APIBaseUrl
		{
			get { return API_BASE_ADDRESS[GetCloudServiceEnv()]; }
		}

		public static string WebUIBaseUrl
		{
			get { return WEBUI_BASE_ADDRESS[GetCloudServiceEnv()]; }
		}

		internal static string APIAuthBaseUrl
		{
			// The auth URL is derived on each read, so it follows any change in the environment
			// setting.
			get { return (APIBaseUrl + API_AUTH_FOLDER); }
		}

		internal static string TokenServiceUrl
		{
			get { return TOKEN_SERVICE_ADDRESS[GetCloudServiceEnv()]; }
		}

		internal static string ProductID
		{
			get
			{
				string id = PRODUCT_ID;

				// A configuration read error leaves the default in place instead of propagating.
				try
				{
					string productIDFromConfig = ConfigurationManager.AppSettings.Get("CloudServiceProductID");
					if (!string.IsNullOrEmpty(productIDFromConfig))
					{
						id = productIDFromConfig;
					}
				}
				catch {} // never mind

				return id;
			}
		}

		internal static string ProviderHeader
		{
			get
			{
				string provider = PROVIDER_HDR;

				try
				{
					string providerFromConfig = ConfigurationManager.AppSettings.Get("CloudServiceProvider");
					if (!string.IsNullOrEmpty(providerFromConfig))
					{
						provider = providerFromConfig;
					}
				}
				catch { } // never mind		
		
				return provider;
			}
		}
		/// <summary>
		/// TryParse writes 0 when the setting is missing or not a number, so the fallback is the
		/// first, live entry. Example: "2" gives index 2 (QA), while "7" or "-1" fails the range
		/// check and also becomes 0.
		/// </summary>
		internal static int GetCloudServiceEnv()
		{
			int env = 0;

			try
			{
				int.TryParse(ConfigurationManager.AppSettings.Get("CloudServiceEnv"), out env);
			}
			catch {} // never mind

			// Only the API table length is checked, so all three tables must keep the same number
			// of entries for the other lookups to stay in range.
			if (env < 0 || env >= API_BASE_ADDRESS.Length)
				env = 0;

			return env;
		}
	}
}
