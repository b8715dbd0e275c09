using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Account; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemAccount : ValidationProblem
    {
        public enum AccountValidationType
        {
            InvalidFormat,
            DuplicateAccount,
            ChangeHasOpenTransactions,
            ChangeHasPostedTransactions,
            ChangeIsInJobCategory,
            InvalidParentAccount,
            ChangeIsUsedInAdvancedPricing,
            ChangeIsUsedByPayroll,
            ChangeIsUsedByInventory,
            InvalidDuplicateAccount,
            ReferenceInUse,
            ValueConstraintViolated,
        }

        public ValidationProblemAccount(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemAccount(ValidationResult result, ValidatingComponent target, string propertyName, string msg, AccountValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public AccountValidationType ProblemType { get; private set; }
    }
}
