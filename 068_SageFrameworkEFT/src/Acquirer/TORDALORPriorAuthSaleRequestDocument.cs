/*
 * Builds a request that captures an earlier transaction by reference, sending its amount and
 * VANReference, and reads the reply through TORDALORPriorAuthorizationResponse. The constructor
 * fixes the type code and AddTransactionBase writes the referencing block. The customer, shipping,
 * vault and UI hooks are overridden with empty bodies, so this class adds nothing for those parts.
 */
using System.Collections.Generic;
using clSedApi;

namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORPriorAuthSaleRequestDocument : TORDALORRequestDocument
    {
        public TORDALORPriorAuthSaleRequestDocument(Dictionary<string, object> acquirerValues, Dictionary<string, object> systemValues, Dictionary<string, object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
            // This code is written into TransactionType. Its reply is read by
            // TORDALORPriorAuthorizationResponse.
            TransactionType = "03";
        }

        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Capture by reference to previous transaction (convert to sale)");
        }

        /// <summary>
        /// Same layout as the referenced credit. AuthorizationAmount and PriorTransactionReference
        /// are read by indexer, so both keys must be present, and a null PriorTransactionReference
        /// throws from ToString.
        /// </summary>
        protected override void AddTransactionBase()
        {
            TransactionBaseElement = AppendNewElement(PaymentTypeElement, "TransactionBase", null);
            AppendNewElement(TransactionBaseElement, "TransactionID", TransactionId);
            AppendNewElement(TransactionBaseElement, "TransactionType", TransactionType);
            AppendNewElement(TransactionBaseElement, "Amount", System.Convert.ToString(SystemValues["AuthorizationAmount"], System.Globalization.CultureInfo.InvariantCulture));
            AppendNewElement(TransactionBaseElement, "VANReference", SystemValues["PriorTransactionReference"].ToString());
        }

        /// <summary>
        /// Empty override, so no Customer content is written for this request.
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

        /// <summary>
        /// Chooses the reply class, so the capture reply is mapped by
        /// TORDALORPriorAuthorizationResponse.
        /// </summary>
        protected override TORDALORResponseDocument CreateResponse(IModuleResponse mr)
        {
            return new TORDALORPriorAuthorizationResponse(mr);
        }
    }
}
