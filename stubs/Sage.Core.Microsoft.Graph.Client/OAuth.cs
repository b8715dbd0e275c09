// Stand-in for the sign-in result of the OAuth client library (Sage.Core.Common.Client.Security.OAuth),
// not in the repository and served by no registry: the members its callers read from the JSON.
namespace Sage.Core.Common.Client.Security.OAuth
{
    public class AuthenticationResult
    {
        public UserInfo UserInfo { get; set; }
    }

    public class UserInfo
    {
        public string DisplayableId { get; set; }
    }
}
