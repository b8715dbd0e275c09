using System.Net.Mail;

namespace Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider
{
    /// <summary>
    /// A mail service that an e-mail account signs in to with OAuth (Gmail, Outlook.com): the
    /// resource names of its setup texts, the sign-in, and sending through the service.
    /// </summary>
    public interface IOAuthProvider
    {
        string ConfigureUrlResName { get; }

        string ConfigureTitleResName { get; }

        string AuthorizeTitleResName { get; }

        string AuthorizeInstrResName { get; }

        object Authenticate(EmailAccount account);

        void Send(EmailAccount account, MailMessage message);
    }
}
