/*
 * Reads and writes a per-user boolean preference that switches click-to-pay on or off, keyed by
 * category, the current user's name and a fixed key. Each get or set builds a fresh
 * BoolUserPreference, so nothing is cached between calls.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;
namespace Sage.Zenvato.BusinessLogic
{
    public static class ClickToPayUserPref
    {
        #region  Member

        private const string CLICK_TO_PAY_CATEGORY_ID = "ClickToPayUserPref";
        private const string CLICK_TO_PAY_ENABLED_KEY_ID = "ClickToPayEnabled";

        #endregion Member
        #region Properties

        public static bool ClickToPayEnabled
        {
            get
            {
                // Default Value is True

                bool enableClickToPay = true;
                var boolPref = new BoolUserPreference(CLICK_TO_PAY_CATEGORY_ID, CompanyContext.Instance.CurrentUser.Name, CLICK_TO_PAY_ENABLED_KEY_ID);
                // With no stored value for this user the default of true is returned, while a
                // stored false is honoured.
                if (boolPref.StoredPreferenceExists)
                {
                    enableClickToPay = (boolPref.UserPreferenceValue);
                }

                return enableClickToPay;
            }
            set
            {
                var boolPref = new BoolUserPreference(CLICK_TO_PAY_CATEGORY_ID, CompanyContext.Instance.CurrentUser.Name, CLICK_TO_PAY_ENABLED_KEY_ID);
                boolPref.UserPreferenceValue = value;
                boolPref.Save();
            }
        }
        #endregion Properties
    }
}
