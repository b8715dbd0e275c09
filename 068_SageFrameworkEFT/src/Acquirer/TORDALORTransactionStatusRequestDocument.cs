/*
 * Builds a request asking for the status of an earlier transaction, identified by
 * PriorTransactionID, and reads the reply through TORDALORTransactionStatusResponseDocument.
 * BuildDocument starts a fresh Request_v1 document instead of calling the base builder, then adds
 * the comment, the application block and a single TransactionStatusQueryType query. The Query
 * property must be set before AddMerchant runs, because the merchant block goes inside that query
 * rather than under an operation element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    #region TORDALORTransactionStatusRequestDocument

    internal class TORDALORTransactionStatusRequestDocument : TORDALORRequestDocument
    {
        #region Constructors

        public TORDALORTransactionStatusRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by AddTransactionStatusQueries; Query is the parent that AddMerchant writes into.
        /// </summary>
        protected XmlElement Queries { get; set; }
        protected XmlElement Query { get; set; }

        #endregion
        #region Building the XML

        /// <summary>
        /// Replaces Document on every call, so content from any earlier build is discarded. No
        /// payment, customer or transaction-base parts are added.
        /// </summary>
        protected override XmlDocument BuildDocument()
        {
            Document = new XmlDocument();
            Document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
                             "<Request_v1 xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"/>");
            AddComment();

            AddApplication();
            AddTransactionStatusQueries();
            return Document;
        }

        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Get the status of a previous transaction");
        }

        /// <summary>
        /// Order matters here. Query is assigned before AddMerchant, whose override appends under
        /// Query, and TransactionID is appended after it, so Merchant comes first inside the query.
        /// </summary>
        protected virtual void AddTransactionStatusQueries()
        {
            Queries = AppendNewElement(RootElement, "TransactionStatusQueries", null);
            Query = AppendNewElement(Queries, "TransactionStatusQueryType", null);
            AddMerchant();
            AppendNewElement(Query, "TransactionID", SafeGetValue(SystemValues, "PriorTransactionID"));
        }

        /// <summary>
        /// Nests the merchant block inside the status query. Unlike the vault request, MerchantKey
        /// is written as it stands, with no masking step.
        /// </summary>
        protected override void AddMerchant()
        {
            MerchantElement = AppendNewElement(Query, "Merchant", null);
            AppendNewElement(MerchantElement, "MerchantID", SafeGetValue(AcquirerValues, "MerchantId"));
            AppendNewElement(MerchantElement, "MerchantKey", SafeGetValue(AcquirerValues, "MerchantKey"));
        }

        protected override TORDALORResponseDocument CreateResponse(IModuleResponse mr)
        {
            return new TORDALORTransactionStatusResponseDocument(mr);
        }

        #endregion
    }
    #endregion
}
