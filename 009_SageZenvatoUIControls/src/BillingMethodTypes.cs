namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A job's billing method (the job's BillingMethod number). JobPhaseCostSDE lists only the jobs
    /// whose billing method is in its BillingMethodFilter; no caller names a member.
    /// </summary>
    public enum BillingMethodTypes
    {
    }
}
