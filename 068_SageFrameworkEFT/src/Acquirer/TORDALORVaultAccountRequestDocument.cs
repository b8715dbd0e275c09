/*
 * Builds a request that creates a vault account, sending company details and a contact name taken
 * from SystemValues, and reads the reply through TORDALORVaultAccountResponseDocument.
 * BuildDocument starts a fresh Request_v1 document, then adds the comment, the application block
 * and a VaultAccount element. AddVaultAccount adds Company and Contact under it. No merchant or
 * transaction block is written by this class.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORVaultAccountRequestDocument : TORDALORRequestDocument
    {
        public TORDALORVaultAccountRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
        }

        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Create vault account");
        }

        /// <summary>
        /// Builds from scratch rather than calling base.BuildDocument, so only the parts listed
        /// here appear. Each call replaces Document.
        /// </summary>
        protected override XmlDocument BuildDocument()
        {
            Document = new XmlDocument();
            Document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
                             "<Request_v1 xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"/>");
            AddComment();

            AddApplication();
            AddVaultAccount();
            return Document;
        }

        /// <summary>
        /// OperationElement is assigned first because Company and Contact are both appended to it,
        /// in that order.
        /// </summary>
        protected void AddVaultAccount()
        {
            OperationElement = AppendNewElement(RootElement, "VaultAccount", null);
            AddCompany(OperationElement);
            AddContact(OperationElement);
        }

        /// <summary>
        /// Every value comes from SystemValues through SafeGetValue. EmailAddress, Telephone and
        /// Fax sit inside Address, not directly under Company.
        /// </summary>
        protected void AddCompany(XmlElement parent)
        {
            XmlElement companyElement = AppendNewElement(parent, "Company", null);
            AppendNewElement(companyElement, "Name", SafeGetValue(SystemValues, "CompanyName"));

            XmlElement addressElement = AppendNewElement(companyElement, "Address", null);
            AppendNewElement(addressElement, "AddressLine1", SafeGetValue(SystemValues, "CompanyAddress1"));
            AppendNewElement(addressElement, "City", SafeGetValue(SystemValues, "CompanyCity"));
            AppendNewElement(addressElement, "State", SafeGetValue(SystemValues, "CompanyState"));
            AppendNewElement(addressElement, "ZipCode", SafeGetValue(SystemValues, "CompanyZip"));
            AppendNewElement(addressElement, "Country", SafeGetValue(SystemValues, "CompanyCountry"));
            AppendNewElement(addressElement, "EmailAddress", SafeGetValue(SystemValues, "CompanyEmailAddress"));
            AppendNewElement(addressElement, "Telephone", SafeGetValue(SystemValues, "CompanyTelephoneNumber"));
            AppendNewElement(addressElement, "Fax", SafeGetValue(SystemValues, "CompanyFax"));
        }

        /// <summary>
        /// ContactName is split by StandardNameParser. "Dr. John Q. Smith Jr." yields FirstName
        /// "John" and LastName "Smith"; the parsed prefix "Dr", middle initial "Q" and suffix "Jr"
        /// are not written.
        /// </summary>
        protected void AddContact(XmlElement parent)
        {
            XmlElement contactElement = AppendNewElement(parent, "Contact", null);
            XmlElement nameElement = AppendNewElement(contactElement, "Name", null);
            StandardNameParser snp = new StandardNameParser();
            snp.Parse(SafeGetValue(SystemValues, "ContactName"));
            AppendNewElement(nameElement, "FirstName", snp.FirstName);
            AppendNewElement(nameElement, "LastName", snp.LastName);

            // Contact Address, the nested Company and its Address are appended with no content.
            AppendNewElement(contactElement, "Address", null);

            XmlElement companyElement = AppendNewElement(contactElement, "Company", null);
            AppendNewElement(companyElement, "Address", null);
        }

        protected override TORDALORResponseDocument CreateResponse(IModuleResponse mr)
        {
            return new TORDALORVaultAccountResponseDocument(mr);
        }
    }
}
