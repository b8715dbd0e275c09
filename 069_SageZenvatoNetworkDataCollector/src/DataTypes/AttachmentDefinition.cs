using Sage.Zenvato.Network.DataCollector.BusinessLogic;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Pairs an entity data type with the data type of its PDF attachment.
    /// </summary>
    public class AttachmentDefinition
    {
        #region Instance Properties

        /// <summary>
        /// The data type of the entity being queried
        /// </summary>
        public NetworkDataTypes EntityDataType { get; set; }

        /// <summary>
        /// The data type of the pdf attachment
        /// </summary>
        public NetworkDataTypes PDFDataType { get; set; }

        /// <summary>
        /// The Form Template name from the CompanySettings.  Form templates are different based
        /// on the type of invoice.
        /// </summary>
        public string FormTemplate
        {
            get
            {
                // A new CompanySettings is created on every read, so each call reflects the
                // current company settings.
                CompanySettings settings = new CompanySettings();
                switch (this.PDFDataType)
                {
                    case NetworkDataTypes.AR_Invoice_PDF:
                        return settings.SalesInvoiceFormTemplate;
                    case NetworkDataTypes.AR_Credit_Memo_PDF:
                        return settings.CustomerCreditMemoFormTemplate;
                    // PDF types with no template mapping give an empty string rather than an
                    // exception.
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion

    }
}
