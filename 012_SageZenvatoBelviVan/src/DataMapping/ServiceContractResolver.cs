/*
 * Maps object properties to BelviVan JSON field names, with one resolver for upload and another
 * for download. GetInstance hands out the lazily created instance for the requested direction.
 * ContractMapping builds that instance's dictionary on first read and then reuses it. Both
 * directions share the code, description and notes fields. Download adds the display name, sales
 * rates and a nested ledger account ID, while upload sends the ledger account as a flat ID field
 * and the record Guid as source_guid.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sage.Zenvato.Common.JsonSerialization;

namespace Sage.Zenvato.BelviVan.DataMapping
{
    public class ServiceContractResolver : BelviVanContractResolver
    {

        #region Private Member Vars

        private static ServiceContractResolver s_uploadInstance;
        private static ServiceContractResolver s_downloadInstance;
        /// <summary>
        /// Built on the first ContractMapping read and kept for the life of the instance, so
        /// ForDownload is consulted only once.
        /// </summary>
        private Dictionary<String, JsonField> m_contractMapping;

        #endregion Private Member Vars

        #region Static Properties

        public static ServiceContractResolver UploadInstance
        {
            get
            {
                if (null == s_uploadInstance)
                {
                    // Upload and download each keep their own instance, so their two dictionaries
                    // stay separate.
                    s_uploadInstance = new ServiceContractResolver(false);
                }
                return s_uploadInstance;
            }
        }
        public static ServiceContractResolver DownloadInstance
        {
            get
            {
                if (null == s_downloadInstance)
                {
                    s_downloadInstance = new ServiceContractResolver(true);
                }
                return s_downloadInstance;
            }
        }

        #endregion Static Properties

        #region Public Properties
        public override Dictionary<String, JsonField> ContractMapping
        {
            get
            {
                if (null == this.m_contractMapping)
                {
                    // The plain string values rely on the conversion from string to JsonField;
                    // only the entries added below name a converter.
                    this.m_contractMapping = new Dictionary<String, JsonField>()
                    {
                        {"ID", "item_code"},
                        {"Description", "description"},
                        {"Note", "notes"}                        
                    };

                    if (ForDownload)
                    {

                        this.m_contractMapping.Add("SalesDescription", "displayed_as");
                        this.m_contractMapping.Add("PriceLevels.Data", "sales_rates");

                        // The ledger account arrives as a nested field path read through
                        // IDConverter, while upload writes it flat as sales_ledger_account_id
                        // through AccountRecordNumberConverter.
                        var nestedSERField = new NestedJsonField("sales_ledger_account.$path", String.Empty, typeof(IDConverter));
                        this.m_contractMapping.Add("SaleAcctRecordNumber", nestedSERField);                       

                    }
                    else
                    {                       
                        // Keys must stay unique: adding one that is already in the initializer
                        // would make Dictionary.Add throw ArgumentException.
                        this.m_contractMapping.Add("SaleAcctRecordNumber", new JsonField("sales_ledger_account_id", String.Empty, typeof(AccountRecordNumberConverter)));
                        this.m_contractMapping.Add("Guid", new JsonField("source_guid", String.Empty, typeof(GuidConverter)));
                    }
                   
                }

                return m_contractMapping;
            }
        }

        public static ServiceContractResolver GetInstance(bool forDownload)
        {
            return forDownload ? DownloadInstance : UploadInstance;
        }
        #endregion Public Properties

        #region Disallowed Ctors
        protected ServiceContractResolver(bool forDownload)
            : base(forDownload)
        {
        }
        #endregion Disallowed Ctors        
    }
}
