using System;
using System.Xml.Serialization;

namespace Sage.Zenvato.Licensing.SSLS
{
    // Data types of the licensing web service, in its types namespace.

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class Property
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class Address
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string TownOrCity { get; set; }
        public string CountyOrState { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class Contact
    {
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public Address Address { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string MobileNumber { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class CustomerDetails
    {
        public string CompanyName { get; set; }
        public Address CompanyAddress { get; set; }
        public Contact PrimaryContact { get; set; }
        public string NumberEmployees { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class Software
    {
        public string SoftwareID { get; set; }
        public string SerialNumber { get; set; }
        public string VersionID { get; set; }
        public string HardwareSignature { get; set; }
        public Property[] Properties { get; set; }
    }

    // Requests and responses, one pair per operation.

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class GetSessionID
    {
        public string SerialNumber { get; set; }
        public string SourceID { get; set; }
        public string SourceVersion { get; set; }
        public DateTime ClientDateTime { get; set; }
        public string Locale { get; set; }
        public Property[] AdditionalInfo { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class GetSessionIDResponse
    {
        public string SessionID { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class CloseSession
    {
        public string SessionID { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class CloseSessionResponse
    {
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class RegisterSoftwareInstallation
    {
        public string SessionID { get; set; }
        public string SerialNumber { get; set; }
        public string SoftwareID { get; set; }
        public string VersionID { get; set; }
        public string HardwareSignature { get; set; }
        public DateTime RegistrationDate { get; set; }
        public Property[] Properties { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class RegisterSoftwareInstallationResponse
    {
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class UnregisterSoftwareInstallation
    {
        public string SessionID { get; set; }
        public string SerialNumber { get; set; }
        public string SoftwareID { get; set; }
        public string VersionID { get; set; }
        public string HardwareSignature { get; set; }
        public Property[] Properties { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class UnregisterSoftwareInstallationResponse
    {
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class RegisterSoftware
    {
        public string SessionID { get; set; }
        public Software Software { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class RegisterSoftwareResponse
    {
        public string SignedEntitlements { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class RegisterCustomerAndSoftware
    {
        public string SourceID { get; set; }
        public string SourceVersion { get; set; }
        public string Locale { get; set; }
        public CustomerDetails Customer { get; set; }
        public Software Software { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class RegisterCustomerAndSoftwareResponse
    {
        public string AccountNumber { get; set; }
        public string SignedEntitlements { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class GetCustomerEntitlement
    {
        public string SessionID { get; set; }
        public string HardwareSignature { get; set; }
        public Property[] Properties { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class GetCustomerEntitlementResponse
    {
        public string SignedEntitlements { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class GetSoftwareInstallations
    {
        public string SessionID { get; set; }
        public string SoftwareID { get; set; }
        public string SerialNumber { get; set; }
        public string VersionID { get; set; }
    }

    [XmlType(Namespace = LicenceServiceSoap.TypesNamespace)]
    public class GetSoftwareInstallationsResponse
    {
        public string SignedSoftwareInstallations { get; set; }
    }
}
