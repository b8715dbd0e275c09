using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using MimeKit;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider;
using Sage.Zenvato.BusinessLogic.WebEmail.Errors;
using resource = Sage.Zenvato.Common.ResourceManager;

namespace Sage.Zenvato.BusinessLogic.WebEmail
{
    /// <summary>
    /// Sends mail for an Outlook account through the Graph API, using an access token obtained from
    /// a shared MSAL public client application.
    /// </summary>
    public class OutlookOAuthProvider: IOAuthProvider
    {
        #region Constants
        private const string BEARER_TOKEN = "Bearer";
        private const string CLIENT_ACCEPTED_FORMAT = "application/json";
        private const string REQUEST_CONTENT_FORMAT = "text/plain";
        #endregion
        #region Private Variables
        private static readonly string ApplicationId = resource.Instance.GetString("Microsoft.OAuth.ApplicationId", false);
        private static readonly string RedirectURI = resource.Instance.GetString("Microsoft.OAuth.RedirectURI", false);
        private static readonly string[] Scopes = { resource.Instance.GetString("Microsoft.OAuth.Scope", false) };
        private static readonly string Tenant = resource.Instance.GetString("Microsoft.OAuth.Tenant", false);
        private static readonly string GraphAPIURI = resource.Instance.GetString("Microsoft.SendEmail.GraphAPIURI", false);
        /// <summary>
        /// Built lazily by PublicClientApp and then shared, so every account uses the same MSAL
        /// token cache.
        /// </summary>
        private static IPublicClientApplication _publicClientApp;
        #endregion

        #region Public Methods
        public string ConfigureUrlResName => "Webmail.Configure.Outlook.Configure";

        public string ConfigureTitleResName => "Webmail.Outlook.Configure.Title";

        public string AuthorizeTitleResName => "Webmail.Outlook.Authorize.Title";

        public string AuthorizeInstrResName => "Webmail.Outlook.Authorize.Instruction";

        public Object Authenticate(EmailAccount account)
        {
            return GetAccessToken(account);
        }

