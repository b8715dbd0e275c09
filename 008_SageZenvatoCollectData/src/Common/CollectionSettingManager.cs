using System;
using System.Globalization;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.CollectData.Common
{
    /// <summary>
    /// The machine's data-collection settings (HKLM, preference group CollectData): whether the
    /// server has collection switched on, when that was last asked, and the addresses of the
    /// collect-data and token services where they are set.
    /// </summary>
    public static class CollectionSettingManager
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public static bool CollectData_IsOn()
        {
            using (MachineUserPreferences prefs = Open(RegistryOpenMode.Read))
            {
                return prefs.GetValue(Preference.CollectData_Collection_Enabled_bool, true);
            }
        }

        public static void CollectData_SetStatus(bool isOn)
        {
            using (MachineUserPreferences prefs = Open(RegistryOpenMode.Write))
            {
                prefs.SetValue(Preference.CollectData_Collection_Enabled_bool, isOn);
            }
        }

        /// <summary>When the server was last asked whether collection is on (MinValue: never).</summary>
        public static DateTime LastStatusQuery
        {
            get
            {
                using (MachineUserPreferences prefs = Open(RegistryOpenMode.Read))
                {
                    DateTime value;
                    return DateTime.TryParseExact(prefs.GetValue(Preference.CollectData_Collection_LastChecked_Date, string.Empty),
                        DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
                }
            }
            set
            {
                using (MachineUserPreferences prefs = Open(RegistryOpenMode.Write))
                {
                    prefs.SetValue(Preference.CollectData_Collection_LastChecked_Date, value.ToString(DateFormat, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>The collect-data service address set on this machine, or empty.</summary>
        public static string CollectDataUrl
        {
            get { return ReadString(Preference.CollectData_Url_string); }
        }

        /// <summary>The token service address set on this machine, or empty.</summary>
        public static string CollectDataTokenUrl
        {
            get { return ReadString(Preference.CollectData_Token_Url_string); }
        }

        private static string ReadString(Preference pref)
        {
            using (MachineUserPreferences prefs = Open(RegistryOpenMode.Read))
            {
                return prefs.GetValue(pref, string.Empty);
            }
        }

        private static MachineUserPreferences Open(RegistryOpenMode mode)
        {
            MachineUserPreferences prefs = new MachineUserPreferences();
            prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.CollectData, mode);
            return prefs;
        }
    }

    /// <summary>Where the collect-data services are reached.</summary>
    public static class CollectDataWebService
    {
        /// <summary>The upload service is pointed elsewhere by the CollectDataURL setting.</summary>
        public static bool RequestRedirected
        {
            get { return CollectionSettingManager.CollectDataUrl.Length > 0; }
        }

        /// <summary>The token service is pointed elsewhere by the CollectDataTokenURL setting.</summary>
        public static bool TokenRequestRedirected
        {
            get { return CollectionSettingManager.CollectDataTokenUrl.Length > 0; }
        }
    }
}
