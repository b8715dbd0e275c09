/*
 * Reads the customer details that were saved as CustomerDetails.xml in the data folder. The
 * document is loaded lazily by XmlDoc on first use and kept for the life of the instance, so later
 * changes to the file are not seen. Each property runs its own XPath query against that cached
 * document and returns the text of the first match.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.Activation
{
    /// <summary>
    /// Stores the manual customer details
    /// </summary>
    public class ManualCustomerDetails
    {
        /// <summary>
        /// Stays null until a load succeeds. A failed load leaves it null, so the next access tries
        /// loading again.
        /// </summary>
        private XmlDocument m_xmlDoc = null;

        #region of CustomerDetails.xml
        /// <summary>
        /// Each "//child::Name" query matches that element anywhere in the document.
        /// SelectSingleNode returns the first match in document order, so nesting depth does not
        /// matter.
        /// </summary>
        private String COMPANY_NAME_XPATH="//child::CompanyName";
        private String ADDRESS_LINE1_XPATH="//child::AddressLine1";
        private String ADDRESS_LINE2_XPATH="//child::AddressLine2";
        private String CITY_XPATH="//child::City";
        private String STATE_XPATH="//child::State";
        private String ZIP_XPATH="//child::Zip";
        private String COUNTRY_XPATH="//child::Country";
        private String FIRST_NAME_XPATH="//child::ContactFirstName";
        private String LAST_NAME_XPATH="//child::ContactLastName";
        private String EMAIL_XPATH="//child::Email";
        private String PHONE_NUMBER_XPATH="//child::PhoneNumber";
        private String RECOMMENDER_ID_XPATH="//child::RecommenderID";
        #endregion


        /// <summary>
        /// Gets XMLDocument for CustomerDetails.xml
        /// </summary>
        internal XmlDocument XmlDoc
        {
            get
            {
                if (m_xmlDoc == null)
                {
                    try
                    {
                        m_xmlDoc = new XmlDocument();
                        // The path is built the same way CreateCustomerDetailsFile builds it, by
                        // concatenating DataPath and the file name.
                        m_xmlDoc.Load(String.Concat(ZenvatoPaths.DataPath, "CustomerDetails.xml"));
                    }
                    catch
                    {
                        // Any load error, such as a missing or malformed file, is swallowed here.
                        // The getter then returns null, and every property that dereferences it
                        // throws NullReferenceException.
                        m_xmlDoc = null;
                    }
                }
                return m_xmlDoc;
            }
        }

        public string CompanyName
        {
            get
            {
                // If the element is absent, SelectSingleNode returns null and reading InnerText
                // throws NullReferenceException. An element that is present but empty yields "".
                return XmlDoc.SelectSingleNode(COMPANY_NAME_XPATH).InnerText;
            }
        }

        public string CompanyAddressLine1
        {
            get
            {
                return XmlDoc.SelectSingleNode(ADDRESS_LINE1_XPATH).InnerText;
            }
        }

        public string CompanyAddressLine2
        {
            get
            {
                return XmlDoc.SelectSingleNode(ADDRESS_LINE2_XPATH).InnerText;
            }
        }

        public string CompanyCity
        {
            get
            {
                return XmlDoc.SelectSingleNode(CITY_XPATH).InnerText;
            }
        }

        public string CompanyState
        {
            get
            {
                return XmlDoc.SelectSingleNode(STATE_XPATH).InnerText;
            }
        }

        public string CompanyZip
        {
            get
            {
                return XmlDoc.SelectSingleNode(ZIP_XPATH).InnerText;
            }
        }

        public string CompanyCountry
        {
            get
            {
                return XmlDoc.SelectSingleNode(COUNTRY_XPATH).InnerText;
            }
        }

        public string FirstName
        {
            get
            {
                return XmlDoc.SelectSingleNode(FIRST_NAME_XPATH).InnerText;
            }
        }

        public string LastName
        {
            get
            {
                return XmlDoc.SelectSingleNode(LAST_NAME_XPATH).InnerText;
            }
        }

        public string EmailAddress
        {
            get
            {
                return XmlDoc.SelectSingleNode(EMAIL_XPATH).InnerText;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return XmlDoc.SelectSingleNode(PHONE_NUMBER_XPATH).InnerText;
            }
        }

        /// <summary>
        /// Read the same way as the other fields. For example, an empty RecommenderID element
        /// returns "", while an absent one makes this getter throw.
        /// </summary>
        public string RecommenderID
        {
            get
            {
                return XmlDoc.SelectSingleNode(RECOMMENDER_ID_XPATH).InnerText;
            }
        }
    }
}
