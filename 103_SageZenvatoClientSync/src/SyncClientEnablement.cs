using System;
using System.Configuration;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.ClientSync
{
	/// <summary>
	/// Work with Enabling Desktop based Sync Client
	/// </summary>
	public static class SyncClientEnablement
	{
		private static readonly TimeSpan QUERY_TIMEOUT_LENGTH = new TimeSpan(24, 0, 0);

		private static DateTime lastServerQuery = DateTime.MinValue;

		private const int RETRY_SLEEP_MILLISECONDS = 500;

		private const string FORCE_ENABLEMENT_SETTING = "SyncClientEnabled";

		private const string URL_BASE_WIZARD_URI = "URL_BASE_WIZARD";

		/// <summary>
		/// Controlled rollout - we might want to control the enablement of the Sync Client UI in one place, not in each product.
		/// </summary>
		public static bool ClientWizardEnabled {
			get {
				bool isEnabled = true;
				string strValue = ConfigurationManager.AppSettings[FORCE_ENABLEMENT_SETTING];
				// A parseable AppSettings value wins outright and skips both the registry and the
				// server.
				if (string.IsNullOrWhiteSpace (strValue) || !bool.TryParse (strValue, out isEnabled)) {
					// With no usable override, the last stored mode decides; Default (0, also the
					// value when nothing is stored) counts as enabled.
					isEnabled = StoredEnablementValue != ClientSyncModeValues.WebSync;
					// The timestamp is in memory only, so each process start queries the server
					// again. A failed query leaves it unchanged, so the next read retries.
					if (lastServerQuery + QUERY_TIMEOUT_LENGTH < DateTime.UtcNow) {
						try {
							// An empty body from a 204 makes Int32.Parse throw; the stored
							// registry value then decides.
							ClientSyncModeValues modeValue = (ClientSyncModeValues)Int32.Parse (GetServerValue ("ClientSyncMode"));
							isEnabled = modeValue != ClientSyncModeValues.WebSync;
							StoredEnablementValue = modeValue;
							lastServerQuery = DateTime.UtcNow;
						} catch (Exception ex) {
							ZenvatoLogFile.Instance.Exception (LogFile.LogCategory.CategoryFatal, string.Format ("SyncClientEnablement.ClientWizardEnabled Failed - {0}", ex.Message));
						}
					}
				}

				return isEnabled;
			}
		}

		/// <summary>
		/// Remember the enablement value from the server
		/// </summary>
		private static ClientSyncModeValues StoredEnablementValue {
			get {
				using (MachineUserPreferences zenvato = new MachineUserPreferences ()) {
					// We need to store this setting in a value that will
					// exist already or be have broad enough access rights to create.
					zenvato.SetCurrentKey (RegistryRootEnum.CurrentUser, PreferenceGroup.Options, RegistryOpenMode.Read);
					return (ClientSyncModeValues)zenvato.GetValue (Preference.Option_ClientSyncMode_int, 0);
				}
			}

			set {
				using (MachineUserPreferences zenvato = new MachineUserPreferences ()) {
					// We need to store this setting in a value that will
					// exist already or be have broad enough access rights to create.
					zenvato.SetCurrentKey (RegistryRootEnum.CurrentUser, PreferenceGroup.Options, RegistryOpenMode.Write);

					zenvato.SetValue (Preference.Option_ClientSyncMode_int, (int)value);
				}
			}
		}

		private static Uri GetWizardUri ()
		{
			string wizardUrl = ConfigurationManager.AppSettings [URL_BASE_WIZARD_URI];

			if (string.IsNullOrWhiteSpace (wizardUrl)) {
				wizardUrl = "https://wizard-host.example/Wizard/";
			}

			// Without a trailing slash, appending the method name would extend the last path
			// segment instead of adding a new one.
			if (!wizardUrl.EndsWith ("/")) {
				wizardUrl += "/";
			}

			return new Uri (wizardUrl);
		}

		private static string GetServerValue (string methodName)
		{
			UriBuilder builder = new UriBuilder (GetWizardUri ());
			builder.Path += methodName;
			return GetServerValue (builder.Uri);
		}

		public static string GetServerValue (Uri MethodUri)
		{
			const int MAX_RETRIES = 5;

			bool handlingException = true;

			Exception lastException = null;

			string retValue = string.Empty;

			for (int iRetry = 0; iRetry < MAX_RETRIES && handlingException != false; iRetry++) {
				if (iRetry > 0) {
					// Backoff doubles from the base delay: 500, 1000, 2000 then 4000 ms before
					// attempts two to five, about 7.5 s of sleep at most.
					int nextRetry = Convert.ToInt32 (RETRY_SLEEP_MILLISECONDS * Math.Pow (2, iRetry - 1));
					Thread.Sleep (nextRetry);
				}

				try {
					Task<string> jsonProcess = GetServerValueAsync (MethodUri);
					// Polls in 500 ms slices and pumps the message loop between them, so a
					// UI-thread caller keeps painting while the request runs; the async
					// continuation does not need this thread.
					while (!jsonProcess.Wait (RETRY_SLEEP_MILLISECONDS)) {
						Application.DoEvents ();
					}
					// Wait throws an AggregateException for a faulted task before this check is
					// reached, so failures normally arrive in the catch as an aggregate, not as a
					// bare HttpRequestException.
					if (jsonProcess.Exception != null) {
						throw jsonProcess.Exception;
					}
					if (jsonProcess.IsCompleted) {
						retValue = jsonProcess.Result;
						handlingException = false;
						lastException = null;
					}
				} catch (Exception e) {
					// now deal with exceptions

					// we'll want to retry on request timeouts, which we'll see as an HttpRequestException
					// but not on anything else.
					if (e is HttpRequestException) {
						// keep trying
						handlingException = true;
						lastException = e;
					} else if (e is AggregateException) {
						handlingException = false;
						lastException = e;
						// the wait method wraps all exceptions in an aggregate, thus we need to
						// go through what could be several exceptions to find the actual http exception
						foreach (Exception ie in ((AggregateException)e).InnerExceptions) {
							// Once any inner exception is an HttpRequestException, the retry flag
							// stays set for this attempt.
							if (!handlingException) {
								handlingException = ie is HttpRequestException;
							}
						}
					} else {
						// not an http exception
						lastException = e;
						handlingException = false;
					}
				}
			}

			// Only the last failure is rethrown; a later success clears it, so an earlier failed
			// attempt never surfaces.
			if (lastException != null) {
				throw lastException;
			} else {
				return retValue;
			}
		}

		private static async Task<string> GetServerValueAsync (Uri MethodUri)
		{
			using (HttpClient httpClient = new HttpClient ()) {
				using (HttpResponseMessage httpResponse = await httpClient.GetAsync (MethodUri)) {
					if (httpResponse.StatusCode != System.Net.HttpStatusCode.OK) {
					    if (httpResponse.StatusCode == System.Net.HttpStatusCode.NoContent) {
							// 204 yields an empty string rather than an error, so it is not
							// retried.
							return string.Empty;
						} else {
							throw new HttpRequestException (string.Format ("got response:{0} from uri: {1}", httpResponse.StatusCode.ToString (), MethodUri.ToString ()));
						}
					}

					return await httpResponse.Content.ReadAsStringAsync ();
				}
			}
		}

		private enum ClientSyncModeValues
		{
			Default = 0,
			ClientSync = 1,
			WebSync = 2
		}
	}
}
