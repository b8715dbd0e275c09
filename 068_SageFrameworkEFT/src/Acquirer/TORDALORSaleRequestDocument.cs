/*
 * General Host Transaction Request Template
Acquirer Specific Sale Request Document
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    #region TORDALORSaleRequestDocument

    /// <summary>
    /// Sale request whose type code depends on the Silent flag at build time. Everything else comes
    /// from TORDALORRequestDocument.
    /// </summary>
    public class TORDALORSaleRequestDocument : TORDALORRequestDocument
    {
        #region Constructors

        public TORDALORSaleRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
            TransactionType = "11";
        }

        #endregion

        #region Building the XML

        /// <summary>
        /// The code is chosen here rather than only in the constructor, so it matches the value
        /// Silent has when the document is built. Silent true gives "01"; false gives "11".
        /// </summary>
        protected override XmlDocument BuildDocument()
        {
            if (Silent)
            {
                TransactionType = "01";
            }
            else
            {
                TransactionType = "11";
            }
            // The base builder writes TransactionType during this call, so the code must be set
            // first. The method returns the Document property rather than the base result.
            base.BuildDocument();
            return Document;
        }

        protected override void AddComment()
        {
            // Text of the comment node placed under the root element.
            AppendNewComment(RootElement, "Sale transaction");
        }

        #endregion
    }

    #endregion
}
