/*
 * Supplies the company details sent when updating a business record. Name, phone, tax number and
 * address come from the current company, the external source, registered country and address type
 * come from string resources, and the external ID is the collaboration back office company ID.
 * Mobile, website, registered location and registration number are always null.
 */
using System.Text;

using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    internal partial class UpdateBusinessInfo : IUpdateBusinessInfo
    {
        #region Public properties

        public string Name
        {
            get { return Company.Instance.CompanyName; }
        }

        public string ExternalId
        {
            get { return CollaborationBackOffice.CompanyID; }
        }

        public string ExternalSource
        {
            // Same resource key as the Name of every product instance class, so both report the
            // same product name.
            get { return ResourceManager.Instance.GetString("ConnectedServicesProductName"); }
        }

        public string Telephone
        {
            get { return Company.Instance.PhoneNumber; }
        }

        public string Mobile
        {
            get { return null; }
        }

        public string Website
        {
            get { return null; }
        }

        public string RegisteredLocation
        {
            get { return null; }
        }

        public string RegistrationNumber
        {
            get { return null; }
        }

        public string TaxNumber
        {
            // The federal EIN is sent as the company stores it, with no reformatting.
            get { return Company.Instance.FederalEIN; }
        }

        public string RegisteredCountry
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeRegisteredCountry"); }
        }

        public string AddressType
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeAddressType"); }
        }

        public string Line1
        {
            // Address fields come from the company's Name member, which is separate from the
            // CompanyName string that Name returns.
            get { return Company.Instance.Name.Address1; }
        }

        public string Line2
        {
            get { return Company.Instance.Name.Address2; }
        }

        public string City
        {
            get { return Company.Instance.Name.City; }
        }

        public string CountyStateProvince
        {
            get { return Company.Instance.Name.State; }
        }

        public string PostalCode
        {
            get { return Company.Instance.Name.Zip; }
        }

        public string Country
        {
            get { return Company.Instance.Name.Country; }
        }
        #endregion
    }
}
