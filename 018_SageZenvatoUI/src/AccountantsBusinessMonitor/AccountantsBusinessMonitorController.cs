/*
 * Connects the program to a business-monitor pairing service and hands pairing data and page
 * locations to whoever imports the `IBusinessMonitorPairing` contract. Company identity, data path
 * and admin status are read live from the current company context. The uniqueness id and auth
 * token are persisted through `BusinessMonitorSystemPreferences`: each save creates a new
 * preferences object, sets one property and calls `Save`, and each read creates a new object and
 * returns the property. `IsPaired` is derived from the stored token. `GetPage` maps page IDs to
 * HTML files in a folder fixed at construction.
 */
using Sage.BusinessMonitor.Shared;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.AccountantsBusinessMonitor
{    
    /// <summary>
    /// Exported under the interface contract, so composition can supply this class to any importer
    /// of `IBusinessMonitorPairing`.
    /// </summary>
    [Export(typeof(IBusinessMonitorPairing))]
    public class AccountantsBusinessMonitorController: IBusinessMonitorPairing
    {
        /// <summary>
        /// Backing field for `Instance`; it stays null until the first access of that property.
        /// </summary>
        private static AccountantsBusinessMonitorController s_accountantsBusinessMonitorController;

        /// <summary>
        /// These are bare file names; `GetPage` joins each one to `BaseDirectoryPath` to form a
        /// full path.
        /// </summary>
        private readonly string ENTER_CODE_PAGE = "Sage-Pairing-EnterCode.html";
        private readonly string NON_ADMIN_USER_PAGE = "Sage-Pairing-Error-Non-Admin.html";
        private readonly string ENTER_CODE_ERROR_PAGE = "Sage-Pairing-EnterCode-Error.html";
        private readonly string ENTER_CODE_SUCCESS_PAGE = "Sage-Pairing-EnterCode-Success.html";
        private readonly string LOADER_PAGE = "Sage-Pairing-Loader.html";
        private readonly string UNPAIR_PAGE = "Sage-Pairing-Disconnect.html";
        private readonly string UNPAIR_SUCCESS = "Sage-Pairing-Success-disconnect.html";
        private readonly string UNPAIR_ERROR = "Sage-Pairing-Unpair-Error.html";
        private readonly string OTHER_ERROR = "Sage-Pairing-OtherError.html";
        private readonly string TERMS_CONDITIONS = "Sage-Pairing-TermsAndConditions.html";

        private AccountantsBusinessMonitorController()
        {
            BaseDirectoryPath = Path.Combine (ZenvatoPaths.ProductServicesPath, "BusinessMonitor");
        }

        /// <summary>
        /// Creates the controller on first access, and every later access returns that same object.
        /// </summary>
        public static AccountantsBusinessMonitorController Instance
        {
            get
            {
                if (s_accountantsBusinessMonitorController == null)
                {
                    s_accountantsBusinessMonitorController = new AccountantsBusinessMonitorController();
                }
                return s_accountantsBusinessMonitorController;
            }
        }

        public void LaunchServiceScreen()
        {
            // The view receives this controller as its `PairingController`.
            var pairingView = new AccountantsBusinessMonitor.BizmonPairing.BizmonPairingView
            {
                PairingController = this
            };

            // `ShowDialog` is modal, so this call blocks until the pairing window closes.
            pairingView.ShowDialog();
        }

        /// <summary>
        /// Set once in the constructor and read by `GetPage`.
        /// </summary>
        private string BaseDirectoryPath { get; set; }

        /// <summary>
        /// Gets IsAdmin information from the CompanyContext.
        /// </summary>
        public bool IsAdmin { get { return CompanyContext.Instance.CurrentUser.IsAdmin; } }

        /// <summary>
        /// Gets the company GUID from the CompanyContext.
        /// </summary>
        public string GetCompanyGUID()
        {
            // The default `Guid.ToString()` format gives 32 hex digits in hyphenated groups.
            return CompanyContext.Instance.CompanyGuid.ToString();
        }

        public string GetCompanyGUID(string companyId)
        {
            throw new NotImplementedException("IBusinessMonitorPairing.GetCompanyGUID(string companyId) not implemented in: " + this.GetType().Name);
        }

        /// <summary>
        /// Gets the Company data path.
        /// </summary>
        public string GetCompanyDataPath()
        {
            return CompanyContext.Instance.CompanyDataPath;
        }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        public string GetCompanyDataServerName()
        {
            // Taken from the data-access manager's default server, not from the company context.
            return Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.DefaultServer;
        }

        /// <summary>
        /// Returns true on every path that does not throw; a failing `Save` surfaces as an
        /// exception rather than as false.
        /// </summary>
        public bool SaveUniquenessData(string uniquenessSerialization)
        {
            BusinessMonitorSystemPreferences businessMonitorSystemPreferencesTemp = new BusinessMonitorSystemPreferences();
            businessMonitorSystemPreferencesTemp.CompanyBizMonitorId = uniquenessSerialization;
            businessMonitorSystemPreferencesTemp.Save();
            return true;
        }

        /// <summary>
        /// No value is cached in the controller, so each call reads from a newly created
        /// preferences object.
        /// </summary>
        public string GetUniquenessData()
        {
            BusinessMonitorSystemPreferences businessMonitorSystemPreferencesTemp = new BusinessMonitorSystemPreferences();
            return businessMonitorSystemPreferencesTemp.CompanyBizMonitorId;
        }

        /// <summary>
        /// Stores the token's `KeyAndToken` string, and `IsPaired` treats any non-empty stored
        /// value as paired.
        /// </summary>
        public bool SaveToken(Token token)
        {
            BusinessMonitorSystemPreferences businessMonitorSystemPreferencesTemp = new BusinessMonitorSystemPreferences();
            businessMonitorSystemPreferencesTemp.CompanyBizMonitorAuthToken = token.KeyAndToken;
            businessMonitorSystemPreferencesTemp.Save();
            return true;
        }

        /// <summary>
        /// Saving an empty string as the token makes `IsPaired` return false afterwards.
        /// </summary>
        public bool DeleteToken(Token token)
        {
            BusinessMonitorSystemPreferences businessMonitorSystemPreferencesTemp = new BusinessMonitorSystemPreferences();
            businessMonitorSystemPreferencesTemp.CompanyBizMonitorAuthToken = String.Empty;
            businessMonitorSystemPreferencesTemp.Save();
            return true;
        }

        /// <summary>
        /// Returns the raw stored string, which is empty after `DeleteToken`.
        /// </summary>
        public string GetToken()
        {
            BusinessMonitorSystemPreferences businessMonitorSystemPreferencesTemp = new BusinessMonitorSystemPreferences();
            return businessMonitorSystemPreferencesTemp.CompanyBizMonitorAuthToken;
        }

        public string GetToken(string companyId)
        {
            throw new NotImplementedException("IBusinessMonitorPairing.GetToken(string companyId) not implemented in: " + this.GetType().Name);
        }

        public bool IsPaired
        {
            get
            {
                // Only paired if a company is open, it's not archived, and it's not the sample company.
                var isPaired = false;
                // `&&` short-circuits, so preferences are read only when all three conditions
                // hold; otherwise the result is false whatever token is stored.
                if(CompanyContext.Instance.CompanyIsOpen  && !Company.Instance.IsArchivedCoOrExpired && !CompanyHelper.IsSampleCompany())
                {

                    BusinessMonitorSystemPreferences businessMonitorSystemPreferencesTemp = new BusinessMonitorSystemPreferences();
                    // A null token and an empty token both count as not paired.
                    isPaired = !String.IsNullOrEmpty(businessMonitorSystemPreferencesTemp.CompanyBizMonitorAuthToken);
                }
                
                return isPaired;
            }
        }

        /// <summary>
        /// Returns a full path, or null for an ID not listed below; for example, `PageID.Success`
        /// gives `...\BusinessMonitor\Sage-Pairing-EnterCode-Success.html`.
        /// </summary>
        public string GetPage(PageID pageID)
        {
            string path = null;
            switch(pageID)
            {
                case PageID.EnterCode:
                    path = Path.Combine(BaseDirectoryPath, ENTER_CODE_PAGE);
                    break;
                case PageID.ValidateUserError:
                    path = Path.Combine(BaseDirectoryPath, NON_ADMIN_USER_PAGE);
                    break;
                case PageID.Success:
                    path = Path.Combine(BaseDirectoryPath, ENTER_CODE_SUCCESS_PAGE);
                    break;
                case PageID.Error:
                    path = Path.Combine(BaseDirectoryPath, ENTER_CODE_ERROR_PAGE);
                    break;
                case PageID.Loader:
                    path = Path.Combine(BaseDirectoryPath, LOADER_PAGE);
                    break;
                case PageID.Pairing:
                    path = Path.Combine(BaseDirectoryPath, UNPAIR_PAGE);
                    break;
                case PageID.UnpairingSuccess:
                    path = Path.Combine(BaseDirectoryPath, UNPAIR_SUCCESS);
                    break;
                case PageID.UnpairingError:
                    path = Path.Combine(BaseDirectoryPath, UNPAIR_ERROR);
                    break;
                case PageID.OtherError:                    
                    path = Path.Combine(BaseDirectoryPath, OTHER_ERROR);
                    break;
                case PageID.TermsAndCondition:
                    path = Path.Combine(BaseDirectoryPath, TERMS_CONDITIONS);
                    break;
                // Unlisted IDs leave `path` null, so callers must handle a null return.
                default:
                    break;
            }
            return path;
        }
    }
}
