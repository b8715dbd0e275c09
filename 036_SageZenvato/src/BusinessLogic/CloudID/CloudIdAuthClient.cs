/*
 * Provides a process-wide entry point to Cloud ID login and delegates token, reset and error-state
 * queries to one CloudIDAuthModel. By default that model is a ConnectedBridgeAuthModel created on
 * the first read of Instance. IsLoggedInUserAdmin combines the model's last login email with the
 * company's user list to decide admin rights.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Storage;
using Sage.Zenvato.BusinessLogic.ConnectedBridge;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CloudID
{
    public class CloudIdAuthClient
    {
        #region Singleton

        public CloudIDAuthModel AuthModel { get; private set; }

        private static CloudIdAuthClient s_instance;

        /// <summary>
        /// Created on first read. The protected constructor lets a subclass supply a different
        /// model.
        /// </summary>
        public static CloudIdAuthClient Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new CloudIdAuthClient(new ConnectedBridgeAuthModel());
                }
                return s_instance;
            }
        }

        protected CloudIdAuthClient(CloudIDAuthModel authModel)
        {
            AuthModel = authModel;
        }

        #endregion

        #region Startup

        public void Startup()
        {
        }

        public void Shutdown()
        {
        }

        #endregion

        /// <summary>
        /// Clears access and refresh tokens and ends the browser session, because CleanUpToken runs
        /// here with accessOnly false.
        /// </summary>
        public void Reset()
        {
            AuthModel.CleanUpToken();
        }

        public bool StartOAuthAttempt()
        {
            return AuthModel.StartOAuthAttempt();
        }

        #region Helpers

        /// <summary>
        /// Makes a silent token request with no prompt; a null or empty token means login is
        /// required. The call also resets, and may set, the model's error state that the two
        /// methods below read.
        /// </summary>
        public bool IsLogInRequired()
        {
            return string.IsNullOrEmpty(AuthModel.GetAccessToken(false));
        }

        public bool UnableToConnectDueToConnectivityIssues()
        {
            return AuthModel.UnableToConnectDueToConnectivityIssues();
        }

        public bool IsServiceUnavailable()
        {
            return AuthModel.IsServiceUnavailable();
        }

        /// <summary>
        /// Will return false if the company isn't open or if there was a problem checking if the logged in user is the owner of the dataset
        /// Does not work for non-onboarded companies since those are not linked to users in company.
        /// </summary>
        public bool IsLoggedInUserAdmin()
        {
            // For companies that are not cloud-onboarded, admin status comes from dataset
            // ownership rather than the user list.
            if (!Company.Instance.IsCloudOnboarded)
            {
                return Collaboration.CollaborationUtil.Instance.IsClientOwnerOfDataset();
            }

            var loggedInUser = AuthModel.GetLastUserLogin();
            if (!String.IsNullOrEmpty(loggedInUser))
            {
                return FindMatchingUserByEmail(loggedInUser)?.IsAdmin ?? false;
            }

            return false;
        }

        /// <summary>
        /// Loads the whole user list on every call and returns the first user whose email matches,
        /// or null if none does.
        /// </summary>
        public User FindMatchingUserByEmail(string email)
        {
            var users = new Sage.Zenvato.BusinessLogic.Collections.UserList();
            users.Load(users.Filter);
            foreach (User user in users)
            {
                // Case-insensitive comparison; a user with a null Email is skipped.
                if (user.Email != null && user.Email.ToLower().Equals(email.ToLower()))
                {
                    return user;
                }
            }
            return null;
        }
        #endregion
    }
}
