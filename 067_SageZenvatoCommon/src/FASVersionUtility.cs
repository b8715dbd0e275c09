/*
 * Tracks FAS module updates through the local machine registry. IsFASCurrentVersion compares the
 * installed version with a separate current version key. The other three methods share the
 * NextCheckDate value under the product's FAS key: UpdateNextCheckDate writes a future short date,
 * SetCheckDateToDontRemindMe writes an empty string, and VerifyPeriod reads the value back to
 * decide whether a reminder is due. Dates are written and parsed in the current culture, so the
 * writer and the reader must run under the same culture settings.
 */
using Microsoft.Win32;
using Sage.Zenvato.DataTypes;
using System;

namespace Sage.Zenvato.Common
{
    public static class FASVersionUtility
    {
        public static bool IsFASCurrentVersion(bool checkForBestFASFirstStep)
        {
            bool isFASUpdated = false;
            // Product key prefix plus "FAS" is the same key the NextCheckDate methods read and
            // write.
            string FASRegKey = FlavorManager.GetProductRegKey() + "FAS";
            using (RegistryKey rkFAS = Registry.LocalMachine.OpenSubKey(FASRegKey))
            {
                if (null == rkFAS)
                {
                    // A missing FAS key yields false without looking at the comparison key.
                    return isFASUpdated;
                }
                string installedFasVersion = (string)rkFAS.GetValue("Version");

                // The flag only chooses which registry key supplies CurrentVersion.
                string CurrentFasVersionRegKey = checkForBestFASFirstStep ? "SOFTWARE\\Best Software\\FAS 50 Asset Accounting - Zenvato Edition" : "SOFTWARE\\Best Software\\FAS for Zenvato by Sage";
                using (RegistryKey CurrentRegKey = Registry.LocalMachine.OpenSubKey(CurrentFasVersionRegKey))
                {
                    if (null != CurrentRegKey)
                    {
                        string currentFasVersion = (string)CurrentRegKey.GetValue("CurrentVersion");
                        // This is a culture-aware string comparison, not a numeric one. For
                        // example, CurrentVersion "10.0" against installed "9.0" compares '1' with
                        // '9', sorts first and gives true.
                        isFASUpdated = (currentFasVersion.CompareTo(installedFasVersion) < 0);

                    }
                }
            }

            return isFASUpdated;
        }

        /// <summary>
        /// Set NextCheckDate foldr in Registry to today + nextCheckDateDays
        /// </summary>
        /// <param name="nextCheckDateDays">remind me in...</param>
        public static bool UpdateNextCheckDate(FASRemindMeIn nextCheckDateDays)
        {
            // Enum values not listed below keep -1, so nothing is written and the method returns
            // false.
            int nextCheckDateNoOfdays = -1; // -1: nothing to changed;
            switch (nextCheckDateDays)
            {
                case FASRemindMeIn.Today:
                    nextCheckDateNoOfdays = 0; break;
                case FASRemindMeIn.Tomorrow:
                    nextCheckDateNoOfdays = 1; break;
                case FASRemindMeIn.In3Days:
                    nextCheckDateNoOfdays = 3; break;
                case FASRemindMeIn.In1Week:
                    nextCheckDateNoOfdays = 7; break;
                case FASRemindMeIn.In2Weeks:
                    nextCheckDateNoOfdays = 14; break;
                case FASRemindMeIn.In1Month:
                    // A month is counted as a flat 30 days.
                    nextCheckDateNoOfdays = 30; break;
            }

            if (nextCheckDateNoOfdays >= 0)
            {
                string nextCheckdate = string.Empty;

                // NextCheckDate = Today + X days
                nextCheckdate = DateTime.Today.AddDays(nextCheckDateNoOfdays).ToShortDateString();

                // Opened writable because SetValue needs write access to the key.
                string FasSettingsRegKey = FlavorManager.GetProductRegKey() + "FAS";
                using (RegistryKey rkFasSettings = Registry.LocalMachine.OpenSubKey(FasSettingsRegKey, true))
                {
                    rkFasSettings.SetValue("NextCheckDate", nextCheckdate);
                }
            }

            return (nextCheckDateNoOfdays >= 0);
        }

        /// <summary>
        /// Load FAS Settings, check if the NextCheckDate == Today or &lt; Today -> perform new check 
        /// </summary>
        public static bool VerifyPeriod()
        {
            string FasSettingsRegKey = FlavorManager.GetProductRegKey() + "FAS";
            using (RegistryKey rkFASModuleCheckDate = Registry.LocalMachine.OpenSubKey(FasSettingsRegKey))
            {
                string FASModuleCheckDate = (string)rkFASModuleCheckDate.GetValue("NextCheckDate");
                // The empty string is the marker that SetCheckDateToDontRemindMe writes.
                if (FASModuleCheckDate == string.Empty)
                {
                    return false;//Don't remind me
                }
                // Parsed in the current culture, matching the ToShortDateString format used by
                // UpdateNextCheckDate.
                DateTime nextCheckDate = Convert.ToDateTime(FASModuleCheckDate);
                // Choosing Today stores today's date, so the next call returns true at once.
                return DateTime.Today >= nextCheckDate;
            }
        }

        /// <summary>
        /// Set NextCheckDate to the empty string so that no further period check is performed
        /// </summary>
        public static void SetCheckDateToDontRemindMe()
        {
            // The empty value makes VerifyPeriod return false until UpdateNextCheckDate stores a
            // date again.
            string newValue = string.Empty;
            string FasSettingsRegKey = FlavorManager.GetProductRegKey() + "FAS";
            using (RegistryKey rkFasSettings = Registry.LocalMachine.OpenSubKey(FasSettingsRegKey, true))
            {
                rkFasSettings.SetValue("NextCheckDate", newValue);
            }
        }
    }
}
