/*
 * Builds a void-by-reference request and reads the reply through TORDALORVoidResponseDocument. Its
 * TransactionBase carries only the ID, type code and VANReference, with no amount. The customer,
 * shipping, vault and UI hooks are empty overrides, so this class adds nothing for those parts.
 */
using System.Collections.Generic;
using clSedApi;


namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORVoidRequestDocument : TORDALORRequestDocument
    {
        public TORDALORVoidRequestDocument(Dictionary<string, object> acquirerValues, Dictionary<string, object> systemValues, Dictionary<string, object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
            TransactionType = "04";
        }

        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Void by reference to previous transaction");
        }

        /// <summary>
        /// Unlike the credit and capture requests, no Amount element is written.
        /// </summary>
        protected override void AddTransactionBase()
        {
            /*
            TransactionType Codes
            04 - VoidByReference
            */
            TransactionBaseElement = AppendNewElement(PaymentTypeElement, "TransactionBase", null);
            AppendNewElement(TransactionBaseElement, "TransactionID", TransactionId);
            AppendNewElement(TransactionBaseElement, "TransactionType", TransactionType);
            // PriorTransactionReference must be present and non-null; otherwise the indexer or
            // ToString throws.
            AppendNewElement(TransactionBaseElement, "VANReference", SystemValues["PriorTransactionReference"].ToString());

        }

        /// <summary>
        /// Empty override, so no Customer content is written for a void.
        /// </summary>
        protected override void AddCustomer()
        {
        }

        protected override void AddShippingRecipient()
        {
        }

        protected override void AddVaultStorage()
        {
        }

        protected override void AddUIControls()
        {
        }

        protected override TORDALORResponseDocument CreateResponse(IModuleResponse mr)
        {
            return new TORDALORVoidResponseDocument(mr);
        }
    }
}
