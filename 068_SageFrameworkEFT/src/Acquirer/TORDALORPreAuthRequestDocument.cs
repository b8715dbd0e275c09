/*
 * General Host Transaction Request Template
Acquirer Specific PreAuth Request Document
 */
using System;
using System.Collections.Generic;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    #region TORDALORPreAuthRequestDocument

    /// <summary>
    /// Pre-authorization request. Like the other thin request classes, it changes only the type
    /// code and the comment and leaves every other build step to TORDALORRequestDocument.
    /// </summary>
    public class TORDALORPreAuthRequestDocument : TORDALORRequestDocument
    {
        #region Constructors

        public TORDALORPreAuthRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
            // Code held in TransactionType for the inherited build steps.
            TransactionType = "12";
        }

        #endregion

        #region Building the XML

        /// <summary>
        /// Adds a descriptive comment node under the root element.
        /// </summary>
        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Pre-authorization transaction");
        }

        #endregion
    }
    #endregion
}
