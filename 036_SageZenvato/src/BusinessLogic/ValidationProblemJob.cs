using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Job; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemJob : ValidationProblem
    {
        public enum JobValidationType
        {
            ValuesBetweenLowAndHighRange,
            CannotChangeBillingMethodBecauseClientHasOpenInvoices,
            CannotChangeBillingMethodBecausePrepayInvoicesHaveBeenBilled,
            ValueMustBePositive,
            MissingStartDate,
            MissingIdOrName,
            JobIdAlreadyExists,
            InvalidChartOfAccountsCategory,
            InvalidBillingMethod,
            InvalidEstimateId,
            InvalidSubJobId,
            MissingJob,
        }

        public ValidationProblemJob(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemJob(ValidationResult result, ValidatingComponent target, string propertyName, string msg, JobValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public JobValidationType ProblemType { get; private set; }
    }
}
