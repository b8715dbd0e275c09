using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Check; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemCheck : ValidationProblem
    {
        public enum CheckValidationType
        {
            InvalidBankAccountReference,
            InvalidVendorReference,
            InvalidTaxScheduleReference,
            MissingPayee,
            MissingTransDate,
            MissingCheckToApply,
            PostDateOutOfRange,
            ClosedFiscalBankReference,
            ClosedFiscalVendorReference,
            InvalidBankReference,
        }

        public ValidationProblemCheck(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemCheck(ValidationResult result, ValidatingComponent target, string propertyName, string msg, CheckValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public CheckValidationType ProblemType { get; private set; }
    }
}
