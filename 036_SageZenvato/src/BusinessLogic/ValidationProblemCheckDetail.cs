using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a CheckDetail; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemCheckDetail : ValidationProblem
    {
        public enum CheckDetailValidationType
        {
            InvalidCheckDetailCostCode,
            InvalidCheckDetailAcctReference,
        }

        public ValidationProblemCheckDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemCheckDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg, CheckDetailValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public CheckDetailValidationType ProblemType { get; private set; }
    }
}
