using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// This class handles the reading and writing of Sage Payment Solution specific user preferences.
    /// </summary>
    public class TORDALORUserPreferences
    {
        private StringUserPreference m_refreshToken;

        public TORDALORUserPreferences()
        {
            // The preference is tied to the user current when this object is built; a later change
            // of user is not followed.
            m_refreshToken = new StringUserPreference("TORDALORUserPrefs",
                CompanyContext.Instance.CurrentUser.Name, "RefreshToken");
        }

        /// <summary>
        /// The refresh token, stored as a user preference of the current user.
        /// It is empty when the company has no users.
        /// </summary>
        public string RefreshToken
        {
            get
            {
                string refreshToken = string.Empty;
                // Without users, or with nothing stored, the token reads as empty.
                if (Company.HasUsers && m_refreshToken.StoredPreferenceExists)
                {
                    refreshToken = m_refreshToken.UserPreferenceValue;
                }
                return refreshToken;
            }
            set
            {
                // With no users the stored token is always blanked, whatever value is given.
                if (Company.HasUsers)
                {
                    m_refreshToken.UserPreferenceValue = value;
                }
                else
                {
                    m_refreshToken.UserPreferenceValue = string.Empty;
                }
                // Every set is saved immediately.
                m_refreshToken.Save();
            }
        }
    }
}
