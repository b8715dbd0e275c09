/*
 * Declares sign-in checks and access-token lookup; promptUser decides whether the user may be
 * asked to sign in.
 */
namespace Sage.Collaboration.Common
{
    public interface ILoginService
    {
        bool IsUserAuthenticated(bool promptUser, string loginHintEmail = null);
        string GetAccessToken(bool promptUser);
        string GetLastUserLogin();
    }
}
