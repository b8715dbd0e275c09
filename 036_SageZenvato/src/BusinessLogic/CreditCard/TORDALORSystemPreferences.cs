using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// This class handles the reading and writing of Sage Payment Solution specific system preferences.
    /// </summary>
    public class TORDALORSystemPreferences
    {
        #region Construction
        
        public TORDALORSystemPreferences() : base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the token preference, and only once it has been loaded or set.
        /// </summary>
        public void Save()
        {
            this.SaveLoadedPref(m_apiTokenPref);
        }

        public void Clear()
        {
            m_apiTokenPref = null;
        }

        /// <summary>
        /// Saves a loaded pref only. Saving a non-loaded pref causes database errors.
        /// </summary>
        /// <param name="pref"></param>
        protected void SaveLoadedPref(SystemPreference pref)
        {
            // Null means the preference was never read or set in this instance.
            if (pref != null)
                pref.Save();
        }
        #endregion

        #region Properties

        public string APIToken
        {
            get { return APITokenPref.Text; }
            // Stored with trimming, so values read back may lack surrounding whitespace.
            set { APITokenPref.TextWithTrim = value; }
        }
        #endregion
        #region SystemPreference Instances
        protected SystemPreference APITokenPref
        {
            get
            {
                if (m_apiTokenPref == null)
                {
                    m_apiTokenPref = new SystemPreference(API_TOKEN_KEY, SystemPreferenceCategoryType.TORDALORPreferences);
                    //Load up preference if it exists.
                    if (SystemPreference.DoesSystemPreferenceExist(API_TOKEN_KEY))
                    {
                        m_apiTokenPref.Load(API_TOKEN_KEY);
                    }
                    else
                    {
                        // A missing token reads as empty and is not written until Save.
                        m_apiTokenPref.Text = string.Empty;
                    }
                }

                return m_apiTokenPref;
            }
        }

        #endregion

        #region Fields
        // Preferences keys
        private const string API_TOKEN_KEY = "APIToken";

        // Software Pref Completion variables
        private SystemPreference m_apiTokenPref;
        #endregion
    }
}
