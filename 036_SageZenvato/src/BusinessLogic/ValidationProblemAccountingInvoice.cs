using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a AccountingInvoice; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemAccountingInvoice : ValidationProblem
    {
        public enum AccountingInvoiceValidationType
        {
            InvalidTermsId,
            InvoiceIsVoided,
            InvoiceNumberRequired,
            InvoiceVendorNotFound,
            InvoiceNumberAlreadyExists,
            InvoiceNotPosted,
            InvoiceDateRequired,
        }

        public ValidationProblemAccountingInvoice(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemAccountingInvoice(ValidationResult result, ValidatingComponent target, string propertyName, string msg, AccountingInvoiceValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public AccountingInvoiceValidationType ProblemType { get; private set; }
    }
}
