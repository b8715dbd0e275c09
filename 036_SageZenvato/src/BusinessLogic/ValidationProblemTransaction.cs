using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Transaction; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemTransaction : ValidationProblem
    {
        public enum TransactionValidationType
        {
            AccountIsInactive,
            AccountNotCashased,
            CannotEditVoidedTransaction_ID,
            DupLineNumberSequenceNumber,
            DuplicateLineNumber,
            InvalidBillToContact,
            InvalidBillToId,
            InvalidPeriodId,
            InvalidDateEntered,
            InvalidID,
            InvalidIdOnGrid_Id,
            InvalidInvoiceDate,
            InvalidInvoiceId,
            InvalidPostingDate,
            InvalidTransactionDate,
            MissingID,
            MissingLineNumberSequenceNumber,
            MissingTransactionDate,
            MissingBillDueDate,
            MissingDate,
            NoTransactionLinesNotAllowed,
            SumOfDebitsAndCreditsMustBeZero,
            TooManyTransactionLines,
            TooManyTransactionLinesForDetail,
            InvalidAccountReferenceForJob,
            InvalidAccountReferenceForJobDetail,
            InvalidJobReference,
            InvalidJobDetailReference,
            InvalidTransactionType,
        }

        public ValidationProblemTransaction(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemTransaction(ValidationResult result, ValidatingComponent target, string propertyName, string msg, TransactionValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public TransactionValidationType ProblemType { get; private set; }
    }
}
