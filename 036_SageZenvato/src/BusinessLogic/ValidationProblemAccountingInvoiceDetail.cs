using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a AccountingInvoiceDetail; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemAccountingInvoiceDetail : ValidationProblem
    {
        public enum AccountingInvoiceDetailValidationType
        {
            LineMissingValue,
            LineNotPosted,
        }

        public ValidationProblemAccountingInvoiceDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemAccountingInvoiceDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg, AccountingInvoiceDetailValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public AccountingInvoiceDetailValidationType ProblemType { get; private set; }
    }
}
