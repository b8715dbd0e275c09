/*
 * Exposes the current company's details from the Company singleton as a business contract, reading
 * them again on every property access. Empty local values are returned as null. The cloud business
 * id is null until one is set. Several fields are fixed at null, and a few come from resource
 * strings.
 */
using System;

using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    class BusinessInfo : IBusinessInfo
    {
        public Guid? Id 
        {
            get
            {
                // Guid.Empty means no cloud business is recorded yet, so null is reported instead
                // of an empty id.
                if (Company.Instance.CloudBusinessId != Guid.Empty)
                    return Company.Instance.CloudBusinessId;
                else
                    return null;
            }
        }
        
        public string Name { get { return Company.Instance.CompanyName; } }
        /// <summary>
        /// The external id comes from CollaborationBackOffice rather than from Company.
        /// </summary>
        public string ExternalId { get { return CollaborationBackOffice.CompanyID; } }
        public string ExternalSource { get { return Zenvato.Common.ResourceManager.Instance.GetString("ConnectedServicesProductName"); } }

        /// <summary>
        /// Empty strings become null so the contract never carries an empty value; the tax number
        /// and address properties below follow the same rule.
        /// </summary>
        public string Telephone { get { return (string.IsNullOrEmpty(Company.Instance.PhoneNumber) ? null : Company.Instance.PhoneNumber); } }
        public string Mobile { get { return null; } }

        public string Website { get { return null; } }
        public string RegisteredLocation { get { return null; } }
        public string RegistrationNumber { get { return null; } }

        // Internal Company Info
        public string TaxNumber { get { return (string.IsNullOrEmpty(Company.Instance.FederalEIN) ? null : Company.Instance.FederalEIN); } }
        public string RegisteredCountry { get { return Zenvato.Common.ResourceManager.Instance.GetString("ConnectedBridgeRegisteredCountry"); } }

        // Internal Company Address
        public string AddressType { get { return Zenvato.Common.ResourceManager.Instance.GetString("ConnectedBridgeAddressType"); } }
        /// <summary>
        /// Address parts are read from Company.Instance.Name, and each empty part is sent as null.
        /// </summary>
        public string Line1 { get { return (string.IsNullOrEmpty(Company.Instance.Name.Address1) ? null : Company.Instance.Name.Address1); } }
        public string Line2 { get { return (string.IsNullOrEmpty(Company.Instance.Name.Address2) ? null : Company.Instance.Name.Address2); } }
        public string City { get { return (string.IsNullOrEmpty(Company.Instance.Name.City) ? null : Company.Instance.Name.City); } }
        public string CountyStateProvince { get { return (string.IsNullOrEmpty(Company.Instance.Name.State) ? null : Company.Instance.Name.State); } }
        public string PostalCode { get { return (string.IsNullOrEmpty(Company.Instance.Name.Zip) ? null : Company.Instance.Name.Zip); } }
        public string Country { get { return (string.IsNullOrEmpty(Company.Instance.Name.Country) ? null : Company.Instance.Name.Country); } }
    }
}
