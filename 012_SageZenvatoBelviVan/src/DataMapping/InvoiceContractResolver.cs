/*
 * Maps a service sales invoice JSON document onto the local invoice transaction through one lazily
 * created resolver built for download. Plain entries copy dates, amounts, notes and the line
 * array. Three entries go through converters: the invoice number gets TrxReferenceNumConverter's
 * prefix, IDConverter resolves the contact path to the local customer ID, and GuidConverter parses
 * the shipping tax rate ID. The status ID is read from the nested status object without
 * conversion.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;
    using Sage.Zenvato.BelviVan.DataTypes;

    #endregion

    internal class InvoiceContractResolver : BelviVanContractResolver
    {
        #region Attributes

        private static InvoiceContractResolver s_instance;

        private Dictionary<string, JsonField> m_contractMapping;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and reused for every invoice, together with its cached
        /// dictionary.
        /// </summary>
        public static InvoiceContractResolver Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new InvoiceContractResolver();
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
                    // Two similar JSON names go to different local members: invoice_number feeds
                    // Reference, while the JSON reference field feeds PurchOrder. The contact
                    // entry reads $path because IDConverter needs the '/'-separated path, whereas
                    // shipping_tax_rate.id is a bare GUID handed to GuidConverter.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                { "JournalGUID", "id" },
                                                { "Reference", new JsonField("invoice_number", typeof(TrxReferenceNumConverter))},
                                                { "PurchOrder", "reference" },
                                                { "LedgerKeyDate", "date" },
                                                { "DateDue", "due_date" },
                                                { "MainAmount", "total_amount" },
                                                { "ShipTo.Name", "contact_name" },
                                                { "FreightAmount", "shipping_net_amount" },
                                                { "TransactionDetailsArray", "invoice_lines" },
                                                { "Comment", "notes" },
                                                { "CustomerID", new NestedJsonField("contact.$path", string.Empty, typeof(IDConverter)) },
                                                { "BelviVanTaxRateIdForFreight", new NestedJsonField("shipping_tax_rate.id", string.Empty, typeof(GuidConverter))},
                                                { "SalesTaxAmount", "tax_amount" },
                                                { "BelviVanTaxRateBreakdownForFreight", "shipping_tax_breakdown" },
                                                { "BelviVanStatusId", new NestedJsonField("status.id") }
                                            };
                }

                return m_contractMapping;
            }
        }

        
        #endregion

        #region Constructors

        /// <summary>
        /// Protected; the direction is fixed to download.
        /// </summary>
        protected InvoiceContractResolver()
            : base(true)
        {
            // Empty
        }

        #endregion
    }

}
