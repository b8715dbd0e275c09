using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a CustomerCreditMemo; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemCustomerCreditMemo : ValidationProblem
    {
        public enum CustomerCreditMemoValidationType
        {
            HasInvalidIdOnGrid,
            ValuesBetweenLowAndHighRange,
            SalesInvoiceForwardVoided,
        }

        public ValidationProblemCustomerCreditMemo(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemCustomerCreditMemo(ValidationResult result, ValidatingComponent target, string propertyName, string msg, CustomerCreditMemoValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public CustomerCreditMemoValidationType ProblemType { get; private set; }
    }
}
