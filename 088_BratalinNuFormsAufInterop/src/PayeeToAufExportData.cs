namespace Bratalin.NuForms.AufInterop
{
    // Used during the export process to remember pimIds
    public  class PayeeToAufExportData
    {
        // The last issued PIM ID
        public int CurrentPimId { get; private set; }

        // Constructor
        public  PayeeToAufExportData()
        {
            // The counter starts at 1 and GetNextPimId increments before it returns, so the first
            // ID is 2.
            this.CurrentPimId = 1;
        }

        // Return the next pim id
        public int GetNextPimId()
        {
            // Each call uses up one ID, even if the caller then discards it.
            return (this.CurrentPimId += 1);
        }
    }
}
