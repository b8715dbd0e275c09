using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a OrderDetail; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemOrderDetail : ValidationProblem
    {
        public enum OrderDetailValidationType
        {
            MissingValueConstraintProblem_ItemId,
            InvalidUnitCost_ServicePercent,
        }

        public ValidationProblemOrderDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemOrderDetail(ValidationResult result, ValidatingComponent target, string propertyName, string msg, OrderDetailValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public OrderDetailValidationType ProblemType { get; private set; }
    }
}
