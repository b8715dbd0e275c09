/*
 * Abstract entity that only overrides EntityName to report CoveredIndividual.
 */
namespace VelriNix.Prototypes
{
    public abstract class CoveredIndividual : Entity
    {
        public override string EntityName
        {
            get
            {
                return "CoveredIndividual";
            }
        }
    }
}
