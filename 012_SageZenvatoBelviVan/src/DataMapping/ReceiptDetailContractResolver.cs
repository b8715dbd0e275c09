/*
 * Maps one allocation of a service receipt to a local receipt detail: the amount paid, the
 * discount, and the allocated artefact's GUID as InvoiceGuid. It uses one lazily created download
 * resolver.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    #endregion

    internal class ReceiptDetailContractResolver : BelviVanContractResolver
    {
        #region Attributes

        private static ReceiptDetailContractResolver s_instance;

        private Dictionary<string, JsonField> m_contractMapping;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and reused for every allocation.
        /// </summary>
        public static ReceiptDetailContractResolver Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ReceiptDetailContractResolver();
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
                    // artefact.id is a bare GUID, so GuidConverter parses it directly. No
                    // IDConverter lookup runs here and no local record number is resolved.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local fields over JSON values
                                                { "AmountPaid", "amount" },
                                                { "InvoiceGuid", new NestedJsonField("artefact.id", string.Empty, typeof(GuidConverter)) },
                                                { "Discount", "discount" }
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
        protected ReceiptDetailContractResolver()
            : base(true)
        {
            // Empty
        }

        #endregion
    }

}
