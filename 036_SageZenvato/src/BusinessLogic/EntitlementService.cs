using System;
using System.Globalization;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Licensing;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// What the company's licence entitles it to: read from the signed entitlements document that
    /// the licensing service (080) fetches and keeps. Without a valid, signed document (no licence,
    /// or the licence server refusing) every entitlement reads as none.
    /// </summary>
    public partial class EntitlementService
    {
        // Entitlement values sit in the document as Property elements: a name, then the value as
        // the last child (the form the activation code takes, 080 EntitlementsBase).
        private const string XPATH_PROPERTY_VALUE = "//Property[normalize-space(*[1]) = '{0}']/*[last()]";
        private const string XPATH_ISSUED_DATE = "//Entitlement//IssuedDate";

        internal EntitlementService()
        {
        }

        /// <summary>
        /// The date the one-time payroll allowance was given; sent with the next refresh.
        /// </summary>
        public DateTime RefreshOneTimeAllowanceDate { get; set; }

        /// <summary>Fetches the entitlements again for the current serial number.</summary>
        public bool Refresh()
        {
            string serialNumber = SerialNumberManager.Instance.CurrentSerialNumber;
            if (string.IsNullOrEmpty(serialNumber))
            {
                return false;
            }
            return new Sage50ActivationService().FetchEntitlements(serialNumber);
        }

        /// <summary>The text at the path in the signed document; empty when not held or not valid.</summary>
        public string Lookup(string XPath)
        {
            Entitlements entitlements = Sage50ActivationService.Entitlements;
            if (entitlements == null || !entitlements.IsValid)
            {
                return string.Empty;
            }
            return entitlements.Lookup(XPath);
        }

        public DateTime IssuedDate
        {
            get { return ToDate(Lookup(XPATH_ISSUED_DATE)); }
        }

        public SoftwareSubscriptionLevel CurrentSoftwareSubscriptionLevel
        {
            get
            {
                SoftwareSubscriptionLevel level;
                return Enum.TryParse(GetProperty("sage.softwaresubscriptionlevel"), true, out level) ? level : SoftwareSubscriptionLevel.StandAlone;
            }
        }

        public BusinessCareLevel CurrentBusinessCareLevel
        {
            get
            {
                BusinessCareLevel level;
                return Enum.TryParse(GetProperty("sage.businesscarelevel"), true, out level) ? level : BusinessCareLevel.None;
            }
        }

        public bool LiveChatEntitled
        {
            get { return ToBool(GetProperty("sage.livechat")); }
        }

        public bool LiveChatHasExpandedAccess
        {
            get { return ToBool(GetProperty("sage.livechatexpanded")); }
        }

        public DateTime GetSoftwareSubscriptionStartDate() { return ToDate(GetProperty("sage.softwaresubscriptionstartdate")); }
        public DateTime GetSoftwareSubscriptionEndDate() { return ToDate(GetProperty("sage.softwaresubscriptionenddate")); }
        public DateTime GetBusinessCareSubscriptionEndDate() { return ToDate(GetProperty("sage.businesscareenddate")); }
        public DateTime GetPayrollSubscriptionEndDate() { return ToDate(GetProperty("sage.payrollsubscriptionenddate")); }
        public DateTime GetPayrollOneTimeAllowance() { return ToDate(GetProperty("sage.payrollonetimeallowance")); }
        public bool GetSageDriveMultiUserEnabled() { return ToBool(GetProperty("sage.sagedrivemultiuser")); }
        public bool GetIsCloudHosted() { return ToBool(GetProperty("sage.cloudhosted")); }
        public string GetEvdaviaRegistration() { return GetProperty("sage.evdaviaregistration"); }
        public int GetFCOGracePeriodDays() { return ToInt(GetProperty("sage.fcograceperioddays")); }
        public int GetAIDCMonthlyCredits() { return ToInt(GetProperty("sage.aidcmonthlycredits")); }
        public int GetCompanyTieringLimit() { return ToInt(GetProperty("sage.companytieringlimit")); }
        public int GetCompanyTieringDefaultLimit() { return ToInt(GetProperty("sage.companytieringdefaultlimit")); }

        private string GetProperty(string name)
        {
            return Lookup(string.Format(XPATH_PROPERTY_VALUE, name)).Trim();
        }

        private static DateTime ToDate(string value)
        {
            DateTime date;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
        }

        private static int ToInt(string value)
        {
            int number;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
        }

        private static bool ToBool(string value)
        {
            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "1";
        }
    }
}
