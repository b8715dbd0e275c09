/*
 * General Host Transaction Request Template
Acquirer Specific Credit Without Ref Request Document
 */
using System;
using System.Collections.Generic;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    #region TORDALORCreditWithoutRefRequestDocument

    /// <summary>
    /// Credit request with no reference to an earlier transaction. Only the type code and the
    /// comment differ from TORDALORRequestDocument, so no VANReference block is added here.
    /// </summary>
    public class TORDALORCreditWithoutRefRequestDocument : TORDALORRequestDocument
    {
        #region Constructors

        public TORDALORCreditWithoutRefRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
            // Code held in TransactionType for the inherited build steps.
            TransactionType = "17";
        }

        #endregion

        #region Building the XML

        /// <summary>
        /// Text of the XML comment node placed under the root element.
        /// </summary>
        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Credit Transaction Without Reference");
        }

        #endregion
    }

    #endregion
}
