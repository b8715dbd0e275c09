using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a TransactionDetail; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemTransactionDetail : ValidationProblem
    {
        public enum TransactionDetailValidationType
        {
            AccountIsInactive,
            AccountNotCashased,
            AddressIsRequired,
            InvalidAccount,
            InvalidId,
            MissingId,
            DetailLineIsInactiveOnJob,
            DetailLinesIsInactiveOnPM,
            DetailLinesIsInactiveOnPayroll,
            DetailLinesInvalidJobReference,
            DetailLinesInvalidExpenseCategory,
            DetailLinesInvalidPhaseCode,
            DetailLinesInvalidAccountReference,
            DetailLinesInvalidAccountReferenceOnPayroll,
            DetailLinesInvalidItemReference,
            DetailPropertiesAreNotSet,
            InvalidTax_TaxCode,
            InvalidTax_TaxableAmount,
            MissingDate,
            DetailValuesBetweenLowAndHighRange,
            DetailValuesBetweenLowAndHighRange1,
            DetailValuesBetweenLowAndHighRange2,
            DetailValuesBetweenLowAndHighRange3,
            DetailValuesBetweenLowAndHighRange4,
            DetailValuesBetweenLowAndHighRange5,
            DetailLinesInvalidPOTransactionReference,
            DetailLinesTaxableAmountConstraint,
        }

        public ValidationProblemTransactionDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemTransactionDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg, TransactionDetailValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public TransactionDetailValidationType ProblemType { get; private set; }
    }
}
