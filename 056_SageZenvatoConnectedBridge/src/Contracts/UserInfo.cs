/*
 * Adapts either a User record or a bare email and name pair to the user shape the service expects.
 * Which source is filled depends on the constructor used, and Email and LastName read from
 * whichever one is present.
 */
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using System.Globalization;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    public class UserInfo : IUserInfo
    {
        private User _targetUser;
        private string _email;
        private string _username;

        // Server mode workgroup
        public UserInfo(User user)
        {
            _targetUser = user;
        }

        // Anywhere workgroup
        public UserInfo(string email, string username)
        {
            _email = email;
            _username = username;
        }

        public string Email
        {
            get {
                // A null user means the email and name constructor was used, so the stored email
                // is returned; if a null User was passed instead, the result is null.
                if (_targetUser == null)
                {
                    return _email;
                }
                return _targetUser.Email; 
            }
        }

        public string FirstName
        {
            get { return null; }
        }

        public string LastName
        {
            get
            {
                // The whole user name or username goes into LastName, while FirstName and Initials
                // stay null, so no name splitting happens.
                if (_targetUser == null)
                {
                    return _username;
                }
                return _targetUser.Name;
            }
        }

        public string Initials
        {
            get { return null; }
        }

        public string Locale
        {
            get {
                // Follows the current thread culture when read, for example en-US, not any setting
                // held by the user.
                return CultureInfo.CurrentCulture.Name;
            }
        }

        public string ExternalId
        {
            get { return null; }
        }

        public string ExternalSource
        {
            get { return null; }
        }
    }
}
