// The business-layer members that the main program's native side reaches through its hand-offs
// (071_part's Module1) and that the classes here did not hold.
using System;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The seats of the environment (per user) and of each company (per serial number and extension),
    /// kept as time-stamped session rows of the global database by the data layer.
    /// </summary>
    public static partial class LicenseSessionManager
    {
        public static uint GetSessionCountEnv() { return SessionManagerTimestamp.GetSessionCountEnv(); }

        public static bool IsAnySessionAvailableEnv(uint nMaxSessions) { return SessionManagerTimestamp.IsAnySessionAvailableEnv(nMaxSessions); }

        public static bool IsSessionAvailableEnv(string sUsername) { return SessionManagerTimestamp.IsSessionAvailableEnv(sUsername); }

        public static bool AcquireSessionEnv(string sUsername, uint nMaxSessions) { return SessionManagerTimestamp.AcquireSessionEnv(sUsername, nMaxSessions); }

        public static void ReleaseSessionEnv(string sUsername) { SessionManagerTimestamp.ReleaseSessionEnv(sUsername); }

        public static void DeleteInvalidTimestampsSessionEnv() { SessionManagerTimestamp.DeleteInvalidTimestampsSessionEnv(); }

        public static uint GetSessionCountCo(string sSerialNumber) { return SessionManagerTimestamp.GetSessionCountCo(sSerialNumber); }

        public static bool IsAnySessionAvailableCo(string sSerialNumber, uint nMaxSessions) { return SessionManagerTimestamp.IsAnySessionAvailableCo(sSerialNumber, nMaxSessions); }

        public static int GetNextAvailableExtension(string sSerialNumber, uint nLastExtension) { return SessionManagerTimestamp.GetNextAvailableExtension(sSerialNumber, nLastExtension); }

        public static bool IsSessionAvailableCo(string sSerialNumber, int nExtension) { return SessionManagerTimestamp.IsSessionAvailableCo(sSerialNumber, nExtension); }

        /// <summary>
        /// Takes the company seat; the company's folder is not part of the seat (the session row
        /// holds the serial number, the extension and the workstation).
        /// </summary>
        public static bool AcquireSessionCo(string sSerialNumber, int nExtension, string sCompanypath, uint nMaxSessions)
        {
            return SessionManagerTimestamp.AcquireSessionCo(sSerialNumber, nExtension, nMaxSessions);
        }

        public static void ReleaseSessionCo(string sSerialNumber, int nExtension) { SessionManagerTimestamp.ReleaseSessionCo(sSerialNumber, nExtension); }
    }

    public static partial class PayrollService
    {
        /// <summary>The payroll one-time allowance date in force for a paycheck of the date given.</summary>
        public static DateTime GetPayrollOneTimeAllowance(int checkYear, int checkMonth, int checkDay)
        {
            return PayrollOneTimeAllowance.GetAndVerifyOneTimeAllowance(new DateTime(checkYear, checkMonth, checkDay));
        }
    }

    public partial class BankAcntIDMap
    {
        /// <summary>True when the company's account (its GUID as text) is mapped to a bank-feed account.</summary>
        public static bool BankFeedOnboarded(string acctGUID)
        {
            Guid account;
            if (!Guid.TryParse(acctGUID, out account))
                return false;
            foreach (BankAcntIDMap map in new BankAcntIDMapList())
            {
                if (map.S50AcctID == account)
                    return true;
            }
            return false;
        }
    }

    public partial class CompanyContext
    {
        /// <summary>
        /// Gives the reporting (Crystal) database user its new login: the company database's security
        /// is set up again with the owner's password unchanged.
        /// </summary>
        public bool UpdateCrystalDBUser(string server, string dbn, string currentPassword, string crystalUserId, string crystalPassword)
        {
            return GrantADOWriteAccess(server, dbn, currentPassword, crystalUserId, crystalPassword, currentPassword);
        }
    }

    public partial class Company
    {
        /// <summary>
        /// Sets up the company instance for converting a company that is not open: its shared-drive
        /// status, data set and key, its name and folder, in conversion mode.
        /// </summary>
        public static void InitializeForConversion(uint status, string datasetId, string key, string companyName, string companyPath)
        {
            Company company = new Company();
            company.ConversionMode = true;
            company.SageDriveStatus = status;
            company.SageDriveDataSetID = datasetId;
            company.SageDriveKey = key;
            company.CompanyName = companyName;
            CompanyContext.Instance.SetCompanyDataPath(companyPath);
            s_instance = company;
        }
    }
}

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    public static partial class ActivationModel
    {
        internal const string SERIAL_NUMBER_CATEGORY = "Activation";
        internal const string LAST_SERIAL_NUMBER = "LastSerialNumber";

        /// <summary>
        /// True when the product's serial number is not the one this environment last saw (the
        /// serial number was changed, on this or another workstation); the one now in force is
        /// remembered.
        /// </summary>
        public static bool CheckForSerialNumberChange()
        {
            string current = SerialNumberManager.Instance.CurrentSerialNumber ?? string.Empty;
            EnvironmentSetting last = new EnvironmentSetting(SERIAL_NUMBER_CATEGORY, LAST_SERIAL_NUMBER);
            bool changed = last.StoredSettingExists && !string.Equals(last.TextValue, current, StringComparison.Ordinal);
            if (!last.StoredSettingExists || changed)
            {
                last.TextValue = current;
                last.Save();
            }
            return changed;
        }
    }
}
