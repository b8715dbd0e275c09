using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a SalesOrder; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemSalesOrder : ValidationProblem
    {
        public enum SalesOrderValidationType
        {
            ClosedFiscalPeriod,
        }

        public ValidationProblemSalesOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemSalesOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg, SalesOrderValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public SalesOrderValidationType ProblemType { get; private set; }
    }
}
