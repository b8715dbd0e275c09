/*
 * Maps the local customer record to the service's contact JSON in both directions, with one lazily
 * created resolver per direction chosen through GetInstance. The shared entries cover name,
 * reference, addresses and notes, while phone, fax and email sit under main_contact_person. The
 * direction-specific entries attach the whole bill-to contact through ContactContractResolver of
 * the same direction. They also route account and tax code values through converters: IDConverter
 * turns service paths into local keys on download, and TaxCodeIDConverter and
 * AccountRecordNumberConverter write the upload values.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    #endregion

    public class CustomerContractResolver : BelviVanContractResolver
    {
        #region Attributes
        private static CustomerContractResolver s_downloadInstance;
        private static CustomerContractResolver s_uploadInstance;

        private Dictionary<string, JsonField> m_contractMapping;
        #endregion

        #region Properties

        /// <summary>
        /// Built with forDownload false on first access, so its ContractMapping takes the upload
        /// branch.
        /// </summary>
        public static CustomerContractResolver UploadInstance {
            get
            {
                if (s_uploadInstance == null)
                {
                    s_uploadInstance = new CustomerContractResolver(false);
                }

                return s_uploadInstance;
            }
        }

        public static CustomerContractResolver DownloadInstance
        {
            get
            {
                if (s_downloadInstance == null)
                {
                    s_downloadInstance = new CustomerContractResolver(true);
                }

                return s_downloadInstance;
            }
        }

        /// <summary>
        /// Returns the download singleton for true and the upload singleton for false; both are
        /// created on demand.
        /// </summary>
        public static CustomerContractResolver GetInstance(bool forDownload)
        {
            if (forDownload)
            {
                return DownloadInstance;
            }
            else
            {
                return UploadInstance;
            }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                // Built once per instance. The branches add only keys that the initializer lacks,
                // and Dictionary.Add throws on a duplicate key, so each key belongs either to the
                // shared list or to the branches, never to both.
                if (m_contractMapping == null)
                {
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local values over JSON + S1 nests contact info
                                                { "BillToContact.Address", "main_address" },
                                                { "BillToContact.Notes", "notes" },
                                                { "Email", new NestedJsonField("main_contact_person.email") },
                                                { "PhoneNumber1", new NestedJsonField("main_contact_person.telephone") },
                                                { "PhoneNumber2", new NestedJsonField("main_contact_person.mobile") },
                                                { "FaxNumber", new NestedJsonField("main_contact_person.fax") },
                                                { "ShipToContact.Address", "delivery_address" },
                                                { "Name", "name" },
                                                { "AccountNumber", "reference" }, //SO is referenced by Account Number, S1 by Customer ID. The Account Code refers to code on acounting system
                                            };

                    if (ForDownload)
                    {
                        // The bill-to contact is mapped as a nested object under
                        // main_contact_person with the download contact resolver, so its fields
                        // follow ContactContractResolver's download names.
                        m_contractMapping.Add("BillToContact", new NestedObjectWithNestedJsonField("main_contact_person", ContactContractResolver.DownloadInstance, ""));

                        // Cannot convert these directly so we have to do it in the mapper
                        m_contractMapping.Add("UsualSalesAccountNumber", new NestedJsonField("default_sales_ledger_account.$path", string.Empty, typeof(IDConverter)));
                        // The $path value goes to IDConverter. Its tax_rates case returns the
                        // local tax code ID, or an empty string for an exempt unmapped rate. The
                        // ledger account entry above reaches HandleAccount through the
                        // ledger_accounts case.
                        m_contractMapping.Add("SalesTaxCode", new NestedJsonField("default_sales_tax_rate.$path", string.Empty, typeof(IDConverter)));
                    }
                    else
                    {
                        // Upload pairs the bill-to contact with
                        // ContactContractResolver.UploadInstance, so the contact is written with
                        // upload names such as address_type_id.
                        m_contractMapping.Add("BillToContact", new NestedObjectWithNestedJsonField("main_contact_person", ContactContractResolver.UploadInstance, ""));
                        // The local Guid is sent as source_guid through GuidConverter; the
                        // download branch has no such entry.
                        m_contractMapping.Add("Guid", new JsonField("source_guid", string.Empty, typeof(GuidConverter)));
                        // Upload writes a flat *_id field where download reads the nested $path,
                        // so the same local member has a different JSON name in each direction.
                        m_contractMapping.Add("UsualSalesAccountNumber", new JsonField("default_sales_ledger_account_id", string.Empty, typeof(AccountRecordNumberConverter)));
                        // An empty tax code is written as JSON null. An unmapped code throws
                        // BelviVanSalesTaxException.
                        m_contractMapping.Add("SalesTaxCode", new JsonField("default_sales_tax_rate_id", string.Empty, typeof(TaxCodeIDConverter)));
                    }
                }

                return m_contractMapping;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Protected; instances come from the static properties, which pass the direction to the
        /// base resolver.
        /// </summary>
        protected CustomerContractResolver(bool forDownload)
            : base(forDownload)
        {
        }

        #endregion
  
    }

}
