/*
 * Lazily loads two company-level system preferences in the Bizinfo category, an auth token and an
 * id, and exposes each as a string property backed by a cached SystemPreference. Reading or
 * writing either property first goes through its reference getter, which builds and loads the
 * preference the first time it is needed. Save persists only the preferences that have been
 * touched since construction or the last Clear. Clear drops the cache, so the next access reloads
 * from storage.
 */
using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// This class handles all preferences for the BusinessMonitor
    /// </summary>
    public class BusinessMonitorSystemPreferences
    {
        private static readonly string CompanyBizMonitorAuthTokenKey = "CoBizMonitorAuthToken";
        private static readonly string CompanyBizMonitorIdKey = "CoBizMonitorId";

        private SystemPreference m_companyBizMonitorAuthTokenPref;
        private SystemPreference m_companyBizMonitorIdPref;

        #region Properties

        public string CompanyBizMonitorAuthToken
        {
            get { return CompanyBizMonitorAuthTokenRef.Text; }
            set { CompanyBizMonitorAuthTokenRef.Text = value; }
        }
        public string CompanyBizMonitorId
        {
            get { return CompanyBizMonitorIdRef.Text; }
            set { CompanyBizMonitorIdRef.Text = value; }
        }
        #endregion

        #region Preference References

        protected SystemPreference CompanyBizMonitorAuthTokenRef
        {
            get
            {
                if (m_companyBizMonitorAuthTokenPref == null)
                {
                    // The preference is created only on first access, and a key that is not yet in
                    // storage starts with empty text rather than a loaded value.
                    m_companyBizMonitorAuthTokenPref = new SystemPreference(CompanyBizMonitorAuthTokenKey, SystemPreferenceCategoryType.Bizinfo);
                    if (SystemPreference.DoesSystemPreferenceExist(CompanyBizMonitorAuthTokenKey))
                    {
                        m_companyBizMonitorAuthTokenPref.Load(CompanyBizMonitorAuthTokenKey);
                    }
                    else
                    {
                        m_companyBizMonitorAuthTokenPref.Text = String.Empty;
                    }

                }
                return m_companyBizMonitorAuthTokenPref;
            }
        }

        protected SystemPreference CompanyBizMonitorIdRef
        {
            get
            {
                if (m_companyBizMonitorIdPref == null)
                {
                    m_companyBizMonitorIdPref = new SystemPreference(CompanyBizMonitorIdKey, SystemPreferenceCategoryType.Bizinfo);
                    if (SystemPreference.DoesSystemPreferenceExist(CompanyBizMonitorIdKey))
                    {
                        m_companyBizMonitorIdPref.Load(CompanyBizMonitorIdKey);
                    }
                    else
                    {
                        m_companyBizMonitorIdPref.Text = String.Empty;
                    }

                }
                return m_companyBizMonitorIdPref;
            }
        }
        #endregion Preference References

        public void Save()
        {
            // Fields that are still null were never read or written, so SaveLoadedPref skips them
            // instead of writing untouched values.
            SaveLoadedPref(m_companyBizMonitorAuthTokenPref);
            SaveLoadedPref(m_companyBizMonitorIdPref);
        }

        public void Clear()
        {
            // Unsaved changes are discarded, and a Save made before the next property access
            // writes nothing.
            m_companyBizMonitorAuthTokenPref = null;
            m_companyBizMonitorIdPref = null;
        }

        #region Private Methods

        protected void SaveLoadedPref(SystemPreference pref)
        {
            if (pref != null)
                pref.Save();
        }
        #endregion Private Methods
    }
}
