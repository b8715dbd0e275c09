// Stands in for the COM interop assembly of the program's automation server (the SDK application that
// the desktop program registers), only the types and members that 101 uses. ApplicationClass is a plain
// stand-in for the running program without its company engine: OpenCompany opens a company folder (its
// path and name are kept) and import type names get ids, but every import is refused (the response says
// why, the key is -1) and exports, windows and data queries fail; the user has full access rights; user
// preferences and one-time-message flags are kept.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.WelvivioServer
{
    public enum PeachImportExportObjects { }
    public enum PeachTransactionCenterObjects { }
    public enum PeachBusObjects { }
    public enum PeachObsoleteStatusType { ObsoleteStatus_Active, ObsoleteStatus_Obsolete, ObsoleteStatus_Retired }
    public enum WelvivioAccessLevel { DA_AccessLevel_None = 0, PawAccessNONE = 0, DA_AccessLevel_Full = 2 }
    public enum WelvivioPermissionTaskType { DA_PermissionTask_CtrCanPostImport, ZenvatoMainReportsTask }
    public enum WelvivioPermissionSummaryType { PermSumZenvatoCompanyData }
    public enum WelvivioProductTypeCode { }

    public delegate void ApplicationEvents_OnImportPostEventHandler(int lPostOrder, ref string pResponse);
    public delegate void ApplicationEvents_OnImportPostExEventHandler(int lResultCode, ref object pvarKey, ref string pResponse);
    public delegate void ApplicationEvents_VoidEventHandler();
    public delegate void ApplicationEvents_OnNavigateEventHandler(short nCommand);
    public delegate void ApplicationEvents_OnChangeSystemDateEventHandler(DateTime dtSystemDate);
    public delegate void ApplicationEvents_OnModalRequestEventHandler(int lFlags);

    public interface IApplication
    {
        string ApplicationPath { get; }
        string DataPath { get; }
        string HelpPath { get; }
        string CompanyPath { get; }
        bool CompanyIsOpen { get; }
        string ProductVersion { get; }
        string ProductID { get; }
        string ProductTypeName { get; }
        WelvivioProductTypeCode ProductTypeCode { get; }
        string ProductNumber { get; }
        string CustomerNumber { get; }
        string SerialNumber { get; }
        string CurrentCompanyName { get; }
        string CurrentCompanyGUID { get; }
        string CurrentMultipleFlavorName { get; }
        DateTime SystemDate { get; }
        int HWND { get; }
        void OpenCompany(string path);
        void GetServiceFinalDateAndStatus(string sService, ref PeachObsoleteStatusType status, ref DateTime finalDate);
        WelvivioAccessLevel GetUserAccessLevel(WelvivioPermissionTaskType task);
        bool CurrentUserHasFullAccess(WelvivioPermissionSummaryType task);
        PeachImportExportObjects GetSyncViewIDFromName(string tag);
        PeachBusObjects GetBusObjIDFromName(string tag);
        void DoSilentImport(PeachImportExportObjects objectType, string xmlInstance, out string response, out object key);
        void DoSilentImportWithDisplay(PeachImportExportObjects objectType, string xmlInstance, out string response, out object key, int parent);
        void CancelImportWithDisplay(int options);
        void DoSilentExport(PeachImportExportObjects objectType, object exportAdapter);
        void DoSilentExportByGUID(PeachImportExportObjects objectType, object exportAdapter, string keyXml);
        void OpenWindow(PeachBusObjects objectType, object key);
        object ReadUserPreference(string addinID, string key, object defaultValue);
        void WriteUserPreference(string addinID, string key, object value);
        void ExecuteCommand(string cmd, object arg);
        void CloseHTMLWindow(string name);
        void LaunchIEWindow(string url);
        void OpenTransactionCenter(PeachTransactionCenterObjects streamId);
        string GetUserIDToMerchant();
        short GetUserPasswordToMerchantLength();
        void SetUserIDToMerchant(string value);
        void SetUserPasswordToMerchant(string value);
        void RunSCExport();
        void SetOTMValue(string key, short value);
        short GetOTMValue(string key);
        void LaunchServicePage(int serviceID, string source);
        decimal GetDirDepCreditLimit();
        void GetDirDepPaycheckCountAndAmount(out object count, out object total);
        DateTime GetDirDepPaycheckCutoffDate();
        int GetDirDepPreNoteCount();
        int AnyUnprocessedDirDepPaychecksBeforeDate(DateTime asOfDate);
        void LaunchTORDALORSignupPage();
        void LaunchTORDALORSignupPageWithTracking(int accessPoint);
        void GetObsoleteServiceList(out string[] obsoleteWarningServices, out DateTime[] obsoleteWarningDates, out string[] obsoleteServices, out DateTime[] obsoleteDates, out string[] retiredWarningServices, out DateTime[] retiredWarningDates);
        void SetObsolescenceGracePeriod();
        bool IsFeatureRetired(string feature);
        bool IsFeatureObsolete(string feature);
        void GetSummaryRegister(DateTime date, ref int[] transactionTypes, ref int[] dailyCounts, ref double[] dailyAmounts, ref int[] periodCounts, ref double[] periodAmounts);
        void GetOverdueInvoicesByDate(DateTime asOfDate, int daysOld, ref DateTime[] dueDates, ref string[] numbers, ref string[] names, ref decimal[] amounts, ref string[] ids, ref int[] keys, ref decimal[] appliedAmounts, ref DateTime[] transactionDates, ref bool[] isBeginningBalance);
        void GetOverduePurchasesByDate(DateTime asOfDate, int daysOld, ref DateTime[] dueDates, ref string[] numbers, ref string[] names, ref decimal[] amounts, ref string[] ids, ref int[] keys, ref decimal[] appliedAmounts, ref DateTime[] transactionDates, ref bool[] isBeginningBalance, ref bool[] isPrepay);
        void GetARAgingByDate(DateTime asOfDate, ref int[] amountTypes, ref string[] categories, ref decimal[] amounts);
        void GetAPAgingByDate(DateTime asOfDate, ref int[] amountTypes, ref string[] categories, ref decimal[] amounts);
        void GetPeriodAccountInfo(string account, DateTime date, ref decimal balance, ref decimal budget);
        void GetYTDAccountInfo(string account, DateTime date, ref decimal balance, ref decimal budget);
        void GetAccountingPeriods(out int periodsPerYear, out int currentPeriod, out DateTime[] startDates, out DateTime[] endDates);
        void GetActiveAccountsWithGuid(out string[] ids, out int[] types, out string[] names, out string[] guids);
        void GetPeriodNetIncome(DateTime date, ref decimal revenue, ref decimal salesCost, ref decimal expenses);
        void GetYTDNetIncome(DateTime date, ref decimal revenue, ref decimal salesCost, ref decimal expenses);
    }

    public interface ApplicationEvents
    {
        event ApplicationEvents_OnImportPostEventHandler OnImportPost;
        event ApplicationEvents_OnImportPostExEventHandler OnImportPostEx;
        event ApplicationEvents_VoidEventHandler OnCompanyClose;
        event ApplicationEvents_VoidEventHandler OnUnloadPage;
        event ApplicationEvents_OnNavigateEventHandler OnNavigate;
        event ApplicationEvents_OnChangeSystemDateEventHandler OnChangeSystemDate;
        event ApplicationEvents_OnModalRequestEventHandler OnModalRequest;
        event ApplicationEvents_VoidEventHandler OnShutdown;
    }

    [CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication, ApplicationEvents { }

    public class ApplicationClass : Application
    {
        private const string NoCompany = "No company is open.";
        private const string NoImport = "The program's import engine is not available.";
        // Every instance reaches the one running program, as a COM server's objects do.
        private static readonly Dictionary<string, int> m_importTypes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private static string m_companyPath = string.Empty;
        private static readonly Dictionary<string, object> m_preferences = new Dictionary<string, object>();
        private static readonly Dictionary<string, short> m_oneTimeMessages = new Dictionary<string, short>();

        public event ApplicationEvents_OnImportPostEventHandler OnImportPost;
        public event ApplicationEvents_OnImportPostExEventHandler OnImportPostEx;
        public event ApplicationEvents_VoidEventHandler OnCompanyClose;
        public event ApplicationEvents_VoidEventHandler OnUnloadPage;
        public event ApplicationEvents_OnNavigateEventHandler OnNavigate;
        public event ApplicationEvents_OnChangeSystemDateEventHandler OnChangeSystemDate;
        public event ApplicationEvents_OnModalRequestEventHandler OnModalRequest;
        public event ApplicationEvents_VoidEventHandler OnShutdown;

        public string ApplicationPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string DataPath { get { return string.Empty; } }
        public string HelpPath { get { return string.Empty; } }
        public string CompanyPath { get { return m_companyPath; } }
        public bool CompanyIsOpen { get { return m_companyPath.Length > 0; } }
        public string ProductVersion { get { return string.Empty; } }
        public string ProductID { get { return string.Empty; } }
        public string ProductTypeName { get { return string.Empty; } }
        public WelvivioProductTypeCode ProductTypeCode { get { return 0; } }
        public string ProductNumber { get { return string.Empty; } }
        public string CustomerNumber { get { return string.Empty; } }
        public string SerialNumber { get { return string.Empty; } }
        public string CurrentCompanyName { get { return CompanyIsOpen ? new System.IO.DirectoryInfo(m_companyPath).Name : string.Empty; } }
        public string CurrentCompanyGUID { get { return string.Empty; } }
        public string CurrentMultipleFlavorName { get { return string.Empty; } }
        public DateTime SystemDate { get { return DateTime.Today; } }
        public int HWND { get { return 0; } }

        public void OpenCompany(string path)
        {
            if (string.IsNullOrEmpty(path) || !System.IO.Directory.Exists(path))
                throw new COMException("The company folder " + path + " does not exist.");
            m_companyPath = path;
        }
        public void GetServiceFinalDateAndStatus(string sService, ref PeachObsoleteStatusType status, ref DateTime finalDate) { status = PeachObsoleteStatusType.ObsoleteStatus_Active; }
        public WelvivioAccessLevel GetUserAccessLevel(WelvivioPermissionTaskType task) { return WelvivioAccessLevel.DA_AccessLevel_Full; }
        public bool CurrentUserHasFullAccess(WelvivioPermissionSummaryType task) { return true; }
        public PeachImportExportObjects GetSyncViewIDFromName(string tag)
        {
            int id;
            if (!m_importTypes.TryGetValue(tag, out id))
                m_importTypes[tag] = id = m_importTypes.Count + 1;
            return (PeachImportExportObjects)id;
        }
        public PeachBusObjects GetBusObjIDFromName(string tag) { throw new COMException("Unknown business object: " + tag); }

        public void DoSilentImport(PeachImportExportObjects objectType, string xmlInstance, out string response, out object key)
        {
            response = CompanyIsOpen ? NoImport : NoCompany;
            key = -1;
        }

        public void DoSilentImportWithDisplay(PeachImportExportObjects objectType, string xmlInstance, out string response, out object key, int parent)
        {
            DoSilentImport(objectType, xmlInstance, out response, out key);
        }

        public void CancelImportWithDisplay(int options) { }
        public void DoSilentExport(PeachImportExportObjects objectType, object exportAdapter) { throw new COMException(NoCompany); }
        public void DoSilentExportByGUID(PeachImportExportObjects objectType, object exportAdapter, string keyXml) { throw new COMException(NoCompany); }
        public void OpenWindow(PeachBusObjects objectType, object key) { throw new COMException(NoCompany); }

        public object ReadUserPreference(string addinID, string key, object defaultValue)
        {
            object value;
            return m_preferences.TryGetValue(addinID + "\\" + key, out value) ? value : defaultValue;
        }

        public void WriteUserPreference(string addinID, string key, object value) { m_preferences[addinID + "\\" + key] = value; }
        public void ExecuteCommand(string cmd, object arg) { }
        public void CloseHTMLWindow(string name) { }
        public void LaunchIEWindow(string url) { }
        public void OpenTransactionCenter(PeachTransactionCenterObjects streamId) { throw new COMException(NoCompany); }
        public string GetUserIDToMerchant() { return string.Empty; }
        public short GetUserPasswordToMerchantLength() { return 0; }
        public void SetUserIDToMerchant(string value) { throw new COMException(NoCompany); }
        public void SetUserPasswordToMerchant(string value) { throw new COMException(NoCompany); }
        public void RunSCExport() { throw new COMException(NoCompany); }
        public void SetOTMValue(string key, short value) { m_oneTimeMessages[key] = value; }
        public short GetOTMValue(string key) { short value; return m_oneTimeMessages.TryGetValue(key, out value) ? value : (short)0; }
        public void LaunchServicePage(int serviceID, string source) { }
        public decimal GetDirDepCreditLimit() { return 0; }
        public void GetDirDepPaycheckCountAndAmount(out object count, out object total) { count = 0; total = 0m; }
        public DateTime GetDirDepPaycheckCutoffDate() { return DateTime.MinValue; }
        public int GetDirDepPreNoteCount() { return 0; }
        public int AnyUnprocessedDirDepPaychecksBeforeDate(DateTime asOfDate) { return 0; }
        public void LaunchTORDALORSignupPage() { }
        public void LaunchTORDALORSignupPageWithTracking(int accessPoint) { }

        public void GetObsoleteServiceList(out string[] obsoleteWarningServices, out DateTime[] obsoleteWarningDates, out string[] obsoleteServices, out DateTime[] obsoleteDates, out string[] retiredWarningServices, out DateTime[] retiredWarningDates)
        {
            obsoleteWarningServices = obsoleteServices = retiredWarningServices = new string[0];
            obsoleteWarningDates = obsoleteDates = retiredWarningDates = new DateTime[0];
        }

        public void SetObsolescenceGracePeriod() { }
        public bool IsFeatureRetired(string feature) { return false; }
        public bool IsFeatureObsolete(string feature) { return false; }
        public void GetSummaryRegister(DateTime date, ref int[] transactionTypes, ref int[] dailyCounts, ref double[] dailyAmounts, ref int[] periodCounts, ref double[] periodAmounts) { throw new COMException(NoCompany); }
        public void GetOverdueInvoicesByDate(DateTime asOfDate, int daysOld, ref DateTime[] dueDates, ref string[] numbers, ref string[] names, ref decimal[] amounts, ref string[] ids, ref int[] keys, ref decimal[] appliedAmounts, ref DateTime[] transactionDates, ref bool[] isBeginningBalance) { throw new COMException(NoCompany); }
        public void GetOverduePurchasesByDate(DateTime asOfDate, int daysOld, ref DateTime[] dueDates, ref string[] numbers, ref string[] names, ref decimal[] amounts, ref string[] ids, ref int[] keys, ref decimal[] appliedAmounts, ref DateTime[] transactionDates, ref bool[] isBeginningBalance, ref bool[] isPrepay) { throw new COMException(NoCompany); }
        public void GetARAgingByDate(DateTime asOfDate, ref int[] amountTypes, ref string[] categories, ref decimal[] amounts) { throw new COMException(NoCompany); }
        public void GetAPAgingByDate(DateTime asOfDate, ref int[] amountTypes, ref string[] categories, ref decimal[] amounts) { throw new COMException(NoCompany); }
        public void GetPeriodAccountInfo(string account, DateTime date, ref decimal balance, ref decimal budget) { throw new COMException(NoCompany); }
        public void GetYTDAccountInfo(string account, DateTime date, ref decimal balance, ref decimal budget) { throw new COMException(NoCompany); }
        public void GetAccountingPeriods(out int periodsPerYear, out int currentPeriod, out DateTime[] startDates, out DateTime[] endDates) { throw new COMException(NoCompany); }
        public void GetActiveAccountsWithGuid(out string[] ids, out int[] types, out string[] names, out string[] guids) { throw new COMException(NoCompany); }
        public void GetPeriodNetIncome(DateTime date, ref decimal revenue, ref decimal salesCost, ref decimal expenses) { throw new COMException(NoCompany); }
        public void GetYTDNetIncome(DateTime date, ref decimal revenue, ref decimal salesCost, ref decimal expenses) { throw new COMException(NoCompany); }
    }
}
