using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a StatusCode; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemStatusCode : ValidationProblem
    {
        public enum ValidationFailureType
        {
            MissingValue,
            DuplicateValue,
        }

        public ValidationProblemStatusCode(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemStatusCode(ValidationResult result, ValidatingComponent target, string propertyName, string msg, ValidationFailureType type)
            : base(result, target, propertyName, msg)
        {
            ValidationFalureType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public ValidationFailureType ValidationFalureType { get; private set; }
    }
}
