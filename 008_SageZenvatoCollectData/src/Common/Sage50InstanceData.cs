using System;

namespace Sage.Zenvato.CollectData.Common
{
    /// <summary>
    /// The product and company facts a collection session is started with (serial number, customer
    /// account, edition, seats, company identity and address, the user's sign-in token); every data
    /// model is stamped with them and the managers decide from them whether to collect.
    /// </summary>
    public class Sage50InstanceData
    {
        private readonly string m_sessionToken;

        /// <summary>A session started without product facts: nothing is known, so nothing is collected.</summary>
        public Sage50InstanceData()
        {
            AtlasCustomerId = string.Empty;
            SerialNumber = string.Empty;
            Version = string.Empty;
            ProductYear = string.Empty;
            CompanyGuid = Guid.Empty.ToString();
        }

        public Sage50InstanceData(string serialNumber, string customerID, bool isProductActivated, string marketingProductNumber,
            int productType, int seatCount, int minorRelease, bool isEducational, bool isBetaUser, int salesChannel, bool isTrial,
            Guid companyGuid, bool isSampleCompany, string companyName, string companyFEIN, string companyStreet1,
            string companyStreet2, string companyCity, string companyProvState, string companyCountry, string companyPostalZip,
            string sageIDToken)
        {
            SerialNumber = serialNumber ?? string.Empty;
            AtlasCustomerId = customerID ?? string.Empty;
            IsKeycodeEntered = isProductActivated && SerialNumber.Length > 0;
            ProductYear = marketingProductNumber ?? string.Empty;
            Version = ProductYear + "." + minorRelease;
            ProductTypeCode = productType;
            SeatCount = seatCount;
            IsEducationFlavor = isEducational;
            IsBetaUser = isBetaUser;
            SalesChannel = salesChannel;
            IsTrialEdition = isTrial;
            CompanyGuid = companyGuid.ToString();
            IsSampleCompany = isSampleCompany;
            CompanyName = companyName;
            CompanyFEIN = companyFEIN;
            CompanyStreet1 = companyStreet1;
            CompanyStreet2 = companyStreet2;
            CompanyCity = companyCity;
            CompanyProvState = companyProvState;
            CompanyCountry = companyCountry;
            CompanyPostalZip = companyPostalZip;
            m_sessionToken = sageIDToken;
            SageIDToken = sageIDToken;
        }

        public string SerialNumber { get; private set; }
        public string AtlasCustomerId { get; private set; }
        public bool IsKeycodeEntered { get; private set; }
        public string ProductYear { get; private set; }
        public string Version { get; private set; }
        public int ProductTypeCode { get; private set; }
        public int SeatCount { get; private set; }
        public bool IsEducationFlavor { get; private set; }
        public bool IsBetaUser { get; private set; }
        public int SalesChannel { get; private set; }
        public bool IsTrialEdition { get; private set; }
        public string CompanyGuid { get; private set; }
        public bool IsSampleCompany { get; private set; }
        public string CompanyName { get; private set; }
        public string CompanyFEIN { get; private set; }
        public string CompanyStreet1 { get; private set; }
        public string CompanyStreet2 { get; private set; }
        public string CompanyCity { get; private set; }
        public string CompanyProvState { get; private set; }
        public string CompanyCountry { get; private set; }
        public string CompanyPostalZip { get; private set; }

        /// <summary>The sign-in token uploads that need one are sent with; empty while cleared.</summary>
        public string SageIDToken { get; private set; }

        /// <summary>
        /// A machine whose collect-data services are pointed away from the product's own (the
        /// settings CollectDataURL / CollectDataTokenURL) belongs to an internal user.
        /// </summary>
        public bool IsInternalUser
        {
            get { return CollectDataWebService.RequestRedirected || CollectDataWebService.TokenRequestRedirected; }
        }

        /// <summary>Takes up again the token the session was started with.</summary>
        public void RetreiveToken()
        {
            SageIDToken = m_sessionToken;
        }

        /// <summary>Drops the token, so the next upload pass sends only what needs none.</summary>
        public void ClearToken()
        {
            SageIDToken = string.Empty;
        }
    }
}
