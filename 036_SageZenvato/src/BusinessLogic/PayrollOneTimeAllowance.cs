using Microsoft.Win32;
using Sage.Zenvato.Common;
using System;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Helper class for translating the entilement PayrollOneTimeAllowance string into datetime. 
    /// There are cases where customers lose access to payroll while still owed a one time allowance (OTA). 
    /// We need to make sure the customers OTA can still be calculated when inpection bypass is blown away. 
    /// ---------------------------
    /// Scenario flow chart:
    /// (PD == PayDate)
    /// PD = 2019/03/18 - Company has entitlement with OTA
    /// PD = 2019/03/19 - Company has entitlement with OTA
    /// PD = 2019/03/20 - Company has entitlement with OTA
    /// ~PD = 2019/03/21 - no payroll - Inspection Date reset. Can do nothing.
    /// PD = 2019/03/22 - Company no longer has entitlement with OTA -- Steps
    /// (STEP) save OTA value to environment settings and registry
    /// (STEP) 1. get OTA from entitlement - no value. 
    /// (STEP) 2. set OTA from backups(environment settings / registry).
    /// PD = 2019/03/23 - Company no longer has entitlement with OTA -- Steps
    /// 1. get OTA from entitlement - no value. 
    /// 2. set OTA from backups(environment settings / registry).
    /// PD = 2019/03/24 - Company no longer has entitlement with OTA -- Steps
    /// 1. get OTA from entitlement - no value. 
    /// 2. set OTA from backups(environment settings / registry).
    /// PD = 2019/03/25 - Company has entitlement with OTA and OTA date from backups 
    /// (STEP) 1. retrieve OTA from entitlements - has value
    /// (STEP) 2. update registry and env settings - only if OTA from over 1:8 or the the backup backup value is null
    /// </summary>
    public static class PayrollOneTimeAllowance
    {
        /// <summary>
        /// DateTime.MinValue means "no value" throughout: from the entitlement, the settings backup
        /// and the registry backup.
        /// </summary>
        public static DateTime GetAndVerifyOneTimeAllowance(DateTime checkDate)
        {
            DateTime payrollOTA = DateTime.MinValue;
            DateTime payOTA = CompanyContext.Instance.Services.Entitlement.GetPayrollOneTimeAllowance();  
            // Reading the backup also repairs it: a copy missing from one store is filled in from
            // the other.
            DateTime oldPayOTA = GetPayrollOneTimeAllowanceBackup();

            //STEP 1. check and see if we got an entitlement OTA.
            if (payOTA != DateTime.MinValue)
            {
                // if we got here its a new OTA.  Update or backup ota  to env settings and registry
                if (oldPayOTA != payOTA)
                {
                    // Backups are written only when they differ, so an unchanged entitlement date
                    // causes no settings or registry writes.
                    SetPayrollOneTimeAllowanceBackup(payOTA);
                }

                payrollOTA = payOTA;
            }
            else if (payOTA == DateTime.MinValue && oldPayOTA == DateTime.MinValue)       
            {
                //STEP 2. no entitlement OTA and no backups.
                //this is the first time a customer has never gotten an OTA's (math bottoms out)
                payrollOTA = RefreshAndSetPayrollOneTimeAllowanceDate(checkDate);
            }
            else
            {
                //STEP 3. no entitlement OTA but we have backups, get the OTA from backups and update entitlements
                //using a backup to verify at entitlements.
                payrollOTA = RefreshAndSetPayrollOneTimeAllowanceDate(oldPayOTA);
            }

            return payrollOTA;
        }      

        /// <summary>
        /// Refreshes the entitlement using the given date. If it still has no allowance, that same
        /// date is backed up and returned, so the result is never MinValue unless the input is
        /// MinValue.
        /// </summary>
        private static DateTime RefreshAndSetPayrollOneTimeAllowanceDate(DateTime date)
        {
            //update entitlements, update our backups
            DateTime entitlementOTADate = GetEntitlementOneTimeAllowanceDate(date);

            if (entitlementOTADate == DateTime.MinValue)
            {
                SetPayrollOneTimeAllowanceBackup(date);
                return date;
            }
            else
            {
                SetPayrollOneTimeAllowanceBackup(entitlementOTADate);
                return entitlementOTADate;
            }
        }

        private static void SetPayrollOneTimeAllowanceBackup(DateTime date)
        {
            // Both stores are written, so either one can restore the other later.
            SetEnvSettingsOneTimeAllowance(date);
            SetRegistryOneTimeAllowanceDate(date);
        }

        private static DateTime GetPayrollOneTimeAllowanceBackup()
        {
            DateTime allowanceDate = DateTime.MinValue;
            DateTime envDate = GetEnvSettingsOneTimeAllowanceDate();

            // The environment setting wins over the registry; the registry is used only when the
            // setting is missing.
            if (envDate == DateTime.MinValue)
            {
                DateTime regDate = GetRegistryOneTimeAllowanceDate();

                if(regDate != DateTime.MinValue)
                {
                    SetEnvSettingsOneTimeAllowance(regDate);
                    allowanceDate = regDate;
                }
            }
            else
            {
                // Overwrites a registry value that differs from the setting, so the two stores
                // match again.
                if (GetRegistryOneTimeAllowanceDate() != envDate)
                {
                    SetRegistryOneTimeAllowanceDate(envDate);
                }
         
                allowanceDate = envDate;
            }

            return allowanceDate;
        }

        /// <summary>
        /// The entitlement is refreshed only when it has no allowance, and the date is set before
        /// Refresh so that the refresh can use it.
        /// </summary>
        private static DateTime GetEntitlementOneTimeAllowanceDate(DateTime date)
        {
            //  get the one time allowance from entitlement
            var entitlementOTA = CompanyContext.Instance.Services.Entitlement.GetPayrollOneTimeAllowance();

            //  if it's not there, the customer might not be synced OR something changed. refresh the entitlement.
            if (entitlementOTA == DateTime.MinValue)
            {
                //set the refresh date
                CompanyContext.Instance.Services.Entitlement.RefreshOneTimeAllowanceDate = date;

                //refresh the entitlement
                CompanyContext.Instance.Services.Entitlement.Refresh();

                //try to get the OTA from entitlement again and set it.
                entitlementOTA = CompanyContext.Instance.Services.Entitlement.GetPayrollOneTimeAllowance();
            }

            return entitlementOTA;
        }
        //----------------------------------------------
        //  Environment backup methods
        //----------------------------------------------
        private static DateTime GetEnvSettingsOneTimeAllowanceDate()
        {
            DateTime retDate = DateTime.MinValue;
            EnvironmentSetting allowanceSetting = new EnvironmentSetting(ONE_TIME_ALLOWANCE_ENV_SETTING_CATEGORY, ONE_TIME_ALLOWANCE_ENV_SETTING_PREF);

            if (allowanceSetting.StoredSettingExists)
            {
                // Assumes a stored setting always has a date; an empty DateTimeValue would throw
                // here.
                retDate = allowanceSetting.DateTimeValue.Value;
            }

            return retDate;
        }

        private static void SetEnvSettingsOneTimeAllowance(DateTime date)
        {
            EnvironmentSetting allowanceSetting = new EnvironmentSetting(ONE_TIME_ALLOWANCE_ENV_SETTING_CATEGORY, ONE_TIME_ALLOWANCE_ENV_SETTING_PREF);
            allowanceSetting.DateTimeValue = date;
            allowanceSetting.Save();
        }
        //----------------------------------------------
        //  Registry backup methods
        //----------------------------------------------
        private static void SetRegistryOneTimeAllowanceDate(DateTime date)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ONE_TIME_ALLOWANCE_REG_LOCATION, true))
            {
                // Stored as the 64-bit DateTime.ToBinary form so that Kind survives; the read side
                // turns it back with FromBinary.
                key.SetValue(ONE_TIME_ALLOWANCE_REG_NAME, date.ToBinary());
                key.Close();
            }
        }

        private static DateTime GetRegistryOneTimeAllowanceDate()
        {
            DateTime dateTimeValue = DateTime.MinValue;
            long storedBinary = -1;
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(ONE_TIME_ALLOWANCE_REG_LOCATION))
            {
                object storedValue = registryKey.GetValue(ONE_TIME_ALLOWANCE_REG_NAME);

                if (storedValue != null)
                {
                    // A value that does not parse leaves 0, which is not -1, so it is read back as
                    // the date FromBinary(0) rather than MinValue.
                    Int64.TryParse(storedValue.ToString(), out storedBinary);
                }
                registryKey.Close();
            }

            // -1 marks "no stored value" and is chosen only when the value is absent.
            if (storedBinary != -1)
            {
                dateTimeValue = DateTime.FromBinary(storedBinary);
            }
            return dateTimeValue;
        }

        static string ONE_TIME_ALLOWANCE_ENV_SETTING_CATEGORY = "Payroll";
        static string ONE_TIME_ALLOWANCE_ENV_SETTING_PREF = "PayrollOneTimeAllowance";
        static string ONE_TIME_ALLOWANCE_REG_NAME = "GeheimnisValue";
        static string ONE_TIME_ALLOWANCE_REG_LOCATION = FlavorManager.GetProductRegKey();
    }
}
