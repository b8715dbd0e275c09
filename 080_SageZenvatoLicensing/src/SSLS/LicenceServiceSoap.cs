using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Sage.Zenvato.Licensing.SSLS
{
    /// <summary>
    /// SOAP client of the licensing web service (document/literal, one request element and one
    /// response element per operation, in the service's types namespace). The address is given by
    /// the caller (app setting LicenseServiceURL, else the default URL).
    /// </summary>
    [WebServiceBinding(Name = "LicenceServiceSoap", Namespace = LicenceServiceSoap.TypesNamespace)]
    [DesignerCategory("code")]
    public class LicenceServiceSoap : SoapHttpClientProtocol
    {
        public const string TypesNamespace = "http://licence.lic.ssdp.sage.com/types";

        public LicenceServiceSoap(string url)
        {
            Url = url;
        }

        [SoapDocumentMethod("GetSessionID", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetSessionIDResponse", Namespace = TypesNamespace)]
        public GetSessionIDResponse GetSessionID([XmlElement("GetSessionID", Namespace = TypesNamespace)] GetSessionID request)
        {
            return (GetSessionIDResponse)Invoke("GetSessionID", new object[] { request })[0];
        }

        [SoapDocumentMethod("CloseSession", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CloseSessionResponse", Namespace = TypesNamespace)]
        public CloseSessionResponse CloseSession([XmlElement("CloseSession", Namespace = TypesNamespace)] CloseSession request)
        {
            return (CloseSessionResponse)Invoke("CloseSession", new object[] { request })[0];
        }

        [SoapDocumentMethod("RegisterSoftwareInstallation", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RegisterSoftwareInstallationResponse", Namespace = TypesNamespace)]
        public RegisterSoftwareInstallationResponse RegisterSoftwareInstallation([XmlElement("RegisterSoftwareInstallation", Namespace = TypesNamespace)] RegisterSoftwareInstallation request)
        {
            return (RegisterSoftwareInstallationResponse)Invoke("RegisterSoftwareInstallation", new object[] { request })[0];
        }

        [SoapDocumentMethod("UnregisterSoftwareInstallation", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("UnregisterSoftwareInstallationResponse", Namespace = TypesNamespace)]
        public UnregisterSoftwareInstallationResponse UnregisterSoftwareInstallation([XmlElement("UnregisterSoftwareInstallation", Namespace = TypesNamespace)] UnregisterSoftwareInstallation request)
        {
            return (UnregisterSoftwareInstallationResponse)Invoke("UnregisterSoftwareInstallation", new object[] { request })[0];
        }

        [SoapDocumentMethod("RegisterSoftware", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RegisterSoftwareResponse", Namespace = TypesNamespace)]
        public RegisterSoftwareResponse RegisterSoftware([XmlElement("RegisterSoftware", Namespace = TypesNamespace)] RegisterSoftware request)
        {
            return (RegisterSoftwareResponse)Invoke("RegisterSoftware", new object[] { request })[0];
        }

        [SoapDocumentMethod("RegisterCustomerAndSoftware", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RegisterCustomerAndSoftwareResponse", Namespace = TypesNamespace)]
        public RegisterCustomerAndSoftwareResponse RegisterCustomerAndSoftware([XmlElement("RegisterCustomerAndSoftware", Namespace = TypesNamespace)] RegisterCustomerAndSoftware request)
        {
            return (RegisterCustomerAndSoftwareResponse)Invoke("RegisterCustomerAndSoftware", new object[] { request })[0];
        }

        [SoapDocumentMethod("GetCustomerEntitlement", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetCustomerEntitlementResponse", Namespace = TypesNamespace)]
        public GetCustomerEntitlementResponse GetCustomerEntitlement([XmlElement("GetCustomerEntitlement", Namespace = TypesNamespace)] GetCustomerEntitlement request)
        {
            return (GetCustomerEntitlementResponse)Invoke("GetCustomerEntitlement", new object[] { request })[0];
        }

        [SoapDocumentMethod("GetSoftwareInstallations", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetSoftwareInstallationsResponse", Namespace = TypesNamespace)]
        public GetSoftwareInstallationsResponse GetSoftwareInstallations([XmlElement("GetSoftwareInstallations", Namespace = TypesNamespace)] GetSoftwareInstallations request)
        {
            return (GetSoftwareInstallationsResponse)Invoke("GetSoftwareInstallations", new object[] { request })[0];
        }
    }
}
