using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the program's records (the base of its own kinds of problem).
    /// </summary>
    public partial class ZenvatoValidationProblem : ValidationProblem
    {
        public ZenvatoValidationProblem(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }
    }
}
