using System;
using System.Linq;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Business details sent with account provisioning. Id is nullable and may be left unset when
    /// the business is new. Every other member is a free-text string with no format enforced by
    /// this contract. That includes the phone numbers, registration and tax numbers, the address
    /// lines and the country fields. Any of them may be null.
    /// </summary>
    public interface IBusinessInfo
    {
        /// <summary>
        /// The id of the business entity.
        /// </summary>
        Guid? Id { get; }

        /// <summary>
        /// The name of the business.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The unique identifier of the entity in the external system.
        /// </summary>
        string ExternalId { get; }

        /// <summary>
        /// The External Source from which this entity was taken. 
        /// This should be a published value.
        /// </summary>
        string ExternalSource { get; }

        /// <summary>
        /// The telephone number.
        /// </summary>
        string Telephone { get; }

        /// <summary>
        /// The mobile number.
        /// </summary>
        string Mobile { get; }

        /// <summary>
        /// The site registration.
        /// </summary>
        string Website { get; }

        /// <summary>
        /// The seat of the registration body.
        /// </summary>
        string RegisteredLocation { get; }

        /// <summary>
        /// The registration number assigned by the registering body to 
        /// the business / company.
        /// </summary>
        string RegistrationNumber { get; }

        /// <summary>
        /// The localized tax registration number.
        /// </summary>
        string TaxNumber { get; }

        /// <summary>
        /// The jurisdiction, in which the business is registered.
        /// </summary>
        string RegisteredCountry { get; }

        /// <summary>
        /// The type of primary business address.
        /// </summary>
        string AddressType { get; }

        /// <summary>
        /// The first line of the address.
        /// </summary>
        string Line1 { get; }

        /// <summary>
        /// The second line of the address.
        /// </summary>
        string Line2 { get; }

        /// <summary>
        /// The city of the business address.
        /// </summary>
        string City { get; }

        /// <summary>
        /// The localized county, state or province.
        /// </summary>
        string CountyStateProvince { get; }

        /// <summary>
        /// The postal code of the business address.
        /// </summary>
        string PostalCode { get; }

        /// <summary>
        /// The country of the business address.
        /// </summary>
        string Country { get; }
    }
}
