/*
 * Exposes to COM clients a set of host-application operations, including permissions, commands,
 * windows, merchant credentials, stored values and direct-deposit figures. Every member forwards
 * straight to ZenvatoApp.Instance.PAWApp and returns its result unchanged. The only exception is
 * ProductTypeCode, which casts the result to int. The class holds no state of its own, so all
 * instances share the one host object. Instance creates that object lazily under a lock on first
 * use.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the IAppObj interface named by
    /// ComDefaultInterface, under the class GUID taken from COMInterfaceDefs.
    /// </summary>
    [
    Guid(COMInterfaceDefs.AppObjClassGuid),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(IAppObj))
    ]
    public class AppObjClass : IAppObj
    {
        /// <summary>
        /// The constructor is internal, so instances can only be made inside this assembly and then
        /// handed to COM callers.
        /// </summary>
        internal AppObjClass()
        {
        }

        #region IAppObj Members

        public Interop.WelvivioServer.WelvivioAccessLevel GetUserAccessLevel(Interop.WelvivioServer.WelvivioPermissionTaskType task)
        {
            return ZenvatoApp.Instance.PAWApp.GetUserAccessLevel(task);
        }

        public bool CurrentUserHasFullAccess(Interop.WelvivioServer.WelvivioPermissionSummaryType task)
        {
            return ZenvatoApp.Instance.PAWApp.CurrentUserHasFullAccess(task);
        }

        /// <summary>
        /// Optional lets COM callers leave out arg; whatever value arrives is passed on to the host
        /// as it is.
        /// </summary>
        public void ExecuteCommand(string cmd, [Optional] object arg)
        {
            ZenvatoApp.Instance.PAWApp.ExecuteCommand(cmd, arg);
        }

        public void CloseHTMLWindow(string name)
        {
            ZenvatoApp.Instance.PAWApp.CloseHTMLWindow(name);
        }

        public void LaunchIEWindow(string url)
        {
            ZenvatoApp.Instance.PAWApp.LaunchIEWindow(url);
        }

        public void OpenTransactionCenter(Interop.WelvivioServer.PeachTransactionCenterObjects streamId)
        {
            ZenvatoApp.Instance.PAWApp.OpenTransactionCenter(streamId);
        }

        public string CustomerNumber
        {
            get
            {
                return ZenvatoApp.Instance.PAWApp.CustomerNumber;
            }
        }

        public string SerialNumber
        {
            get
            {
                return ZenvatoApp.Instance.PAWApp.SerialNumber;
            }
        }

        /// <summary>
        /// The merchant user ID and password are held by the host; these four members only read or
        /// write them through it, and only the password's length is ever returned.
        /// </summary>
        public string GetUserIDToMerchant()
        {
            return ZenvatoApp.Instance.PAWApp.GetUserIDToMerchant();
        }

        public Int16 GetUserPasswordToMerchantLength()
        {
            return ZenvatoApp.Instance.PAWApp.GetUserPasswordToMerchantLength();
        }

        public void SetUserIDToMerchant(string value)
        {
            ZenvatoApp.Instance.PAWApp.SetUserIDToMerchant(value);
        }

        public void SetUserPasswordToMerchant(string value)
        {
            ZenvatoApp.Instance.PAWApp.SetUserPasswordToMerchant(value);
        }

        public void RunSCExport()
        {
            ZenvatoApp.Instance.PAWApp.RunSCExport();
        }

        public void SetOTMValue(string key, Int16 value)
        {
            ZenvatoApp.Instance.PAWApp.SetOTMValue(key, value);
        }
        public Int16 GetOTMValue(string key)
        {
            return ZenvatoApp.Instance.PAWApp.GetOTMValue(key);
        }

        public void LaunchServicePage(int nServiceID, string sOSRC)
        {
            ZenvatoApp.Instance.PAWApp.LaunchServicePage(nServiceID, sOSRC);
        }

        public decimal GetDirDepCreditLimit()
        {
            return ZenvatoApp.Instance.PAWApp.GetDirDepCreditLimit();
        }

        /// <summary>
        /// Both outputs are typed object, so the count and total come back in whatever form the
        /// host supplies.
        /// </summary>
        public void GetDirDepPaycheckCountAndAmount(out object PaycheckCount, out object PaycheckTotal)
        {
            ZenvatoApp.Instance.PAWApp.GetDirDepPaycheckCountAndAmount(out PaycheckCount, out PaycheckTotal);
        }

        public DateTime GetDirDepPaycheckCutoffDate()
        {
            return ZenvatoApp.Instance.PAWApp.GetDirDepPaycheckCutoffDate();
        }

        public int GetDirDepPreNoteCount()
        {
            return ZenvatoApp.Instance.PAWApp.GetDirDepPreNoteCount();
        }

        /// <summary>
        /// Returns the host's int result as is, even though the name reads like a yes or no
        /// question.
        /// </summary>
        public int AnyUnprocessedDirDepPaychecksBeforeDate(DateTime AsOfDate)
        {
            return ZenvatoApp.Instance.PAWApp.AnyUnprocessedDirDepPaychecksBeforeDate(AsOfDate);
        }

        public int ProductTypeCode
        {
            // The host value is cast to int so COM clients receive a plain integer rather than the
            // host's enum type.
            get { return (int)ZenvatoApp.Instance.PAWApp.ProductTypeCode; }
        }

        public string DataPath
        {
            get { return ZenvatoApp.Instance.PAWApp.DataPath; }
        }

        public void OpenCompany(string path)
        {
            ZenvatoApp.Instance.PAWApp.OpenCompany(path);
        }

        public void LaunchTORDALORSignupPage()
        {
            ZenvatoApp.Instance.PAWApp.LaunchTORDALORSignupPage();
        }

        public void LaunchTORDALORSignupPageWithTracking(int accessPoint)
        {
            ZenvatoApp.Instance.PAWApp.LaunchTORDALORSignupPageWithTracking(accessPoint);
        }

        #endregion
    }
}