        /// <summary>
        /// An empty token causes a silent return without sending. Errors from the background send
        /// come out of AggregateException so callers see the real exception.
        /// </summary>
        public void Send(EmailAccount account, MailMessage message)
        {
            try
            {                
                string token = GetAccessToken(account);

                if (!string.IsNullOrEmpty(token))
                {
                    // Convert the MailMessage to MimeMessage
                    MimeMessage mimeMessage = MimeMessage.CreateFromMailMessage(message);

                    // Convert the message to a Base64 encoded string
                    string encodedMessage = EncodeToBase64(mimeMessage);

                    // Create and start the task
                    var sendTask = Task.Run(() => ExecuteEmailSendFlow(token, encodedMessage));
                    // Wait for the task to complete and handle any exceptions
                    _ = sendTask.Result;
                }
            }
            catch (AggregateException ex)
            {
                // Handle the inner exception if needed
                throw ex.Flatten().InnerException ?? ex;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Get a ClientApplication instance.
        /// </summary>
        /// <value>The client application.</value>
        private static IPublicClientApplication PublicClientApp
        {
            // The null check is not locked, so two threads arriving together could each build a
            // client and end up with separate caches.
            get
            {
                if (_publicClientApp == null)
                {
                    _publicClientApp = PublicClientApplicationBuilder.Create(ApplicationId)
                        .WithRedirectUri(RedirectURI)
                        .WithAuthority(AzureCloudInstance.AzurePublic, Tenant, true) 
                        .Build();
                }
                return _publicClientApp;
            }
        }


        /// <summary>
        /// Get oauth token for the authenticated user. Refresh the authentication if silent authentication fails
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        private static string GetAccessToken(EmailAccount account)
        {
            string accessToken = string.Empty;

            try
            {
                // The MSAL calls run on the thread pool so the blocking Result wait cannot
                // deadlock on a UI context.
                var oAuthTask = Task.Run(() => ExecuteAuthenticationFlow(account.UserName));

                var authResult = oAuthTask.Result;

                if (authResult != null && !string.IsNullOrEmpty(authResult.AccessToken))
                {
                    accessToken = authResult.AccessToken;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return accessToken;
        }

        /// <summary>
        /// Executes the authentication flow.
        /// </summary>
        /// <returns>The authentication flow.</returns>
        /// <param name="userName">User name.</param>
        private static async Task<AuthenticationResult> ExecuteAuthenticationFlow(string userName)
        {
            AuthenticationResult authResult = null;
            try
            {
                IEnumerable<IAccount> accounts = await PublicClientApp.GetAccountsAsync();
                // The cached account is matched by user name, ignoring case. When nothing matches,
                // a null account is passed and the silent call fails with MsalUiRequiredException,
                // which falls through to interactive sign-in.
                authResult = await GetAccessTokenSilently(accounts.FirstOrDefault(x => x.Username.Equals(userName, StringComparison.OrdinalIgnoreCase)));
            }
            catch (Microsoft.Identity.Client.MsalUiRequiredException)
            {
                //acquiring a token interactively either because there was no account in the token cache, or because the silent acquisition failed and Microsoft Entra requires the user to do an extra action (for example perform Multi-Factor Authentication)
                authResult = await GetAccessTokenInteractively(userName);
            }
            return authResult;
        }

        /// <summary>
        /// Get OAuth Token in Silent Flow. If token is expired or not available in token cache, this will fail with "MsalUiRequiredException". So Interpret the failure and kickoff a Interactive acquisition flow
        /// </summary>
        /// <returns>The token silently.</returns>
        /// <param name="account">Account.</param>
        private static async Task<AuthenticationResult> GetAccessTokenSilently(IAccount account)
        {
            return await PublicClientApp.AcquireTokenSilent(Scopes, account).ExecuteAsync();
        }

        /// <summary>
        /// Get OAuth Token in Interactive Flow. this method opens a browser and asks for the userName, password to sign in
        /// </summary>
        /// <returns>The token interactively.</returns>
        /// <param name="userName">User name.</param>
        private static async Task<AuthenticationResult> GetAccessTokenInteractively(string userName)
        {
            // Opens the system browser with the user name as hint. NoPrompt skips the account
            // picker. The call is cancelled after the configured timeout, so a zero timeout
            // cancels it at once.
            return await PublicClientApp.AcquireTokenInteractive(Scopes)
                                  .WithPrompt(Prompt.NoPrompt)
                                  .WithLoginHint(userName)
                                  .WithUseEmbeddedWebView(false)
                                  .ExecuteAsync(OAuthProviderHelper.GetCancellationToken(OAuthProviderHelper.CANCELLATION_TIMEOUT_IN_SECONDS));
        }

        /// <summary>
        /// On a non-successful response , read the response message to build the excepton, or else return success
        /// Execute Email Send flow
        /// </summary>
        /// <param name="accessToken">Access token.</param>
        /// <param name="message">Message body.</param>
        private static async Task<bool> ExecuteEmailSendFlow(string accessToken, string message)
        {
            bool isSuccessful = false;
            // Add Authorization Header with Bearer Token
            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(BEARER_TOKEN, accessToken);
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(CLIENT_ACCEPTED_FORMAT));

                // Send HTTP POST request
                var httpResponseMessage = await httpClient.PostAsync(GraphAPIURI, new StringContent(message, Encoding.UTF8, REQUEST_CONTENT_FORMAT));

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // Process successful response
                    isSuccessful = true;
                }
                else
                {
                    // Handle unsuccessful response
                    HandleGraphAPIError(await httpResponseMessage.Content.ReadAsStringAsync());
                }
            }

            return isSuccessful;
        }

        /// <summary>
        /// Always throws. A MailboxNotEnabledForRESTAPI code becomes MailboxNotEnabledException so
        /// callers can tell it apart, and JSON that cannot be parsed becomes a generic exception.
        /// </summary>
        private static void HandleGraphAPIError(string error)
        {
            try
            {
                var errorResponse = JsonConvert.DeserializeObject<GraphApiErrorResponse>(error);

                if (errorResponse?.Error?.Code == OAuthErrorCodes.MailboxNotEnabledForRESTAPI)
                {
                    // Raise a custom exception for the specific error
                    throw new MailboxNotEnabledException(errorResponse.Error.Code, errorResponse.Error.Message);
                }

                // Generic error handling
                throw new Exception($"Graph API error: {errorResponse?.Error?.Code} - {errorResponse?.Error?.Message}");
            }
            catch (JsonException)
            {
                throw new Exception("Unexpected response format from Graph API.");
            }
        }

        /// <summary>
        /// Writes the full MIME message, headers included, then Base64-encodes the bytes for the
        /// Graph request body.
        /// </summary>
        private static string EncodeToBase64(MimeMessage mimeMessage)
        {
            using (var memoryStream = new System.IO.MemoryStream())
            {
                mimeMessage.WriteTo(memoryStream);
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
        #endregion
    }
}
