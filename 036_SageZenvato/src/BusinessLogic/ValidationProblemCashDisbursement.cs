using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a CashDisbursement; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemCashDisbursement : ValidationProblem
    {
        public enum CashDisbursementValidationType
        {
            InvalidGLReference,
            InvalidJobReference,
            InvalidCheckNumber,
            MissingApplyToVendorInvoice,
        }

        public ValidationProblemCashDisbursement(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemCashDisbursement(ValidationResult result, ValidatingComponent target, string propertyName, string msg, CashDisbursementValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public CashDisbursementValidationType ProblemType { get; private set; }
    }
}
