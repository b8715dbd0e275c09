using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a Proposal; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type.
    /// </summary>
    public class ValidationProblemProposal : ValidationProblem
    {
        public ValidationProblemProposal(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }
    }
}
