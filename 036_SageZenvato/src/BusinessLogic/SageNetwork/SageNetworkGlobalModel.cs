/*
 * Reads and writes per-company settings under one preference category, and only while a company is
 * open. When no company is open, reads fall back to the caller's default and writes are skipped.
 * GetValue and SetValue enforce that gate and take lambdas that choose which EnvironmentSetting
 * field holds the value. The cancel flag is kept separately for each instance id, while the next
 * database path is a single text setting.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    /// <summary>
    /// Class to store Sage Network Preferences in global scope (per company).
    /// </summary>
    public class SageNetworkGlobalModel
    {
        private const string PREFS_CATEGORY = "SageNetwork";

        // Used to identify if we need to cancel the sync
        protected const string DB_CANCEL_SYNC_SETTING = "SageNetworkDbCancel";
        // Used to store the path of the next database to hit
        protected const string NEXT_COMPANY_PATH_SETTING = "SageNetworkLastDbPath";

        public bool GetDbCancel(Guid instanceId)
        {
            // Instance id g gives the key "SageNetworkDbCancel:g", so each instance keeps its own
            // flag, and a missing setting reads as false.
            var key = $"{DB_CANCEL_SYNC_SETTING}:{instanceId}";
            return GetValue(key, false, setting => setting.NumericValue == 1);
        }

        public void SetDbCancel(Guid instanceId, bool value)
        {
            // The setting is written only when the value changes: true stores NumericValue 1, and
            // false deletes the setting, since an absent setting already reads as false.
            if (value != GetDbCancel(instanceId))
            {
                var key = $"{DB_CANCEL_SYNC_SETTING}:{instanceId}";
                if (value)
                {
                    SetValue(key, value, (setting, newval) => setting.NumericValue = 1);
                }
                else
                {
                    EnvironmentSetting.DeleteEnvironmentSetting(PREFS_CATEGORY, key);
                }
            }
        }

        public virtual string NextDBPath
        {
            get { return GetValue(NEXT_COMPANY_PATH_SETTING, string.Empty, setting => setting.TextValue); }
            set 
            {
                // An unchanged value causes no write; assigning null differs from the empty
                // default, so SetValue deletes the setting.
                if (value != this.NextDBPath)
                {
                    SetValue(NEXT_COMPANY_PATH_SETTING, value, (setting, newval) => setting.TextValue = newval); 
                }
            }
        }

        private T GetValue<T>(string preferenceKeyID, T defaultValue, Func<EnvironmentSetting, T> getFunc)
        {
            var returnValue = defaultValue;

            if (CompanyContext.Instance.CompanyIsOpen)
            {
                var pref = new EnvironmentSetting(PREFS_CATEGORY, preferenceKeyID);
                if (pref.StoredSettingExists)
                {
                    returnValue = getFunc(pref);
                }
            }

            return returnValue;
        }

        private void SetValue<T>(string preferenceKeyID, T value, Action<EnvironmentSetting, T> setProc)
        {
            if (CompanyContext.Instance.CompanyIsOpen)
            {
                if (value == null)
                {
                    EnvironmentSetting.DeleteEnvironmentSetting(PREFS_CATEGORY, preferenceKeyID);
                }
                else
                {
                    var pref = new EnvironmentSetting(PREFS_CATEGORY, preferenceKeyID);
                    setProc(pref, value);
                    pref.Save();
                }
            }
        }
    }
}
