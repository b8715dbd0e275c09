/*
 * Maps each line of a service invoice to a local invoice detail row through one lazily created
 * download resolver. Quantity, prices, amounts and description copy directly. IDConverter resolves
 * the item and the ledger account to local numbers from their $path values, and GuidConverter
 * parses the line's tax rate ID.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    #endregion

    internal class InvoiceDetailContractResolver : BelviVanContractResolver
    {
        #region Attributes

        private static InvoiceDetailContractResolver s_instance;

        private Dictionary<string, JsonField> m_contractMapping;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and shared by every line mapped.
        /// </summary>
        public static InvoiceDetailContractResolver Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new InvoiceDetailContractResolver();
                }

                return s_instance;
            }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                if (m_contractMapping == null)
                {
                    // ItemRecordNumber lists both product.$path and service.$path, matching
                    // IDConverter's products and services cases. GLAcntNumber goes through the
                    // ledger_accounts case, which throws BelviVanAccountException when the account
                    // is unmapped.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local fields over JSON values
                                                { "Quantity", "quantity" },
                                                { "RowDescription", "description" },
                                                { "DisplayAmount", "net_amount" },
                                                { "UnitPrice", "unit_price" },
                                                { "DiscountAmount", "discount_amount" },
                                                { "ItemRecordNumber", new NestedJsonField("product.$path","service.$path", typeof(IDConverter)) }, // Product or Service in SO, Item in S1
                                                { "GLAcntNumber", new NestedJsonField("ledger_account.$path", string.Empty, typeof(IDConverter)) },
                                                { "BelviVanTaxRateId", new NestedJsonField("tax_rate.id", string.Empty, typeof(GuidConverter)) },
                                                { "BelviVanTaxRateBreakdown", "tax_breakdown" }
                                            };
                }

                return m_contractMapping;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Protected; built only for download.
        /// </summary>
        protected InvoiceDetailContractResolver()
            : base(true)
        {
            // Empty
        }

        #endregion
    }

}
