namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// How invoices made from a memorized invoice are sent: as each customer's record says, or all
    /// printed, or all e-mailed.
    /// </summary>
    public enum InvoiceDistributionMethod
    {
        UseCustomerSetting,
        ForcePrint,
        ForceEmail,
    }
}
