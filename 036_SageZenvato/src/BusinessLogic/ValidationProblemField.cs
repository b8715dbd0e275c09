using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Field; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemField : ValidationProblem
    {
        public enum FieldValidationFailureType
        {
            NegativeValueNotAllowed,
            TaskIdCannotBeEmpty,
            TaskIdInvalid,
        }

        public ValidationProblemField(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemField(ValidationResult result, ValidatingComponent target, string propertyName, string msg, FieldValidationFailureType type)
            : base(result, target, propertyName, msg)
        {
            FieldValidationFailure = type;
        }

        /// <summary>The reason of the problem.</summary>
        public FieldValidationFailureType FieldValidationFailure { get; private set; }
    }
}
