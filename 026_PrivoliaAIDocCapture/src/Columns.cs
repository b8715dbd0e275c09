namespace Privolia.AIDocCapture
{
    /// <summary>
    /// The capture grid's columns as AIDocCaptureForm addresses them. INVOICEDATE, STATUS and ACTION
    /// are column IDs (AIDocCaptureModel.GridColumnID: the date column, which shows the upload date,
    /// the status and the actions); TRANSID is the position of the cell a right-click makes current,
    /// the file name, which names the transaction (its column is read-only already).
    /// </summary>
    internal enum Columns
    {
        TRANSID = 2,
        INVOICEDATE = AIDocCaptureModel.GridColumnID.UPLOADDATE,
        STATUS = AIDocCaptureModel.GridColumnID.STATUS,
        ACTION = AIDocCaptureModel.GridColumnID.ACTIONS,
    }
}
