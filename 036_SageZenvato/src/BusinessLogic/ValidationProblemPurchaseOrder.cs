using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a PurchaseOrder; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemPurchaseOrder : ValidationProblem
    {
        public enum PurchaseOrderValidationType
        {
            TransactionsExist,
            MissingItem,
        }

        public ValidationProblemPurchaseOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemPurchaseOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg, PurchaseOrderValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public PurchaseOrderValidationType ProblemType { get; private set; }
    }
}
