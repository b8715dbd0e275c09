namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Carried by a validation problem of a maintained record, to tell which case raised it.
    /// </summary>
    public class MaintenanceValidationProblemTag
    {
        public enum ProblemTypes
        {
            None,
            Job_UsesPhases,
            Job_UsesPhases_And_AppliedToTransaction,
            RelatedRecordExists,
            CannotTurnOnPhaseUsageForCostPlus,
            CannotTurnOnPhaseUsageForTime_MaterialsOrFixedPrice,
        }

        public ProblemTypes ProblemType { get; set; }
    }
}
