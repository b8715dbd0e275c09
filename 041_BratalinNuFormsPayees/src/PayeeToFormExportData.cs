namespace Bratalin.NuForms.Payees
{
    /// <summary>
    /// State shared across all payees of one export; CurrentPage keeps counting across payees so
    /// page numbers never restart.
    /// </summary>
    public class PayeeToFormExportData
    {
        public int CurrentPage { get; set; }
    }
}
