/*
 * General Host Transaction Request Template
Acquirer Specific Credit Request Document
 */
using System;
using System.Collections.Generic;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    #region TORDALORCreditRequestDocument

    /// <summary>
    /// Credit request that refers to an earlier transaction. It keeps the inherited builder and
    /// overrides only the type code, the TransactionBase block and the comment node.
    /// </summary>
    public class TORDALORCreditRequestDocument : TORDALORRequestDocument
    {
        #region Constructors

        public TORDALORCreditRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
            // Set in the constructor so the code is already in place when AddTransactionBase
            // writes it into the TransactionType element.
            TransactionType = "16";
        }

        #endregion

        #region Building the XML

        /// <summary>
        /// Writes the ID, type, amount and VANReference under PaymentTypeElement. Because of the
        /// invariant culture, an amount of 12.5 is written as "12.5" on every locale, never as
        /// "12,5".
        /// </summary>
        protected override void AddTransactionBase()
        {
            TransactionBaseElement = AppendNewElement(PaymentTypeElement, "TransactionBase", null);
            AppendNewElement(TransactionBaseElement, "TransactionID", TransactionId);
            AppendNewElement(TransactionBaseElement, "TransactionType", TransactionType);
            // Indexing the dictionary directly throws if "AuthorizationAmount" is missing.
            // SafeGetValue would not throw.
            AppendNewElement(TransactionBaseElement, "Amount", Convert.ToString(SystemValues["AuthorizationAmount"], System.Globalization.CultureInfo.InvariantCulture));
            // A missing PriorTransactionReference key throws KeyNotFoundException, and a null
            // value throws NullReferenceException from ToString.
            AppendNewElement(TransactionBaseElement, "VANReference", SystemValues["PriorTransactionReference"].ToString());
        }

        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Credit Transaction With Reference");
        }

        #endregion
    }

    #endregion
}
