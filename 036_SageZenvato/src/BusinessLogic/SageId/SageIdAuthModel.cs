/*
 * Base for Sage ID sign-in: it runs an OAuth2 authorisation through the SageID client library with
 * the endpoint, region, client id and scope supplied by subclasses, and keeps access and refresh
 * tokens in in-memory stores. The constructor reads the environment level from the application
 * config file and passes it to SetupClientAndScope. The public ILoginService calls block on
 * PerformOAuth2, which cancels any earlier attempt, builds a fresh OAuth client that shares this
 * instance's token stores, and returns the result. Exceptions are turned into
 * LastAuthErrorResponse and LastAuthErrorMessage. The last login email is cached in a static field
 * and stored in the current user's registry.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Sage.Zenvato.Common;
using SageID.OAuthClientLibrary;
using SageID.OAuthClientLibrary.Interfaces;
using SageID.OAuthClientLibrary.Interfaces.Exceptions;
using SageID.OAuthClientLibrary.Storage;
using Sage.Collaboration.Common;
using System.Configuration;
using System.IO;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.SageId
{
    public abstract class SageIdAuthModel: ILoginService
    {
        #region Property

        protected abstract string BaseUrl { get; }
        protected abstract string RedirectUrl { get; }
        protected abstract string Region { get; }
        protected abstract string ClientID { get; }
        protected abstract void SetupClientAndScope(SageIdConfiguration configuration);
        protected abstract string Scope { get; }
        protected abstract string ServerEnvironmentConfigurationKey { get; }
        /// <summary>
        /// This is evaluated on every access, so each read reopens the config file, and missing or
        /// unrecognised settings give Production.
        /// </summary>
        protected SageIdConfiguration SageIdEnvironment => GetConfigurationLevel(ServerEnvironmentConfigurationKey);

		/// <summary>
		/// These stores outlive each OAuth client built in PerformOAuth2, so tokens kept by one
		/// call are handed to the next until CleanUpToken clears them.
		/// </summary>
		private InMemoryOAuthAccessTokenStorage m_accessTokenStorageOverride = new InMemoryOAuthAccessTokenStorage();
		private InMemoryOAuthRefreshTokenStorage m_refreshTokenStorageOverride = new InMemoryOAuthRefreshTokenStorage();
        private IOAuthWebBrowserOverride m_WebBrowserOverride;

		/// <summary>
		/// Because the field is static, the cached login is shared by every instance and subclass
		/// in the process.
		/// </summary>
		private static string m_LastUserLogin;
		private CancellationTokenSource m_cancellationTokenSource;

        #endregion Property

        #region Constructor

        protected SageIdAuthModel(IOAuthWebBrowserOverride wb)
        {
            m_WebBrowserOverride = wb;
            // SetupClientAndScope is abstract and runs from the base constructor, before the
            // derived constructor body, so implementations can rely only on state that field
            // initialisers have already set.
            SetupClientAndScope(SageIdEnvironment);

            SetupInformation();
        }

        #endregion Constructor

        #region Public Method
        public string LastUserLogin
        {
            get
            {
                // Null means not yet read, and a missing registry value comes back as an empty
                // string, so the registry is read only once while a value is cached.
                if(m_LastUserLogin == null)
                {
                    m_LastUserLogin = GetLastUserReg();
                }
                return m_LastUserLogin;
            }
            set
            {
                // The registry is written only when the value actually changes.
                if(m_LastUserLogin != value)
                {
                    SetLastUserReg(value);
                    m_LastUserLogin = value;
                }
            }
        }

        public AuthErrorResponse LastAuthErrorResponse
        {
            get; set;
        }

		public string LastAuthErrorMessage
		{
			get; set;
		}

        private void SetLastUserReg(string userName)
        {
            using (MachineUserPreferences mup = new MachineUserPreferences())
            {
                mup.SetCurrentKey(RegistryRootEnum.Current, PreferenceGroup.Registration, RegistryOpenMode.Write);
                mup.SetValue(Preference.LastRegisteredGoogleAccount, userName);
            }
        }

        private string GetLastUserReg()
        {
            string lastRegisteredGoogleAccount = String.Empty;
            using (MachineUserPreferences mup = new MachineUserPreferences())
            {
                mup.SetCurrentKey(RegistryRootEnum.Current, PreferenceGroup.Registration, RegistryOpenMode.Read);
                lastRegisteredGoogleAccount = mup.GetValue(Preference.LastRegisteredGoogleAccount, String.Empty);
            }
            return lastRegisteredGoogleAccount;
        }

        private void SetupInformation()
        {
			string processName = Process.GetCurrentProcess().ProcessName;
		}

        private async Task<AuthorisationResult> PerformOAuth2(bool supressInteractive)
		{
            AuthorisationResult result = null;
            // Any earlier attempt that is still running is cancelled and its token source disposed
            // before a new one is created, so at most one attempt owns m_cancellationTokenSource.
            if (m_cancellationTokenSource != null)
            {
                m_cancellationTokenSource.Cancel();
                m_cancellationTokenSource.Dispose();
                m_cancellationTokenSource = null;
            }
			IOAuthEndpointResolverOverride sageIdEndpointResolver = null;
			try
			{
				sageIdEndpointResolver = new DefaultOAuthEndpointResolver(new Uri(BaseUrl), Region, new Uri(RedirectUrl));

				// EmailAddress pre-fills the last login, and supressInteractive is passed through
				// as the library's SupressUserInteraction option.
				OAuthOptions options = new OAuthOptions()
				{
					DeviceName = Process.GetCurrentProcess().ProcessName,
					EmailAddress = GetLastUserLogin(),
					ForceCAPTCHADisplay = ForceCAPTCHADisplayMode.DoNotForceDisplay,
					UserAgent = string.Format("Sage 50 US {0}", Environment.Version),
					SupressUserInteraction = supressInteractive
				};
				var oauthClient = new global::SageID.OAuthClientLibrary.OAuth(m_WebBrowserOverride, null, sageIdEndpointResolver, m_accessTokenStorageOverride, m_refreshTokenStorageOverride, null);

                m_cancellationTokenSource = new CancellationTokenSource();
                // ConfigureAwait(false) keeps the continuation off the caller's synchronization
                // context, which matters because the public methods wait on this task through
                // .Result.
                result = await oauthClient.Authorise(ClientID, Scope, options, m_cancellationTokenSource.Token).ConfigureAwait(false);
				return result;
			}
			finally
			{
                // The finally block releases the token source whether Authorise returned, threw or
                // was cancelled, and the log records only whether a result came back.
                if (m_cancellationTokenSource != null)
                {
                    m_cancellationTokenSource.Cancel();
                    m_cancellationTokenSource.Dispose();
                    m_cancellationTokenSource = null;
                }
				ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Licensing, "AuthorisationResult Success={0}.", result != null);
			}
		}

		/// <summary>
		/// Helper function for converting a secure string to string (for use in extracting the token)
		/// </summary>
		/// <param name="secureString">The secure string containing the token</param>
		/// <returns>The token as a string</returns>
		private string FromSecureString(SecureString secureString)
        {
            // A null secure string maps to null instead of throwing.
            if (secureString == null)
                return null;

            IntPtr strPtr = IntPtr.Zero;
            try
            {
                strPtr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(strPtr);
            }
            finally
            {
                // ZeroFreeGlobalAllocUnicode clears the unmanaged copy of the token before freeing
                // it.
                Marshal.ZeroFreeGlobalAllocUnicode(strPtr);
            }
        }

        private void SetupAuthErrorResponse(Exception ex)
        {
            AuthErrorResponse lastResponse = AuthErrorResponse.Other_Error;
            string msg = ex.Message;

            // Callers reach this through Task.Result, which wraps failures in an
            // AggregateException, so the library's own exception is expected as the inner
            // exception.
            if (ex.InnerException != null)
            {
                if (ex.InnerException is OAuthSageIDWebException)
                {
                    var exception = ex.InnerException as OAuthSageIDWebException;

                    // Only two error descriptions get a specific response, and any other stays
                    // Other_Error, but the description is always appended: for
                    // user_denied_authorisation the message "Failed" becomes "Failed
                    // (user_denied_authorisation)".
                    switch (exception.ErrorDescription)
                    {
                        case "user_authentication_failed":
                            lastResponse = AuthErrorResponse.User_Authentication_Failed;
                            break;
                        case "user_denied_authorisation":
                            lastResponse = AuthErrorResponse.User_Denied_Authorisation;
                            break;
                    }
                    msg += " " + string.Format("({0})", exception.ErrorDescription);
                }
                else if (ex.InnerException is OAuthCancelledException)
                {
                    lastResponse = AuthErrorResponse.User_Cancelled;
                }
            }
            LastAuthErrorResponse = lastResponse;
            LastAuthErrorMessage = msg;

            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Licensing, msg);
        }

        private Configuration GetAppConfiguration()
        {
            Configuration configuration = null;
            ExeConfigurationFileMap exeConfigMap = new ExeConfigurationFileMap();
            try
            {
                // The config file is looked up under the program path, and if it is absent the
                // method returns null so that callers fall back to their defaults.
                exeConfigMap.ExeConfigFilename = Path.Combine(ZenvatoPaths.ProgramPath, ZenvatoPaths.ZenvatoAppConfig);
                configuration = ConfigurationManager.OpenMappedExeConfiguration(exeConfigMap, ConfigurationUserLevel.None);
            }
            catch (System.IO.FileNotFoundException)
            {
                //  exeConfigMap.ExeConfigFilename doesn't exist
            }
            return configuration;
        }

        private SageIdConfiguration GetConfigurationLevel(string key)
        {
            SageIdConfiguration sageIdLevelConfig = SageIdConfiguration.Production;
            Configuration appConfig = GetAppConfiguration();
            if (appConfig != null)
            {
                var settings = appConfig.AppSettings;
                if (settings != null)
                {
                    var env = settings.Settings[key];
                    if (env != null && !string.IsNullOrEmpty(env.Value))
                    {
                        // A setting of "1" selects Staging and "2" selects Development, while
                        // anything else, including a missing key or an empty value, stays
                        // Production.
                        if(env.Value.Equals("1"))
                        {
                            sageIdLevelConfig = SageIdConfiguration.Staging;
                        }
                        else if(env.Value.Equals("2"))
                        {
                            sageIdLevelConfig = SageIdConfiguration.Development;
                        }
                    }
                }
            }
            return sageIdLevelConfig;
        }
        #endregion Private Method

        #region ILoginService Method

        public bool StartOAuthAttempt()
        {
            // This starts an attempt with promptUser set to true, so user interaction is not
            // suppressed.
            return IsUserAuthenticated(true);
        }

		public bool UnableToConnectDueToConnectivityIssues()
		{
			return LastAuthErrorResponse == AuthErrorResponse.Communications_Error;
		}

		public string GetAccessToken(bool promptUser)
		{
			try
			{
                bool supressInteractive = !promptUser;
                // The call blocks until authorisation finishes, and on failure the error is
                // recorded and null is returned, so callers read LastAuthErrorResponse for the
                // reason.
                AuthorisationResult result = PerformOAuth2(supressInteractive).Result;
                
                if (result != null)
				{
					return FromSecureString(result.AccessToken.RAWToken);
				}
			}
			catch (Exception ex)
			{
				SetupAuthErrorResponse(ex);
			}
            return null;
		}

        public void CleanUpToken()
        {
            try
            {
                // Clearing both stores drops the tokens kept between attempts, and any error is
                // logged rather than rethrown.
                if (m_accessTokenStorageOverride != null)
                {
                    m_accessTokenStorageOverride.Clear();
                }

                if (m_refreshTokenStorageOverride != null)
                {
                    m_refreshTokenStorageOverride.Clear();
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Licensing, ex.Message);
            }
        }

        public void DisposeOAuthClient()
        {
            CleanUpToken();
        }

        /// <summary>
        /// Returns true when authorisation produced a result, while an exception is recorded
        /// through SetupAuthErrorResponse and gives false.
        /// </summary>
        public bool IsUserAuthenticated(bool promptUser, string loginHintEmail = null)
		{
			try
			{
                bool supressInteractive = !promptUser;
                AuthorisationResult result = PerformOAuth2(supressInteractive).Result;

                return result != null;

            }
            catch (Exception ex)
			{
				SetupAuthErrorResponse(ex);
			}
            return false;
		}

		public string GetLastUserLogin()
		{
            return LastUserLogin;
		}

		public void SetLastUserLogin(string lastUser)
		{
			LastUserLogin = lastUser;
		}
		#endregion ILoginService Method
	}
}
