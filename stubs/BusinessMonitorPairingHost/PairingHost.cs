// Stand-in for the host program's IBusinessMonitorPairing export (in the real program
// Sage.Zenvato.UI's AccountantsBusinessMonitorController, which keeps the values in the open
// company's system preferences). Here the open company is what the host sets on this object, and
// the preferences are kept in memory. Sage.BusinessMonitor.Shared's BizmonPairingController
// finds it through MEF when its AssemblyName/ContainingFolder settings name this assembly.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using Sage.BusinessMonitor.Shared;

namespace BusinessMonitorPairingHost
{
    [Export(typeof(IBusinessMonitorPairing))]
    public class PairingHost : IBusinessMonitorPairing
    {
        static readonly Dictionary<PageID, string> Pages = new Dictionary<PageID, string>
        {
            { PageID.EnterCode, "Sage-Pairing-EnterCode.html" },
            { PageID.ValidateUserError, "Sage-Pairing-Error-Non-Admin.html" },
            { PageID.Error, "Sage-Pairing-EnterCode-Error.html" },
            { PageID.Success, "Sage-Pairing-EnterCode-Success.html" },
            { PageID.Loader, "Sage-Pairing-Loader.html" },
            { PageID.Pairing, "Sage-Pairing-Disconnect.html" },
            { PageID.UnpairingSuccess, "Sage-Pairing-Success-disconnect.html" },
            { PageID.UnpairingError, "Sage-Pairing-Unpair-Error.html" },
            { PageID.OtherError, "Sage-Pairing-OtherError.html" },
            { PageID.TermsAndCondition, "Sage-Pairing-TermsAndConditions.html" },
        };

        // The open company and its user.
        public string CompanyGuid { get; set; }
        public string CompanyDataPath { get; set; }
        public string CompanyServerName { get; set; } = Environment.MachineName;
        public bool UserIsAdmin { get; set; } = true;
        public string PagesFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessMonitor");

        // The company's Business Monitor preferences.
        public string StoredToken { get; set; } = string.Empty;
        public string StoredUniquenessData { get; set; } = string.Empty;

        public bool IsAdmin { get { return UserIsAdmin; } }

        public string GetCompanyGUID() { return CompanyGuid; }

        public string GetCompanyGUID(string companyId)
        {
            throw new NotImplementedException("IBusinessMonitorPairing.GetCompanyGUID(string companyId) not implemented in: " + GetType().Name);
        }

        public string GetCompanyDataPath() { return CompanyDataPath; }

        public string GetCompanyDataServerName() { return CompanyServerName; }

        public bool SaveUniquenessData(string uniquenessSerialization)
        {
            StoredUniquenessData = uniquenessSerialization;
            return true;
        }

        public string GetUniquenessData() { return StoredUniquenessData; }

        public bool SaveToken(Token token)
        {
            StoredToken = token.KeyAndToken;
            return true;
        }

        public bool DeleteToken(Token token)
        {
            StoredToken = string.Empty;
            return true;
        }

        public string GetToken() { return StoredToken; }

        public string GetToken(string companyId)
        {
            throw new NotImplementedException("IBusinessMonitorPairing.GetToken(string companyId) not implemented in: " + GetType().Name);
        }

        public bool IsPaired { get { return CompanyGuid != null && !string.IsNullOrEmpty(StoredToken); } }

        /// <summary>Null for a page the host has none for.</summary>
        public string GetPage(PageID page_id)
        {
            string file;
            return Pages.TryGetValue(page_id, out file) ? Path.Combine(PagesFolder, file) : null;
        }
    }
}
