using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a CashReceipt; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemCashReceipt : ValidationProblem
    {
        public enum CashReceiptValidationType
        {
            BankTransferExists,
            InvalidLineReference,
            DuplicateReceiptDetail,
        }

        public ValidationProblemCashReceipt(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemCashReceipt(ValidationResult result, ValidatingComponent target, string propertyName, string msg, CashReceiptValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public CashReceiptValidationType ProblemType { get; private set; }
    }
}
