/*
 * Describes the running application to the service fabric. Application name, provider and country
 * come from string resources, the version from the product flavor, and license data is a JSON
 * object built from serial number and company values. Two optional auth identifiers are parsed
 * from payment preferences, which are created on first use and then kept for the life of the
 * instance, so repeated reads share one PaymentSystemPreferences object.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Banking.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Newtonsoft.Json;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IServiceFabricInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class ServiceFabricInfo : IServiceFabricInfo
    {
        /// <summary>
        /// Backing fields for the lazily created preference properties at the end of the class;
        /// each is null until its property is first read.
        /// </summary>
        private BankingSystemPrefs m_bankingPrefs;
        private PaymentSystemPreferences m_paymentPrefs;

        #region Public properties implementation of IServiceFabricInfo

        public string Application
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeApplication"); }
        }

        public string Version
        {
            get { return FlavorManager.GetFullVersion(); }
        }

        public string Provider
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeBackOfficeID"); }
        }

        public string LicenseData
        {
            // Every value is a string, so the result is a flat JSON object with the five keys
            // customerId, stockCode, productYear, serialNumber and companyId. The serial number is
            // read twice, once to derive the flavor used as stockCode and once as it is.
            get
            {
                // serialize up to use for authId
                var licenseData = new Dictionary<string, string>
                {
                    {"customerId", SerialNumberManager.Instance.CustomerID},
                    {"stockCode", Convert.ToString(FlavorManager.GetFlavor(SerialNumberManager.Instance.CurrentSerialNumber))},
                    {"productYear", FlavorManager.GetMarketingProductNumber().ToString()},
                    {"serialNumber", SerialNumberManager.Instance.CurrentSerialNumber},
                    {"companyId", Company.Instance.Guid.ToString()}
                };
            return JsonConvert.SerializeObject(licenseData);
            }
        }

        public Nullable<Guid> AuthOrganizationId
        {
            get
            {
                // Reading this property creates the payment preferences object if it does not
                // exist yet.
                string id = PaymentCloudSysPrefs.OrganizationId;
                Guid guid;
                // An empty or unparsable ID yields null instead of throwing, so the auth field
                // stays null until the preferences hold a valid GUID string.
                if (!string.IsNullOrEmpty(id) && System.Guid.TryParse(id,out guid))
                    return guid;
                else
                    return null;
            }
        }

        public Nullable<Guid> AuthCompanyId
        {
            get
            {
                string id = PaymentCloudSysPrefs.CompanyId;
                Guid guid;
                // Same rule as AuthOrganizationId: empty or non-GUID text gives null.
                if (!string.IsNullOrEmpty(id) && System.Guid.TryParse(id, out guid))
                    return guid;
                else
                    return null;
            }
        }

        public string  AuthCountryCode
        {
            get
            {
                // Uses the same resource key as UpdateBusinessInfo.RegisteredCountry, so both
                // report one country.
                return ResourceManager.Instance.GetString("ConnectedBridgeRegisteredCountry");
            }
        }

        private BankingSystemPrefs BankingCloudSysPrefs
        {
            // Creates the preferences object on first access and returns that same object
            // afterward.
            get { if (m_bankingPrefs == null) m_bankingPrefs = new BankingSystemPrefs(); return m_bankingPrefs; }
        }

        private PaymentSystemPreferences PaymentCloudSysPrefs
        {
            get { if (m_paymentPrefs == null) m_paymentPrefs = new PaymentSystemPreferences(); return m_paymentPrefs; }
        }
        #endregion
    }
}
