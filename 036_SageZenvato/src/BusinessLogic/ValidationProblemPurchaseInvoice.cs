using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a PurchaseInvoice; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type.
    /// </summary>
    public class ValidationProblemPurchaseInvoice : ValidationProblem
    {
        public enum PurchaseInvoiceValidationType
        {
            InvalidTermsId,
        }

        public ValidationProblemPurchaseInvoice(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemPurchaseInvoice(ValidationResult result, ValidatingComponent target, string propertyName, string msg, PurchaseInvoiceValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public PurchaseInvoiceValidationType ProblemType { get; private set; }
    }
}
