/*
 * Error code strings that are compared with the code field of Graph API error responses.
 */
namespace Sage.Zenvato.BusinessLogic.WebEmail.Errors
{
    public class OAuthErrorCodes
    {
        public const string MailboxNotEnabledForRESTAPI = "MailboxNotEnabledForRESTAPI";
    }
}
