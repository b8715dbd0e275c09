/*
 * Maps local inventory items to the service's product JSON, with one lazily created resolver per
 * direction selected through GetInstance. ID, description, notes and cost price map the same way
 * in both directions. Download adds the display text and the sales price list and resolves the
 * sales and purchase ledger accounts through IDConverter. Upload writes the accounts through
 * AccountRecordNumberConverter and sends the local Guid as source_guid.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives
    using Sage.Zenvato.Common.JsonSerialization;
    using System.Collections.Generic;
    #endregion

    public class ProductContractResolver : BelviVanContractResolver
    {
        #region Attributes
        private Dictionary<string, JsonField> m_contractMapping;
        private static ProductContractResolver s_uploadInstance;
        private static ProductContractResolver s_downloadInstance;

        #endregion

        #region Public Properties

        /// <summary>
        /// Built with forDownload false on first access, so its mapping takes the upload branch.
        /// </summary>
        public static ProductContractResolver UploadInstance
        {
            get
            {
                if (s_uploadInstance == null)
                {
                    s_uploadInstance = new ProductContractResolver(false);
                }

                return s_uploadInstance;
            }
        }

        /// <summary>
        /// Built with forDownload true on first access and reused.
        /// </summary>
        public static ProductContractResolver DownloadInstance
        {
            get
            {
                if (s_downloadInstance == null)
                {
                    s_downloadInstance = new ProductContractResolver(true);
                }

                return s_downloadInstance;
            }
        }
        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                if (m_contractMapping == null)
                {
                    // The initializer adds the shared entries and the branches add only keys it
                    // lacks, because Dictionary.Add throws on a duplicate key.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local Fields over JSON values
                                                { "ID", "item_code" },
                                                { "Description", "description" },
                                                { "Note", "notes" },
                                                { "LaborCost", "cost_price" }
                                            };

                    if (ForDownload)
                    {
                        m_contractMapping.Add("SalesDescription", "displayed_as");
                        // The display text and sales price list appear only in this branch, so
                        // they are read from the service but never written back.
                        m_contractMapping.Add("PriceLevels.Data", "sales_prices");
                        // An unmapped ledger account makes IDConverter throw
                        // BelviVanAccountException.
                        m_contractMapping.Add("SaleAcctRecordNumber", new NestedJsonField("sales_ledger_account.$path", string.Empty, typeof(IDConverter)));
                        m_contractMapping.Add("COGSAcctRecordNumber", new NestedJsonField("purchase_ledger_account.$path", string.Empty, typeof(IDConverter)));
                    }
                    else
                    {
                        // Upload writes flat *_id fields where download reads nested $path values,
                        // so the same local member has a different JSON name in each direction.
                        m_contractMapping.Add("SaleAcctRecordNumber", new JsonField("sales_ledger_account_id", string.Empty, typeof(AccountRecordNumberConverter)));
                        m_contractMapping.Add("COGSAcctRecordNumber", new JsonField("purchase_ledger_account_id", string.Empty, typeof(AccountRecordNumberConverter)));
                        m_contractMapping.Add("Guid", new JsonField("source_guid", string.Empty, typeof(GuidConverter)));
                    }
                }

                return m_contractMapping;
            }
        }
        /// <summary>
        /// Lets callers that hold a direction flag pick the matching singleton without naming the
        /// property.
        /// </summary>
        public static ProductContractResolver GetInstance(bool forDownload)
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
        #endregion

        #region Constructors
        /// <summary>
        /// Protected; the direction reaches the base class only through the two static properties.
        /// </summary>
        protected ProductContractResolver(bool forDownload)
            : base(forDownload)
        {
            // Empty
        }
        #endregion

    }

}
