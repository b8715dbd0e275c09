/*
 * Maps a service receipt JSON document onto the local receipt transaction and its details through
 * one lazily created download resolver. Keys prefixed ReceiptTrx. target members of the
 * transaction, and the allocated artefacts array feeds Details. The bank account path goes to
 * IDConverter's bank_accounts case, which finds the bank account's ledger account and returns its
 * local account number. The contact path resolves to the local customer ID.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;
    using Sage.Zenvato.BelviVan.DataTypes;

    #endregion

    internal class ReceiptContractResolver : BelviVanContractResolver
    {
        #region Attributes

        private static ReceiptContractResolver s_instance;

        private Dictionary<string, JsonField> m_contractMapping;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and reused for every receipt.
        /// </summary>
        public static ReceiptContractResolver Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ReceiptContractResolver();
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
                    // The reference goes through TrxReferenceNumConverter, so a non-empty
                    // reference gets the fixed prefix and an empty one becomes string.Empty.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                { "ReceiptTrx.JournalGuid", "id" },
                                                { "ReceiptTrx.ReferenceNumber", new JsonField("reference", typeof(TrxReferenceNumConverter))},
                                                { "ReceiptTrx.Date", "date" },
                                                { "ReceiptTrx.MainAccountNumber", new NestedJsonField("bank_account.$path", string.Empty, typeof(IDConverter)) },
                                                { "ReceiptTrx.Amount", "total_amount" },
                                                { "Details", "allocated_artefacts" },
                                                { "ReceiptTrx.CustomerId", new NestedJsonField("contact.$path", string.Empty, typeof(IDConverter)) }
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
        protected ReceiptContractResolver()
            : base(true)
        {
            // Empty
        }

        #endregion
    }

}
