using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a SalesInvoice; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemSalesInvoice : ValidationProblem
    {
        public enum SalesInvoiceValidationType
        {
            InvalidTermsId,
            ValuesBetweenLowAndHighRange,
            SalesInvoiceVoided,
            SalesInvoiceForwardVoided,
            SalesInvoiceDebitMemoAlreadyVoided,
            SalesInvoicePaymentExists,
            SalesInvoiceDepositExists,
            SalesInvoiceFiscalPeriodClosed,
            SalesInvoiceVoidedWithOpenPO,
            SalesInvoiceVoidedWithClosedPO,
        }

        public ValidationProblemSalesInvoice(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemSalesInvoice(ValidationResult result, ValidatingComponent target, string propertyName, string msg, SalesInvoiceValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public SalesInvoiceValidationType ProblemType { get; private set; }
    }
}
