using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Order; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemOrder : ValidationProblem
    {
        public enum OrderValidationType
        {
            InvalidSkidListing,
            InvalidBilltoId_CustomerId,
        }

        public ValidationProblemOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg, OrderValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public OrderValidationType ProblemType { get; private set; }
    }
}
