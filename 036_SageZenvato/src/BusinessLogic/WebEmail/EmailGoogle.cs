/*
 * Sends a MailMessage through the Gmail API using OAuth. Authenticate decrypts a client-secret
 * resource and runs Google's authorization broker for the account's user name. It keeps tokens in
 * a GmailFileDataStore under the program data path. Send authenticates first, converts the message
 * to MIME, encodes it and submits it as the signed-in user. GmailValueWrapper pairs a stored value
 * with an expiry time and is the record the file store writes.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using MimeKit;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using Sage.Zenvato.Common;
using System.IO;
using Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider;

namespace Sage.Zenvato.BusinessLogic.WebEmail
{
  public class GmailValueWrapper<T>
  {
    public T Value { get; set; }
    public DateTime Expires { get; set; }
  }

  public class GmailOAuthProvider : IOAuthProvider
  {
    #region Fields 

    private const string ApplicationName = "Sage 50 US";

    #endregion

    #region Properties
    public string ConfigureUrlResName => "Webmail.Configure.Gmail.Configure";

    public string ConfigureTitleResName => "Webmail.Gmail.Configure.Title";

    public string AuthorizeTitleResName => "Webmail.Gmail.Authorize.Title";

    public string AuthorizeInstrResName => "Webmail.Gmail.Authorize.Instruction";

    #endregion

    #region Methods

    public object Authenticate(EmailAccount account)
    {
      byte[] jsonSourceBytes = System.Text.Encoding.UTF8.GetBytes(Encryption.DecryptRijndaelSimple(ResourceManager.Instance.GetString("Google.Api.Gmail.Secret", false)));

      UserCredential credential;
      using (var stream = new MemoryStream(jsonSourceBytes))
      {
        // Task.Run moves the async authorization onto the thread pool, and .Result then blocks the
        // caller until the broker returns or the cancellation token's timeout ends it.
        credential = Task.Run(async () => 
                          await GoogleWebAuthorizationBroker.AuthorizeAsync(
                                         GoogleClientSecrets.Load(stream).Secrets,
                                         Scopes,
                                         account.UserName,
                                         OAuthProviderHelper.GetCancellationToken(OAuthProviderHelper.CANCELLATION_TIMEOUT_IN_SECONDS),
                                         new GmailFileDataStore(Path.Combine(ZenvatoPaths.BaseProgramDataPath, "Google")))
                                      ).Result;
      }

      return credential;
    }

    public void Send(EmailAccount account, MailMessage message)
    {
      // A new authorization runs on every send. The data store lets it reuse a saved token instead
      // of prompting again.
      var credential = (UserCredential)Authenticate(account);

      // Create Gmail API service.
      using (var service = new GmailService(new Google.Apis.Services.BaseClientService.Initializer { HttpClientInitializer = credential, ApplicationName = ApplicationName }))
      {
        var mimeMessage = MimeMessage.CreateFromMailMessage(message);

        var gmailMsg = new Message()
        {
          Raw = Encode(mimeMessage.ToString())
        };

        // credential.UserId is the user name given to AuthorizeAsync, so the message is sent as
        // that account.
        service.Users.Messages.Send(gmailMsg, credential.UserId).Execute();
      }
    }

    #endregion

    #region Helpers

    private static string Encode(string text)
    {
      // Produces unpadded base64url text for the Raw field; for example, a '+' or '/' in the
      // base64 output becomes '-' or '_', and trailing '=' padding is dropped.
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(text))
          .Replace('+', '-')
          .Replace('/', '_')
          .Replace("=", "");
    }

    /// <summary>
    /// Only the send scope is requested.
    /// </summary>
    private static readonly string[] Scopes = new[] { GmailService.Scope.GmailSend };
    #endregion
  }
}
