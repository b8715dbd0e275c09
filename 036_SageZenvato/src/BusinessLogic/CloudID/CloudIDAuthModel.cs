/*
 * Obtains, caches and clears Cloud ID OAuth tokens for a desktop login, with derived classes
 * supplying the domain, client ID, scope, audience and the app-settings key that picks the
 * environment. Token requests go through GetAuthorisationResult, which reuses the cached result
 * until it is within five minutes of expiry and otherwise runs PerformAuth on a separate STA
 * thread with its own dispatcher while the caller blocks. Failures are classified by
 * SetupAuthErrorResponse into LastAuthErrorResponse, which the Is... predicates read. After a
 * successful login the user's email and name are taken from the ID token or the user-info call and
 * kept in static fields backed by a LocalMachine registry preference, so they are shared by all
 * instances. PerformAuth and PerformSignOut share one cancellation source field, created at their
 * start and cancelled and disposed in their finally blocks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Newtonsoft.Json;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Collections.Generic;
using System.Configuration;
using Sage.CloudID.OAuthClient.WinForms;
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Exceptions;
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CloudID
{
    /// <summary>
    /// Abstract base implementing ILoginService. The constructor calls SetupClientAndScope with the
    /// environment read from config, so a concrete class must be able to answer
    /// ServerEnvironmentConfigurationKey before its own constructor body runs.
    /// </summary>
    public abstract class CloudIDAuthModel : ILoginService
    {
        /// <summary>
        /// Chosen by GetConfigurationLevel from the app-settings value. Exactly "1", "2" or "3"
        /// select Staging, Development or Custom. Any other value, a missing key or a missing
        /// config file gives Production.
        /// </summary>
        public enum CloudIdConfiguration
        {
            Production = 0,   // Default = Value not found from config; Production
            Staging = 1,      // Pre-Production
            Development = 2, 
            Custom = 3
        }

        #region Constants

        /// <summary>
        /// TimeSpan(0,5,0) is hours, minutes, seconds. Example: a cached token with 4 minutes left
        /// is below this margin and forces a new auth, while one with 6 minutes left is reused.
        /// </summary>
        private static readonly TimeSpan TOKEN_EXPIRY_EPSILON = new TimeSpan(0, 5, 0);  // Always error on the side of caution and reauthenticate if within 5 minutes of the token expiring on client side.

        #endregion

        #region Member variables

        /// <summary>
        /// These static caches are shared by every instance. An empty value falls back to a
        /// registry read on each get, and the private setters write the registry only when the
        /// value changes.
        /// </summary>
        private static string s_lastUserEmail = null;
        private static string s_lastUserName = null;

        /// <summary>
        /// Shared by PerformAuth and PerformSignOut. Each creates a fresh source at its start, and
        /// its finally block cancels, disposes and nulls it, so the field is null again once either
        /// call finishes.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// SetupAuthErrorResponse produces User_Cancelled, User_Authentication_Failed,
        /// User_Denied_Authorisation, Service_Unavailable and Other_Error. GetAuthorisationResult
        /// resets the value to No_Error before each attempt.
        /// </summary>
        public enum AuthErrorResponse
        {
            No_Error = 0,
            User_Cancelled = 1,
            User_Authentication_Failed,
            User_Denied_Authorisation,
            User_Not_Entitled,
            Communications_Error,
            Service_Unavailable,
            Other_Error
        }

        #endregion

        #region Abstraction

        /// <summary>
        /// Names the app-settings key read by GetConfigurationLevel. It is evaluated from the base
        /// constructor, so it must not depend on state set in a derived constructor.
        /// </summary>
        protected abstract string ServerEnvironmentConfigurationKey { get; }

        protected abstract string Scope { get; }

        protected abstract string Audience { get; }

        protected abstract string ClientID { get; }

        protected abstract string Domain { get; }

        /// <summary>
        /// Called once from the base constructor with the configured environment. An override runs
        /// before its own class's constructor body, so only the derived class's field initializers
        /// have run at that point.
        /// </summary>
        protected abstract void SetupClientAndScope(CloudIdConfiguration configuration);

        #endregion

        #region State

        /// <summary>
        /// Holds the result of the last successful PerformAuth. GetAuthorisationResult reuses it
        /// while its token has at least the expiry margin left. CleanUpToken clears it, and a
        /// failed auth replaces it with null.
        /// </summary>
        private AuthorisationResult LastAuthorisationResult { get; set; } = null;


        /// <summary>
        /// Set to true when ExtractLastUserLoginEmail finds an email in a profile claim of the ID
        /// token. IsInitialToken reports it, and CleanUpToken or an exception escaping PerformAuth
        /// resets it.
        /// </summary>
        private bool IsLastAuthorisationInitialResult { get; set; } = false;


        /// <summary>
        /// These stores are handed to each OAuth client, so overriding them changes where
        /// PerformAuth and PerformSignOut read and write tokens. CleanUpToken and the default
        /// DoClear helpers act on the TokenStorage stores directly.
        /// </summary>
        protected virtual Sage.CloudID.OAuthClient.Storage.IOAuthAccessTokenStorageOverride OAuthAccessToken => TokenStorage.AccessTokenStorage;

        protected virtual Sage.CloudID.OAuthClient.Storage.IOAuthRefreshTokenStorageOverride OAuthRefreshToken => TokenStorage.RefreshTokenStorage;


        /// <summary>
        /// Recomputed on every access: each read reopens and parses the app config file through
        /// GetConfigurationLevel.
        /// </summary>
        protected CloudIdConfiguration CloudIdEnvironment => GetConfigurationLevel(ServerEnvironmentConfigurationKey);

        /// <summary>
        /// When false, PerformAuth skips capturing the user's email and name after a successful
        /// login.
        /// </summary>
        protected virtual bool IsUserLogin => true;

        #endregion

        #region Setup
        protected CloudIDAuthModel()
        {
            SetupClientAndScope(CloudIdEnvironment);
        }

        /// <summary>
        /// Builds the options for AuthoriseAsync. ForceUserInteraction is always false here, and
        /// SupressUserInteraction follows the caller. The storage partition is the lowercased
        /// TokenStorageLocation, the same string, apart from trimming, that the DoClear helpers
        /// pass to Clear.
        /// </summary>
        protected virtual OAuthOptions CalculateOptionsParameter(bool supressInteractive, string loginHintEmail = null)
        {
            return new OAuthOptions
                {
                    DeviceName = "Welvivio",
                    ForceUserInteraction = false,
                    SupressUserInteraction = supressInteractive,
                    StoragePartition = TokenStorage.TokenStorageLocation.ToLower(),
                    LoginHint = loginHintEmail
                };
        }

        #endregion

        #region Domain

        public string CloudIDDomain => Domain;

        #endregion

        #region Last Users
        // LastUserLogin 
        //
        // Public Static Property, that returns the most recent value of the last email that was used to login.
        //
        public static string LastUserLogin
        {
            // Reads the registry only while the cache is null or empty and
            // ShouldLoadLastUserFromRegistry allows it. An empty registry value leaves the cache
            // empty, so the read repeats on the next get.
            get
            {
                if (string.IsNullOrEmpty(s_lastUserEmail) && ShouldLoadLastUserFromRegistry())
                {
                    s_lastUserEmail = GetMachinePref(Preference.LastUserEmail);
                }
                return s_lastUserEmail;
            }
            // Writes through to the LocalMachine registry preference before updating the cache,
            // and skips both when the value is unchanged.
            private set
            {
                if (s_lastUserEmail != value)
                {
                    SetMachinePref(Preference.LastUserEmail, value);
                    s_lastUserEmail = value;
                }
            }
        }

        /// <summary>
        /// Instance wrapper so callers holding the model, such as CloudIdAuthClient, can read the
        /// static value.
        /// </summary>
        public string GetLastUserLogin()
        {
            return LastUserLogin;
        }
        // LastUserName 
        //
        // Public Static Property, that returns the most recent value of the last user name that was last logged in to an SBD application.
        //

        public static string LastUserName
        {
            // Follows the same lazy-load and write-through rules as LastUserLogin, but for the
            // name preference.
            get
            {
                if (string.IsNullOrEmpty(s_lastUserName) && ShouldLoadLastUserFromRegistry())
                {
                    s_lastUserName = GetMachinePref(Preference.LastUserName);
                }
                return s_lastUserName;
            }
            private set
            {
                if (s_lastUserName != value)
                {
                    SetMachinePref(Preference.LastUserName, value);
                    s_lastUserName = value;
                }
            }
        }
        #endregion

        #region Error Handling & States

        /// <summary>
        /// Reset to No_Error at the start of each GetAuthorisationResult. The predicates below
        /// therefore describe only the most recent token request, including the silent ones made by
        /// IsInitialToken and GetAccessToken(false).
        /// </summary>
        public AuthErrorResponse LastAuthErrorResponse { get; private set; } = AuthErrorResponse.No_Error;

        /// <summary>
        /// Requests a token with interactive sign-in allowed. Returns true when a result was
        /// obtained, whether cached or new.
        /// </summary>
        public bool StartOAuthAttempt()
        {
            return IsUserAuthenticated(true);
        }

        /// <summary>
        /// This is async void, so callers regain control at the first await and cannot observe
        /// completion or exceptions; every failure is caught and logged here. Logout runs through
        /// the library using a 1024 by 768 sign-in browser window.
        /// </summary>
        public async void PerformSignOut()
        {
            try
            {
                IOAuth oAuthClient = new OAuth(null, OAuthAccessToken, OAuthRefreshToken);
                var factory = new Auth0WinFormsClientFactory(Domain, ClientID, Scope, new SignInWebBrowser("Sign in with Sage ID", 1024, 768));
                _cancellationTokenSource = new CancellationTokenSource();

                // logout 
                await oAuthClient.LogoutAsync(factory, cancellationToken: _cancellationTokenSource.Token);

                // As we are disconnecting, let's remove all saved tokens.
                DoClearStoredAccessTokens();
                DoClearStoredRefreshTokens();

                // As we are executing sign out operation, we should clear the state browser cookies to allow to login again as different user
                NativeMethods.EndBrowserSession();
            }
            catch (OAuthCloudIDWebException cloudIdWebFlowException)
            {
                // Reaching any catch means LogoutAsync or a later step threw. In that case the
                // remaining token clears and the browser-session end did not run.
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Cloud ID Error [{0}]: {1}", cloudIdWebFlowException.Error, cloudIdWebFlowException.Message));
            }
            catch (OAuthException exMsg)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Error [{0}]: {1}", exMsg.GetType().Name, exMsg.Message));
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Error {0}", ex.Message));
            }
            finally
            {
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
            }
        }
        #endregion

        #region Authentication

        /// <summary>
        /// Returns the raw access token from the cached or newly obtained result, copied out of its
        /// SecureString, or null when no result could be obtained. Passing false for promptUser
        /// makes the attempt silent.
        /// </summary>
        public string GetAccessToken(bool promptUser)
        {
            string BearerToken = null;
            AuthorisationResult authResult = GetAuthorisationResult(promptUser);

            if (authResult != null)
            {
                BearerToken = CloudIDAuthModel.FromSecureString(authResult.AccessToken.RawToken);
            }

            return BearerToken;
        }

        /// <summary>
        /// Same as the overload above, but also passes loginHintEmail into the login options.
        /// </summary>
        public string GetAccessToken(bool promptUser, string loginHintEmail)
        {
            string BearerToken = null;
            AuthorisationResult authResult = GetAuthorisationResult(promptUser, loginHintEmail);

            if (authResult != null)
            {
                BearerToken = CloudIDAuthModel.FromSecureString(authResult.AccessToken.RawToken);
            }

            return BearerToken;
        }

        /// <summary>
        /// Reading this makes a silent token request when the cache is stale, which also resets
        /// LastAuthErrorResponse. It is true only when a result exists, its token has more than the
        /// five-minute margin left, and the last login found an email in the ID token's profile
        /// claim.
        /// </summary>
        public bool IsInitialToken
        {
            get
            {
                var authResp = GetAuthorisationResult(false);

                return authResp != null
                    && authResp.AccessToken.Expiry.ExpiresIn > TOKEN_EXPIRY_EPSILON
                    && IsLastAuthorisationInitialResult;
            }
        }

        /// <summary>
        /// Returns true at once for a cached, unexpired result without contacting the service.
        /// </summary>
        public bool IsUserAuthenticated(bool promptUser, string loginHintEmail = null)
        {
            return GetAuthorisationResult(promptUser, loginHintEmail) != null;
        }

        /// <summary>
        /// Drops the cached result and clears in-memory access tokens for this client, scope and
        /// audience with a null partition. Unless accessOnly is set, it also clears every refresh
        /// token for the client and ends the browser session. Exceptions are logged rather than
        /// rethrown, so a clear can be left partly done.
        /// </summary>
        public virtual void CleanUpToken(bool accessOnly = false)
        {
            try
            {
                LastAuthorisationResult = null;
                IsLastAuthorisationInitialResult = false;

                if (OAuthAccessToken != null)
                {
                    TokenStorage.AccessTokenStorage.Clear(ClientID, Scope, Audience, null);
                }

                if (!accessOnly)
                {
                    if (TokenStorage.RefreshTokenStorage != null)
                    {
                        TokenStorage.RefreshTokenStorage.ClearAll(ClientID);
                    }

                    NativeMethods.EndBrowserSession();
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.RegistryCache, ex.Message);
            }
        }

        public bool IsUserAuthenticationFailed()
        {
            return LastAuthErrorResponse == AuthErrorResponse.User_Authentication_Failed;
        }

        public bool UnableToConnectDueToConnectivityIssues()
        {
            return LastAuthErrorResponse == AuthErrorResponse.Communications_Error;
        }

        public bool IsServiceUnavailable()
        {
            return LastAuthErrorResponse == AuthErrorResponse.Service_Unavailable;
        }

        public bool IsUnexpectedError()
        {
            return LastAuthErrorResponse == AuthErrorResponse.Other_Error;
        }

        #endregion

        public bool IsProduction => CloudIdEnvironment == CloudIdConfiguration.Production;

        public virtual void InitSharedRefreshTokenStorage()
        {
        }

        #region Cloud ID Configuration

        /// <summary>
        /// Defaults to Production and moves off it only on an exact, case-sensitive match. Example:
        /// " 1" or "01" stays Production, because Equals does no trimming or parsing.
        /// </summary>
        private CloudIdConfiguration GetConfigurationLevel(string key)
        {
            CloudIdConfiguration configLevel = CloudIdConfiguration.Production;

            var configurationFile = GetAppConfiguration();
            if (configurationFile != null)
            {
                var appSection = configurationFile.AppSettings;
                if (appSection != null)
                {
                    var setting = appSection.Settings[key];

                    if (setting != null && !string.IsNullOrEmpty(setting.Value))
                    {
                        if (setting.Value.Equals("1"))
                        {
                            configLevel = CloudIdConfiguration.Staging;
                        }
                        else if (setting.Value.Equals("2"))
                        {
                            configLevel = CloudIdConfiguration.Development;
                        }
                        else if (setting.Value.Equals("3"))
                        {
                            configLevel = CloudIdConfiguration.Custom;
                        }
                    }
                }
            }

            return configLevel;
        }

        /// <summary>
        /// Opens the config file at ProgramPath combined with ZenvatoAppConfig. Only
        /// FileNotFoundException is swallowed, returning null, which GetConfigurationLevel turns
        /// into Production; other configuration errors reach the caller.
        /// </summary>
        private Configuration GetAppConfiguration()
        {
            Configuration appConfig = null;
            ExeConfigurationFileMap executeConfiguration = new ExeConfigurationFileMap();
            try
            {
                executeConfiguration.ExeConfigFilename = Path.Combine(ZenvatoPaths.ProgramPath, ZenvatoPaths.ZenvatoAppConfig);
                appConfig = ConfigurationManager.OpenMappedExeConfiguration(executeConfiguration, ConfigurationUserLevel.None);
            }
            catch (FileNotFoundException)
            {
            }

            return appConfig;
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Acts only when client ID, scope and audience are all non-blank. The values are trimmed,
        /// and the partition is the lowercased TokenStorageLocation, or empty if null, which
        /// matches the partition set in CalculateOptionsParameter.
        /// </summary>
        protected virtual void DoClearStoredAccessTokens()
        {
            if (!string.IsNullOrWhiteSpace(ClientID) && !string.IsNullOrWhiteSpace(Scope) && !string.IsNullOrWhiteSpace(Audience))
            {
                TokenStorage.AccessTokenStorage.Clear(ClientID.Trim(), Scope.Trim(), Audience.Trim(), (TokenStorage.TokenStorageLocation ?? string.Empty).Trim().ToLower());
            }
        }

        /// <summary>
        /// Uses the same guard and key shape as DoClearStoredAccessTokens, applied to the refresh
        /// store. It is called from PerformSignOut but not from GetAuthorisationResult, so refresh
        /// tokens stay stored across re-authentication.
        /// </summary>
        protected virtual void DoClearStoredRefreshTokens()
        {
            if (!string.IsNullOrWhiteSpace(ClientID) && !string.IsNullOrWhiteSpace(Scope) && !string.IsNullOrWhiteSpace(Audience))
            {
                TokenStorage.RefreshTokenStorage.Clear(ClientID.Trim(), Scope.Trim(), Audience.Trim(), (TokenStorage.TokenStorageLocation ?? string.Empty).Trim().ToLower());
            }
        }

        /// <summary>
        /// Every public token query runs through here. Example: a cached token with 10 minutes left
        /// is returned directly. With 3 minutes left, or with no cache, the in-memory access tokens
        /// are cleared and PerformAuth runs, silently when promptUser is false. A null from
        /// PerformAuth replaces the cache, so the next call tries again.
        /// </summary>
        private AuthorisationResult GetAuthorisationResult(bool promptUser, string loginHintEmail = null)
        {
            bool reAuthenticate = true;
            LastAuthErrorResponse = AuthErrorResponse.No_Error;

            if (LastAuthorisationResult != null)
            {
                reAuthenticate = (LastAuthorisationResult.AccessToken.Expiry.ExpiresIn < TOKEN_EXPIRY_EPSILON);
            }

            if (reAuthenticate)
            {
                // this is the first time requesting auth token so we want to check the underlying data storage mechanism irrespective of whether
                // we have requested authentication before during this user session.
                DoClearStoredAccessTokens();
                try
                {
                    LastAuthorisationResult = PerformAuth(!promptUser, loginHintEmail);
                }
                catch (Exception ex)
                {
                    // An exception that escapes PerformAuth clears the cache and the initial-login
                    // flag and is classified for the predicates.
                    LastAuthorisationResult = null;
                    IsLastAuthorisationInitialResult = false;
                    SetupAuthErrorResponse(ex);
                }
            }
            return LastAuthorisationResult;
        }

        /// <summary>
        /// Copies the SecureString into an unmanaged Unicode buffer, builds a managed string from
        /// it, then zeroes and frees the buffer in finally. The returned string is an ordinary
        /// managed string. A null input gives a null output.
        /// </summary>
        public static string FromSecureString(SecureString secureString)
        {
            if (secureString == null)
            {
                return null;
            }

            IntPtr bstr = IntPtr.Zero;
            try
            {
                bstr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(bstr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(bstr);
            }
        }

        /// <summary>
        /// Classifies by the inner exception when there is one. Example: an inner OAuthWebException
        /// with message user_denied_authorisation gives User_Denied_Authorisation, and the log
        /// shows the outer message followed by that code in parentheses. An inner message
        /// containing Bad Gateway gives Service_Unavailable, and any other inner exception gives
        /// Other_Error.
        /// </summary>
        private void SetupAuthErrorResponse(Exception ex)
        {
            AuthErrorResponse responseCode = AuthErrorResponse.Other_Error;
            string messageStr = ex.Message;

            if (ex.InnerException != null)
            {
                if (ex.InnerException is OAuthWebException clientException)
                {
                    switch (clientException.Message)
                    {
                        case "user_authentication_failed":
                            responseCode = AuthErrorResponse.User_Authentication_Failed;
                            break;
                        case "user_denied_authorisation":
                            responseCode = AuthErrorResponse.User_Denied_Authorisation;
                            break;
                    }
                    messageStr = messageStr + " " + string.Format("({0})", clientException.Message);
                }
                else if (ex.InnerException is OAuthCancelledException)
                {
                    responseCode = AuthErrorResponse.User_Cancelled;
                }
                else if ((ex.InnerException.Message.Contains("Error loading discovery document: Error connecting to http") && ex.InnerException.Message.Contains("An error occurred while sending the request"))
                    || ex.InnerException.Message.Contains("Bad Gateway") || ex.InnerException.Message.Contains("Service Unavailable")
                    || ex.InnerException.Message.Contains("Gateway Timeout") || ex.InnerException.Message.Contains("Internal Server Error"))
                {
                    responseCode = AuthErrorResponse.Service_Unavailable;
                }

                LastAuthErrorResponse = responseCode;
            }
            else if (ex is OAuthCloudIDWebException || ex is OAuthException)
            {
                // Without an inner exception, only the OAuth exception types set Other_Error; any
                // other exception leaves the value unchanged.
                LastAuthErrorResponse = AuthErrorResponse.Other_Error;
            }

            // The message is logged in every case, under the RegistryCache category.
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.RegistryCache, messageStr);
        }

        /// <summary>
        /// Runs AuthoriseAsync on a new STA thread whose dispatcher loop hosts the async
        /// continuation, while the calling thread blocks on the TaskCompletionSource. The lambda's
        /// finally sets the result whether or not the call throws, so a failure inside yields null
        /// instead of leaving the caller waiting.
        /// </summary>
        private AuthorisationResult PerformAuth(bool supressInteractive, string loginHintEmail = null)
        {
            AuthorisationResult result = null;
            try
            {
                IOAuth oAuthClient = new OAuth(null, OAuthAccessToken, OAuthRefreshToken);
                Auth0WinFormsClientFactory factory;
                // A silent login gets a factory without a browser. An interactive login first
                // raises the display event and then uses the browser held in
                // DisplayCloudIDEventArgs.CloudIDBrowser.
                if (supressInteractive)
                {
                    factory = new Auth0WinFormsClientFactory(Domain, ClientID, Scope);
                }
                else
                {
                    DisplayCloudIDEventArgs args = new DisplayCloudIDEventArgs();
                    CloudIDDetails.OnDisplayCloudID(this, args);
                    factory = new Auth0WinFormsClientFactory(Domain, ClientID, Scope, DisplayCloudIDEventArgs.CloudIDBrowser);
                }

                _cancellationTokenSource = new CancellationTokenSource();

                // To avoid threading deadlock userInteraction needs to be run within a different thread.
                TaskCompletionSource<AuthorisationResult> tcs = new TaskCompletionSource<AuthorisationResult>();
                // Captured by the lambda. It is written on the worker thread before SetResult and
                // read on this thread only after tcs.Task.Result returns.
                AuthorisationResult loginResult = null;
                Thread thread = new Thread(() =>
                {
                    var currentDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                    currentDispatcher.InvokeAsync(async () =>
                    {
                        try
                        {
                            var userInteraction = await oAuthClient.AuthoriseAsync(factory, Audience, CalculateOptionsParameter(supressInteractive, loginHintEmail), _cancellationTokenSource.Token);
                            loginResult = userInteraction;
                        }
                        catch (OAuthCancelledException cancelledEx)
                        {
                            // Cancellation is logged but not classified, so LastAuthErrorResponse
                            // stays No_Error and callers see only a null result.
                            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Authorisation Cancelled: By User = {0}", cancelledEx.ToString()));
                        }
                        catch (OAuthCloudIDWebException cloudIDEx)
                        {
                            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Cloud ID Error [{0}]: {1}", cloudIDEx.Error, cloudIDEx.ToString()));
                            SetupAuthErrorResponse(cloudIDEx);
                        }
                        catch (OAuthException exMsg)
                        {
                            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Error [{0}]: {1}", exMsg.GetType().Name, exMsg.ToString()));
                            SetupAuthErrorResponse(exMsg);
                        }
                        catch (Exception ex)
                        {
                            // Other exceptions are likewise logged without setting
                            // LastAuthErrorResponse.
                            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Error {0}", ex.ToString()));
                        }
                        finally
                        {
                            // Completes the waiting caller, then stops this thread's dispatcher so
                            // that Dispatcher.Run returns and the thread ends.
                            tcs.SetResult(loginResult);
                            currentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal);
                        }
                    });

                    // Runs the message loop that executes the queued delegate and its awaits. It
                    // returns once BeginInvokeShutdown is processed.
                    System.Windows.Threading.Dispatcher.Run();
                });

                // The apartment must be set before Start. WPF dispatchers and browser controls on
                // this thread require a single-threaded apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

                // Blocks the calling thread until the worker sets the result.
                result = tcs.Task.Result;
                if (result == null)
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, "Authorisation failed or was rejected");
                }
                else
                {
                    // Takes the email and name from the ID token first. The user-info endpoint is
                    // queried only when either static value is still empty.
                    if (IsUserLogin)
                    {
                        ExtractLastUserLoginEmail(result);

                        if (string.IsNullOrEmpty(LastUserLogin) || string.IsNullOrEmpty(LastUserName))
                        {
                            GetUserLoginInfo(loginResult.AccessToken, oAuthClient, factory);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.CloudComms, string.Format("Error {0}", ex.ToString()));
            }
            finally
            {
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
            }

            return result;
        }

        private string ModifiedScope
        {
            get
            {
                var scopes = Scope;

                if (!scopes.Contains("profile"))
                {
                    scopes += " profile";
                }
                if (!scopes.Contains("email"))
                {
                    scopes += " email";
                }

                return scopes;
            }
        }

        /// <summary>
        /// Scans ID-token claims whose type contains "profile" and parses each value as a JSON
        /// object. Example: a profile claim holding both email and name keys sets both statics and
        /// the initial-login flag, then stops the scan. A claim holding only name sets the name,
        /// clears the flag and lets the scan continue. Non-string JSON values make the cast throw.
        /// </summary>
        private void ExtractLastUserLoginEmail(AuthorisationResult result)
        {
            var principal = result.IDToken.User;
            if (principal != null)
            {
                bool foundEmail = false;
                foreach (var claim in principal.Claims)
                {
                    if (claim.Type.Contains("profile"))
                    {
                        var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(claim.Value);
                        if (dict.TryGetValue("email", out var objectResult))
                        {
                            LastUserLogin = (string)objectResult;
                            foundEmail = true;
                        }

                        if (dict.TryGetValue("name", out var objectNameResult))
                        {
                            LastUserName = (string)objectNameResult;
                        }
                    }

                    IsLastAuthorisationInitialResult = foundEmail;

                    if (foundEmail)
                    {
                        break; // break out of foreach;
                    }
                }
            }
            else
            {
                // No principal means no email, so the flag is cleared.
                IsLastAuthorisationInitialResult = false;
            }
        }

        /// <summary>
        /// Opens the PtwAuthentication group under LocalMachine for reading and returns the stored
        /// value, with the empty string as the default.
        /// </summary>
        private static string GetMachinePref(Preference pref)
        {
            string strRetVal = string.Empty;

            using (var machinePref = new MachineUserPreferences())
            {
                machinePref.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.PtwAuthentication, RegistryOpenMode.Read);
                strRetVal = machinePref.GetValue(pref, string.Empty);
            }

            return strRetVal;
        }

        /// <summary>
        /// Sage Account Login determines whether the last logged in user information is loaded from the registry or the authenticated user.
        /// If the Sage Account login state cannot be evaluated assume default true: user information visible on login screen.
        /// </summary>
        /// <returns>Returns the status on whether the last logged in user state should be loaded from the registry.</returns>
        private static bool ShouldLoadLastUserFromRegistry()
        {
            // Holds whether to load from the registry. It is false only when a company is open and
            // the Sage Account login preference is on; a closed company, or any exception while
            // checking, gives true.
            var sageAccountLoginEnabled = true;
            try
            {
                if (CompanyContext.Instance.CompanyIsOpen)
                {
                    var preferences = new CloudOnboardingSystemPreferences();
                    sageAccountLoginEnabled = !preferences.UseSageAccountLogin;
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.RegistryCache, $"Failed to evaluate Sage Account Login state before loading last user from registry. {ex}");
                sageAccountLoginEnabled = true;
            }

            return sageAccountLoginEnabled;
        }

        /// <summary>
        /// Opens the same registry group for writing. Failures here reach the caller of the
        /// property setter.
        /// </summary>
        private static void SetMachinePref(Preference pref, string value)
        {
            using (var machinePref = new MachineUserPreferences())
            {
                machinePref.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.PtwAuthentication, RegistryOpenMode.Write);
                machinePref.SetValue(pref, value);
            }
        }

        /// <summary>
        /// Runs the user-info call on a pool thread and blocks on Result, so the async call does
        /// not resume on the caller's context. Claims named exactly "email" and "name"
        /// (case-sensitive) overwrite the statics, with later claims winning. Any failure, which
        /// Result wraps in an AggregateException, is logged.
        /// </summary>
        private void GetUserLoginInfo(Token loginResultToken, IOAuth oAuthClient, Auth0WinFormsClientFactory factory)
        {
            try
            {
                UserInfoResult userInfoResult = System.Threading.Tasks.Task.Run(() => oAuthClient.GetUserInfoAsync(factory, loginResultToken)).Result;

                if (userInfoResult != null)
                {
                    foreach (var claim in userInfoResult.Claims)
                    {
                        if (claim.Type.Equals("email"))
                        {
                            LastUserLogin = claim.Value;
                        }

                        if (claim.Type.Equals("name"))
                        {
                            LastUserName = claim.Value;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.RegistryCache, exc.ToString());
            }
        }
        #endregion
    }
}
